using System.Collections.Generic;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common.PdfLib
{
    /// <summary>
    /// Makes a PDF file of a page with the host's Image-to-PDF converter.
    /// </summary>
    internal class PdfPageConverter
    {
        /// <summary>
        /// The converter's faint-text levels by index (the setup dialog's faint-text list).
        /// </summary>
        private static readonly string[] FaintTextLevels = { "Low", "Normal", "High" };

        private readonly IPageOutputConverter m_Converter;

        internal PdfPageConverter(IPageOutputConverter converter)
        {
            m_Converter = converter;
        }

        /// <summary>
        /// Converts the page into a new PDF file in the temporary folder.
        /// </summary>
        /// <param name="page">The page to convert.</param>
        /// <param name="faintText">Faint-text level: 0 Low, 1 Normal, 2 High.</param>
        /// <returns>The name of the PDF file.</returns>
        internal string Convert(IPage page, int faintText)
        {
            string fileName = TempDirectory.NewShortFileName(".pdf");
            Dictionary<string, string> options = new Dictionary<string, string>
            {
                { "FaintText", FaintTextLevels[faintText] }
            };
            m_Converter.Convert(page, fileName, options);
            return fileName;
        }
    }
}
