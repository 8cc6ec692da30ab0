/*
 * Converts a PDF file to a 1-bit bitmap by handing the work to the external TaltaZa_Ex.exe.
 * ToBitonal writes an XML request naming the PDF and a temporary BMP, runs the tool hidden with
 * only the request id, and checks its exit code. It then loads the BMP and reduces it to 1bpp
 * indexed. PdfObject holds a generation number together with either a byte array and stream offset
 * or an integer value.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;

namespace GALRANIA.Common.PdfLib
{
    /// <summary>
    /// GenerationNumber stays -1 after the parameterless constructor, which also makes Bytes an
    /// empty non-null array; the value constructor leaves Bytes null.
    /// </summary>
    internal class PdfObject
    {
        internal int    GenerationNumber    = -1;
        internal byte[] Bytes               = null;
        internal long   StreamOffset        = 0;
        internal int    Value               = 0;

        internal PdfObject()
        {
            Bytes = new byte[0];
        }

        internal PdfObject(int generationNumber, byte[] bytes, long streamOffset)
        {
            GenerationNumber    = generationNumber;
            Bytes               = bytes;
            StreamOffset        = streamOffset;
        }

        internal PdfObject(int generationNumber, int value)
        {
            GenerationNumber    = generationNumber;
            Value               = value;
        }
    }

    internal class PdfFile
    {
        internal static Bitmap ToBitonal(string pdfFileName)
        {
            // The BMP path goes into the request and is loaded after the tool exits, so it is
            // fixed before the request is saved.
            string  bitmapFileName  = TempDirectory.NewShortFileName(".bmp");
            int     requestId;
            string  requestFileName = RequestFileName(out requestId);
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            System.Xml.XmlNode root    = xmlDoc.AppendChild(xmlDoc.CreateElement("SerializedRoot"));
            // Builds SerializedRoot/ImageProcessingRequest with Version 1 and a Members element
            // holding Action PdfToBmp and both file names.
            System.Xml.XmlNode body    = root.AppendChild(xmlDoc.CreateElement(@"ImageProcessingRequest"));
                body.AppendChild(xmlDoc.CreateElement("Version")).InnerText = "1";
            System.Xml.XmlNode members = body.AppendChild(xmlDoc.CreateElement(@"Members"));
                members.AppendChild(xmlDoc.CreateElement("Action")      ).InnerText = "PdfToBmp";
                members.AppendChild(xmlDoc.CreateElement("PdfFileName") ).InnerText = pdfFileName;
                members.AppendChild(xmlDoc.CreateElement("BmpFileName") ).InnerText = bitmapFileName;
            xmlDoc.Save(requestFileName);
            using (Process imageProcessor = new Process())
            {
                imageProcessor.StartInfo.FileName       = Path.Combine(System.Windows.Forms.Application.StartupPath, "TaltaZa_Ex.exe");
                // Only the id goes on the command line, not the request path, so it matches the
                // numeric name the request file was saved under.
                imageProcessor.StartInfo.Arguments      = "/GALRANIA 1 " + requestId;
                imageProcessor.StartInfo.WindowStyle    = ProcessWindowStyle.Hidden;
                imageProcessor.Start();
                imageProcessor.WaitForExit();
                // The request file is deleted before the exit code is checked, so it is removed on
                // failure as well.
                Utilities.DeleteFile(requestFileName);
                // -----------------------------------------------------------------
                // An exit code of 1 means the process was successful.
                // -----------------------------------------------------------------
                if (1 != imageProcessor.ExitCode) throw new Exception("Unable to process the image.");
            }
            Bitmap bmp = (Bitmap) Image.FromFile(bitmapFileName);
            // Replaces the loaded image with its 1bpp indexed conversion, with no colour drop-out.
            BitmapExt.Replace(ref bmp, BitmapExt.ToPixelFormat(bmp, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, 255, BitmapExt.ColorDropOut.None));
            return bmp;
        }

        /// <summary>
        /// The request file sits in the export temp directory and is named after the id plus
        /// .Request, so id 456 gives 456.Request; since the id is fixed, every call reuses that one
        /// name.
        /// </summary>
        private static string RequestFileName(out int requestId)
        {
            string  dataDir     = Utilities.GetSpecialName(Utilities.SpecialName.ExportTempDirectory, TaltaZa.ExportConnector.StringId);
            requestId           = 456;
            return Path.Combine(dataDir, requestId + ".Request");
        }
    }
}
