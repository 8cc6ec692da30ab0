using System;
using System.Drawing;
using System.IO;
using GALRANIA.Common;
using GALRANIA.Common.PdfLib;
using Kofax.Eclipse.Base;

namespace TaltaZa
{
    /// <summary>
    /// Represents a single-page b/w TIFF file containing page image and faint text.
    /// </summary>
    internal class BwTiffFile
    {
        /// <summary>
        /// Original page number of the page the TIFF file is based on. OCR process source.
        /// </summary>
        internal readonly int OriginalPageNumber;
        internal readonly int FaintText;
        internal readonly string FileName;

        /// <summary>
        /// Generates a temporary b/w TIFF file containing page image and faint text.
        /// </summary>
        /// <exception cref="System.Exception"/>
        internal BwTiffFile(PdfPageConverter pdfConverter, IPage srcPage, int faintText)
        {
            OriginalPageNumber = srcPage.Number;
            FaintText = faintText;
            FileName = TempDirectory.NewShortFileName(@".tif");

            Tiff srcPageTiff = new Tiff(srcPage.OutputFileName);
            try
            {
                // Monochrome pages are copied as they are; only colour or grey pages go through the
                // converter and are made bitonal.
                if (ColorMode.BitonalWithByteAligned == srcPageTiff.ColorMode)
                {
                    File.Copy(srcPage.OutputFileName, FileName);
                }
                else
                {
                    string file = pdfConverter.Convert(srcPage, faintText);
                    try
                    {
                        Bitmap bitmap = PdfFile.ToBitonal(file);
                        // The bitonal bitmap keeps the source page's resolution so the new TIFF has the
                        // same physical size.
                        bitmap.SetResolution(srcPageTiff.XResolution, srcPageTiff.YResolution);
                        srcPageTiff.Bitmap = bitmap;
                        srcPageTiff.Save(FileName);
                    }
                    finally
                    {
                        // The intermediate converter file is removed, whether or not the TIFF was saved.
                        File.Delete(file);
                    }
                }
            }
            finally
            {
                // Runs on both branches, releasing the bitmap held by the source TIFF.
                srcPageTiff.DisposeBitmap();
            }
        }
    }
}
