using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace TaltaZa_Ex
{
    /// <summary>
    /// The product's image processing helper. Started by TaltaZa_Lib (PdfFile.ToBitonal) as
    /// <c>TaltaZa_Ex.exe /GALRANIA 1 &lt;id&gt;</c>: reads <c>&lt;id&gt;.Request</c> from the
    /// connector's temp folder and carries out the request. Exits with 1 on success.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The connector's string id; its temp folder is named after it (the same rule as
        /// Utilities.GetSpecialName(ExportTempDirectory, id) in TaltaZa_Lib).
        /// </summary>
        private const string ConnectorStringId = "Multi Export";

        private const int Success = 1;
        private const int Failure = 2;

        private static int Main(string[] args)
        {
            try
            {
                if (args.Length != 3 || args[0] != "/GALRANIA" || args[1] != "1")
                    throw new ArgumentException("Usage: TaltaZa_Ex.exe /GALRANIA 1 <id>");

                string requestFileName = Path.Combine(Path.Combine(Path.GetTempPath(), ConnectorStringId), args[2] + ".Request");
                XmlDocument request = new XmlDocument();
                request.Load(requestFileName);
                XmlNode members = request.SelectSingleNode("/SerializedRoot/ImageProcessingRequest/Members");
                if (members == null) throw new InvalidDataException("The request has no members: " + requestFileName);

                string action = Member(members, "Action");
                if (action != "PdfToBmp") throw new InvalidDataException("Unknown action: " + action);
                PdfToBmp(Member(members, "PdfFileName"), Member(members, "BmpFileName"));
                return Success;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("TaltaZa_Ex: " + e.Message);
                return Failure;
            }
        }

        private static string Member(XmlNode members, string name)
        {
            XmlNode node = members.SelectSingleNode(name);
            if (node == null) throw new InvalidDataException("The request has no " + name + ".");
            return node.InnerText;
        }

        /// <summary>
        /// Saves the image of the PDF file's first page as a BMP file with the image's pixel size.
        /// </summary>
        private static void PdfToBmp(string pdfFileName, string bmpFileName)
        {
            if (!File.Exists(pdfFileName)) throw new FileNotFoundException("No such PDF file: " + pdfFileName);
            using (PdfDocument document = PdfDocument.Open(pdfFileName))
            {
                Page page = document.GetPage(1);
                IPdfImage image = page.GetImages().FirstOrDefault();
                if (image == null) throw new InvalidDataException("The PDF page holds no image: " + pdfFileName);

                byte[] bytes;
                if (!image.TryGetPng(out bytes)) bytes = image.RawBytes.ToArray();
                using (MemoryStream stream = new MemoryStream(bytes))
                using (Image decoded = Image.FromStream(stream))
                using (Bitmap bitmap = new Bitmap(decoded.Width, decoded.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.DrawImage(decoded, new Rectangle(0, 0, decoded.Width, decoded.Height));
                    }
                    bitmap.Save(bmpFileName, ImageFormat.Bmp);
                }
            }
        }
    }
}
