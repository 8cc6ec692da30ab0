// Stand-in for the host's (Kofax Express) Image-to-PDF converter: makes a page black and white at a faint-text level and writes it as a one-page PDF file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Kofax.Eclipse.Base;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace KofaxExpress
{
    /// <summary>
    /// The host's Image-to-PDF converter. Reads the option "FaintText" ("Low", "Normal" or
    /// "High"; "Normal" where missing): the higher the level, the more faint text stays on the
    /// black and white page.
    /// </summary>
    public class ImageToPdfConverter : IPageOutputConverter
    {
        public Guid Id { get { return new Guid("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}"); } }

        public string Name { get { return "Image to PDF Converter"; } }

        public string Description { get { return "Converts a page image into a black and white one-page PDF file."; } }

        /// <summary>The converter has no settings.</summary>
        public void DeserializeSettings(Stream input)
        {
        }

        /// <summary>The converter has no settings.</summary>
        public void SerializeSettings(Stream output)
        {
        }

        /// <summary>
        /// Writes the page image, made black and white at the faint-text level, to outputFileName
        /// as a one-page PDF file of the page's physical size; the PDF image keeps the page
        /// image's pixel size.
        /// </summary>
        public void Convert(IPage page, string outputFileName, IDictionary<string, string> options)
        {
            string faintText;
            if (options == null || !options.TryGetValue("FaintText", out faintText) || faintText == null) faintText = "Normal";
            int threshold = Threshold(faintText);

            byte[] png;
            double widthPt, heightPt;
            using (Bitmap source = new Bitmap(page.OutputFileName))
            {
                widthPt = source.Width / Dpi(source.HorizontalResolution) * 72.0;
                heightPt = source.Height / Dpi(source.VerticalResolution) * 72.0;
                using (Bitmap bitonal = ToBlackAndWhite(source, threshold))
                using (MemoryStream stream = new MemoryStream())
                {
                    bitonal.Save(stream, ImageFormat.Png);
                    png = stream.ToArray();
                }
            }

            using (PdfDocumentBuilder builder = new PdfDocumentBuilder())
            {
                PdfPageBuilder pdfPage = builder.AddPage(widthPt, heightPt);
                pdfPage.AddPng(png, new PdfRectangle(0, 0, widthPt, heightPt));
                File.WriteAllBytes(outputFileName, builder.Build());
            }
        }

        /// <summary>An image file without a resolution (read as 0) is taken as 72 dpi.</summary>
        private static double Dpi(float resolution)
        {
            return resolution > 0 ? resolution : 72.0;
        }

        /// <summary>Pixels darker than the level's luminance threshold become black.</summary>
        private static int Threshold(string faintText)
        {
            switch (faintText)
            {
                case "Low":     return 96;
                case "Normal":  return 160;
                case "High":    return 224;
                default:        throw new ArgumentException("Unknown faint-text level: " + faintText);
            }
        }

        /// <summary>A 24 bpp copy of source holding only black and white pixels.</summary>
        private static Bitmap ToBlackAndWhite(Bitmap source, int threshold)
        {
            int width = source.Width, height = source.Height;
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(source, new Rectangle(0, 0, width, height));
            }
            BitmapData data = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            try
            {
                byte[] row = new byte[width * 3];
                for (int y = 0; y < height; y++)
                {
                    IntPtr line = new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride);
                    Marshal.Copy(line, row, 0, row.Length);
                    for (int x = 0; x < row.Length; x += 3)
                    {
                        // 24 bpp pixels are stored blue, green, red.
                        int luminance = (114 * row[x] + 587 * row[x + 1] + 299 * row[x + 2]) / 1000;
                        byte value = luminance < threshold ? (byte)0 : (byte)255;
                        row[x] = row[x + 1] = row[x + 2] = value;
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally
            {
                result.UnlockBits(data);
            }
            return result;
        }
    }
}
