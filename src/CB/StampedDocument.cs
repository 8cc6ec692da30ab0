using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Kofax.Eclipse.Base;
using GALRANIA.Common;

namespace CB
{
    /// <summary>
    /// The document that every stream gets while the connector is not activated: each page is a
    /// copy of the original page image (in the temporary folder) with a demonstration stamp drawn
    /// across it, of the same pixel size, resolution and colour mode. Index data, numbers and page
    /// properties pass through.
    /// </summary>
    internal class StampedDocument : IDocument
    {
        private const string StampTitle = "DEMO";
        private const string StampNote = "Demonstration";

        private readonly IDocument m_Document;
        private readonly Page[] m_Page;

        internal StampedDocument(IDocument document)
        {
            m_Document = document;
            m_Page = new Page[document.PageCount];
        }

        public int Number
        {
            get { return m_Document.Number; }
        }

        public DateTime CreationDateTime
        {
            get { return m_Document.CreationDateTime; }
        }

        public int IndexDataCount
        {
            get { return m_Document.IndexDataCount; }
        }

        public Guid GetIndexDataId(int position)
        {
            return m_Document.GetIndexDataId(position);
        }

        public string GetIndexDataLabel(int position)
        {
            return m_Document.GetIndexDataLabel(position);
        }

        public string GetIndexDataValue(int position)
        {
            return m_Document.GetIndexDataValue(position);
        }

        public string GetIndexDataValue(string label)
        {
            return m_Document.GetIndexDataValue(label);
        }

        public int PageCount
        {
            get { return m_Page.Length; }
        }

        /// <summary>
        /// Returns the stamped page (1-based number). The stamped copy is made the first time the
        /// page is asked for and kept for the document's lifetime.
        /// </summary>
        public IPage GetPage(int pageNumber)
        {
            if (m_Page[pageNumber - 1] == null)
            {
                IPage page = m_Document.GetPage(pageNumber);
                IPageEx pageEx = page as IPageEx;
                m_Page[pageNumber - 1] = new Page(page.Number, page.SheetNumber, page.CreationDateTime,
                    Stamp(page.OutputFileName), pageEx != null ? pageEx.Properties : new Dictionary<string, string>());
            }
            return m_Page[pageNumber - 1];
        }

        /// <summary>
        /// Writes a stamped copy of the page image to a new temporary TIFF file: a bitonal page
        /// stays 1-bit (G4), a grey or colour page is saved lossless.
        /// </summary>
        private static string Stamp(string fileName)
        {
            string stampedFile = TempDirectory.NewShortFileName(".tif");
            Tiff tiff = new Tiff(fileName);
            bool bitonal = tiff.ColorMode == GALRANIA.Common.ColorMode.BitonalWithByteAligned;
            Bitmap canvas = BitmapExt.ToPixelFormat(tiff.Bitmap, PixelFormat.Format24bppRgb, 0, BitmapExt.ColorDropOut.None);
            DrawStamp(canvas, bitonal);
            if (bitonal)
            {
                tiff.Bitmap = BitmapExt.ToPixelFormat(canvas, PixelFormat.Format1bppIndexed, 128, BitmapExt.ColorDropOut.None);
                canvas.Dispose();
            }
            else
            {
                tiff.Bitmap = canvas;
            }
            tiff.Save(stampedFile);
            tiff.DisposeBitmap();
            return stampedFile;
        }

        /// <summary>
        /// Draws "DEMO" and "Demonstration" diagonally across the page, in outline: black on a
        /// bitonal page, red and lightly filled on a grey or colour page.
        /// </summary>
        private static void DrawStamp(Bitmap canvas, bool bitonal)
        {
            int width = canvas.Width;
            int height = canvas.Height;
            float diagonal = (float)Math.Sqrt((double)width * width + (double)height * height);
            using (Graphics graphics = Graphics.FromImage(canvas))
            using (GraphicsPath path = new GraphicsPath())
            using (GraphicsPath note = new GraphicsPath())
            {
                path.AddString(StampTitle, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 100f, new PointF(0f, 0f), StringFormat.GenericTypographic);
                note.AddString(StampNote, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 30f, new PointF(0f, 0f), StringFormat.GenericTypographic);
                // The note is centred under the title.
                RectangleF titleBounds = path.GetBounds();
                RectangleF noteBounds = note.GetBounds();
                using (Matrix below = new Matrix())
                {
                    below.Translate(titleBounds.Left + (titleBounds.Width - noteBounds.Width) / 2f - noteBounds.Left,
                        titleBounds.Bottom + titleBounds.Height / 5f - noteBounds.Top);
                    note.Transform(below);
                }
                path.AddPath(note, false);
                RectangleF bounds = path.GetBounds();
                float scale = Math.Min(0.6f * diagonal / bounds.Width, 0.35f * Math.Min(width, height) / bounds.Height);
                using (Matrix matrix = new Matrix())
                {
                    // From the stamp's centre: scaled, turned along the diagonal from bottom left
                    // to top right, and moved to the page's centre.
                    matrix.Translate(width / 2f, height / 2f);
                    matrix.Rotate((float)(-Math.Atan2(height, width) * 180.0 / Math.PI));
                    matrix.Scale(scale, scale);
                    matrix.Translate(-(bounds.Left + bounds.Width / 2f), -(bounds.Top + bounds.Height / 2f));
                    path.Transform(matrix);
                }
                float penWidth = Math.Max(2f, diagonal / 400f);
                if (bitonal)
                {
                    using (Pen pen = new Pen(Color.Black, penWidth))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
                else
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    using (Brush brush = new SolidBrush(Color.FromArgb(48, 255, 0, 0)))
                    using (Pen pen = new Pen(Color.FromArgb(192, 220, 0, 0), penWidth))
                    {
                        graphics.FillPath(brush, path);
                        graphics.DrawPath(pen, path);
                    }
                }
            }
        }
    }
}
