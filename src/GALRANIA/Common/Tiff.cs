using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using LibTiff = BitMiracle.LibTiff.Classic.Tiff;

namespace GALRANIA.Common
{
    /// <summary>
    /// The colour mode of a page image.
    /// </summary>
    internal enum ColorMode
    {
        /// <summary>1 bit per pixel, each row starting on a byte.</summary>
        BitonalWithByteAligned,
        /// <summary>8-bit grey.</summary>
        Grayscale,
        /// <summary>24-bit colour (also palette images).</summary>
        Color
    }

    /// <summary>
    /// A single-page image file (TIFF): its colour mode, resolution and physical size, read from
    /// the file's tags, and its bitmap, decoded on first use. The bitmap can be replaced and saved
    /// as a new TIFF file.
    /// </summary>
    internal class Tiff
    {
        private const float DefaultResolution = 72f;

        private readonly string m_FileName;
        private readonly ColorMode m_ColorMode;
        private readonly int m_Width;
        private readonly int m_Height;
        private readonly float m_XResolution;
        private readonly float m_YResolution;
        private Bitmap m_Bitmap;

        /// <summary>
        /// Reads the image's tags. The bitmap is decoded when it is first asked for.
        /// </summary>
        /// <exception cref="System.IO.IOException">The file is not a readable TIFF file.</exception>
        internal Tiff(string fileName)
        {
            m_FileName = fileName;
            using (LibTiff tif = Open(fileName, "r"))
            {
                m_Width = tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                m_Height = tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                int bitsPerSample = FieldOrDefault(tif, TiffTag.BITSPERSAMPLE, 1);
                int samplesPerPixel = FieldOrDefault(tif, TiffTag.SAMPLESPERPIXEL, 1);
                Photometric photometric = (Photometric)FieldOrDefault(tif, TiffTag.PHOTOMETRIC, (int)Photometric.MINISWHITE);
                if (samplesPerPixel == 1 && bitsPerSample == 1)
                {
                    m_ColorMode = ColorMode.BitonalWithByteAligned;
                }
                else if (samplesPerPixel == 1 && photometric != Photometric.PALETTE)
                {
                    m_ColorMode = ColorMode.Grayscale;
                }
                else
                {
                    m_ColorMode = ColorMode.Color;
                }
                float factor = ((ResUnit)FieldOrDefault(tif, TiffTag.RESOLUTIONUNIT, (int)ResUnit.INCH) == ResUnit.CENTIMETER) ? 2.54f : 1f;
                m_XResolution = ResolutionOrDefault(tif, TiffTag.XRESOLUTION) * factor;
                m_YResolution = ResolutionOrDefault(tif, TiffTag.YRESOLUTION) * factor;
            }
        }

        /// <summary>
        /// Colour mode of the file.
        /// </summary>
        internal ColorMode ColorMode
        {
            get { return m_ColorMode; }
        }

        /// <summary>
        /// Horizontal resolution of the file in dots per inch.
        /// </summary>
        internal float XResolution
        {
            get { return m_XResolution; }
        }

        /// <summary>
        /// Vertical resolution of the file in dots per inch.
        /// </summary>
        internal float YResolution
        {
            get { return m_YResolution; }
        }

        /// <summary>
        /// Resolution of the file in whole dots per inch (the horizontal one).
        /// </summary>
        internal int Resolution
        {
            get { return (int)Math.Round(m_XResolution); }
        }

        /// <summary>
        /// Physical size of the page in centimetres.
        /// </summary>
        internal SizeF SizeCm
        {
            get { return new SizeF(m_Width / m_XResolution * 2.54f, m_Height / m_YResolution * 2.54f); }
        }

        /// <summary>
        /// The page image. Read from the file on first use (1 bpp for a bitonal file, otherwise
        /// 24 bpp), carrying the file's resolution. Setting a new bitmap disposes the old one.
        /// </summary>
        internal Bitmap Bitmap
        {
            get
            {
                if (m_Bitmap == null)
                {
                    m_Bitmap = ReadBitmap();
                }
                return m_Bitmap;
            }
            set
            {
                if (m_Bitmap != null && m_Bitmap != value)
                {
                    m_Bitmap.Dispose();
                }
                m_Bitmap = value;
            }
        }

        /// <summary>
        /// Saves the bitmap as a TIFF file with the bitmap's resolution: a 1 bpp bitmap as a 1-bit
        /// CCITT G4 file, any other as a lossless (LZW) grey or colour file by the colour mode.
        /// </summary>
        internal void Save(string file)
        {
            Write(file, 0);
        }

        /// <summary>
        /// Saves the bitmap as a JPEG-compressed TIFF file of the given quality (1-100) with the
        /// bitmap's resolution; grey when the colour mode is not colour, otherwise colour.
        /// </summary>
        internal void Save(string file, int quality)
        {
            Write(file, Math.Max(1, Math.Min(100, quality)));
        }

        /// <summary>
        /// Releases the bitmap; it is read from the file again if asked for.
        /// </summary>
        internal void DisposeBitmap()
        {
            Bitmap = null;
        }

        private static LibTiff Open(string fileName, string mode)
        {
            LibTiff tif = LibTiff.Open(fileName, mode);
            if (tif == null)
            {
                throw new IOException("Unable to open the TIFF file " + fileName + ".");
            }
            return tif;
        }

        private static int FieldOrDefault(LibTiff tif, TiffTag tag, int defaultValue)
        {
            FieldValue[] value = tif.GetField(tag);
            return value == null ? defaultValue : value[0].ToInt();
        }

        private static float ResolutionOrDefault(LibTiff tif, TiffTag tag)
        {
            FieldValue[] value = tif.GetField(tag);
            float resolution = value == null ? 0f : value[0].ToFloat();
            return resolution > 0f ? resolution : DefaultResolution;
        }

        private Bitmap ReadBitmap()
        {
            Bitmap bitmap;
            using (LibTiff tif = Open(m_FileName, "r"))
            {
                if (m_ColorMode == ColorMode.BitonalWithByteAligned && !tif.IsTiled())
                {
                    bitmap = ReadBitonal(tif);
                }
                else
                {
                    bitmap = ReadRgb(tif);
                }
            }
            bitmap.SetResolution(m_XResolution, m_YResolution);
            return bitmap;
        }

        /// <summary>
        /// Reads a 1-bit file into a 1 bpp bitmap whose palette is black (0) and white (1).
        /// </summary>
        private Bitmap ReadBitonal(LibTiff tif)
        {
            bool minIsWhite = (Photometric)FieldOrDefault(tif, TiffTag.PHOTOMETRIC, (int)Photometric.MINISWHITE) == Photometric.MINISWHITE;
            Bitmap bitmap = new Bitmap(m_Width, m_Height, PixelFormat.Format1bppIndexed);
            ColorPalette palette = bitmap.Palette;
            palette.Entries[0] = System.Drawing.Color.Black;
            palette.Entries[1] = System.Drawing.Color.White;
            bitmap.Palette = palette;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, m_Width, m_Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                int rowBytes = (m_Width + 7) / 8;
                byte[] row = new byte[Math.Max(tif.ScanlineSize(), rowBytes)];
                for (int y = 0; y < m_Height; y++)
                {
                    if (!tif.ReadScanline(row, y))
                    {
                        throw new IOException("Unable to read the TIFF file " + m_FileName + ".");
                    }
                    if (minIsWhite)
                    {
                        Invert(row, rowBytes);
                    }
                    Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), rowBytes);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// Reads any file into a 24 bpp bitmap.
        /// </summary>
        private Bitmap ReadRgb(LibTiff tif)
        {
            int[] raster = new int[m_Width * m_Height];
            if (!tif.ReadRGBAImageOriented(m_Width, m_Height, raster, Orientation.TOPLEFT))
            {
                throw new IOException("Unable to read the TIFF file " + m_FileName + ".");
            }
            Bitmap bitmap = new Bitmap(m_Width, m_Height, PixelFormat.Format24bppRgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, m_Width, m_Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte[] row = new byte[m_Width * 3];
                for (int y = 0; y < m_Height; y++)
                {
                    for (int x = 0, i = y * m_Width; x < m_Width; x++, i++)
                    {
                        int abgr = raster[i];
                        row[x * 3] = (byte)LibTiff.GetB(abgr);
                        row[x * 3 + 1] = (byte)LibTiff.GetG(abgr);
                        row[x * 3 + 2] = (byte)LibTiff.GetR(abgr);
                    }
                    Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// Writes the bitmap; quality 0 means lossless, otherwise JPEG of that quality.
        /// </summary>
        private void Write(string file, int quality)
        {
            Bitmap bitmap = Bitmap;
            int width = bitmap.Width;
            int height = bitmap.Height;
            using (LibTiff tif = Open(file, "w"))
            {
                tif.SetField(TiffTag.IMAGEWIDTH, width);
                tif.SetField(TiffTag.IMAGELENGTH, height);
                tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                tif.SetField(TiffTag.XRESOLUTION, bitmap.HorizontalResolution);
                tif.SetField(TiffTag.YRESOLUTION, bitmap.VerticalResolution);
                if (quality == 0 && bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
                {
                    WriteBitonal(tif, bitmap);
                }
                else
                {
                    WriteRgb(tif, bitmap, quality, m_ColorMode != ColorMode.Color || bitmap.PixelFormat == PixelFormat.Format1bppIndexed);
                }
            }
        }

        private void WriteBitonal(LibTiff tif, Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            tif.SetField(TiffTag.BITSPERSAMPLE, 1);
            tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
            tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
            tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
            tif.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
            tif.SetField(TiffTag.ROWSPERSTRIP, height);
            // Miniswhite stores black as 1: the bits are inverted unless the palette's first entry
            // is the lighter one.
            Color[] entries = bitmap.Palette.Entries;
            bool invert = entries.Length < 2 || entries[0].GetBrightness() < entries[1].GetBrightness();
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            try
            {
                int rowBytes = (width + 7) / 8;
                byte[] row = new byte[rowBytes];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, rowBytes);
                    if (invert)
                    {
                        Invert(row, rowBytes);
                    }
                    if (!tif.WriteScanline(row, y))
                    {
                        throw new IOException("Unable to write the TIFF file.");
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        private static void Invert(byte[] row, int count)
        {
            for (int i = 0; i < count; i++)
            {
                row[i] = (byte)~row[i];
            }
        }

        private void WriteRgb(LibTiff tif, Bitmap bitmap, int quality, bool grey)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            tif.SetField(TiffTag.BITSPERSAMPLE, 8);
            tif.SetField(TiffTag.SAMPLESPERPIXEL, grey ? 1 : 3);
            if (quality == 0)
            {
                tif.SetField(TiffTag.COMPRESSION, Compression.LZW);
                tif.SetField(TiffTag.PHOTOMETRIC, grey ? Photometric.MINISBLACK : Photometric.RGB);
                tif.SetField(TiffTag.ROWSPERSTRIP, tif.DefaultStripSize(0));
            }
            else
            {
                tif.SetField(TiffTag.COMPRESSION, Compression.JPEG);
                tif.SetField(TiffTag.PHOTOMETRIC, grey ? Photometric.MINISBLACK : Photometric.YCBCR);
                tif.SetField(TiffTag.JPEGQUALITY, quality);
                if (!grey)
                {
                    // The codec converts the RGB rows written below to YCbCr.
                    tif.SetField(TiffTag.JPEGCOLORMODE, JpegColorMode.RGB);
                }
                // Strips hold whole JPEG blocks (16 rows with YCbCr subsampling).
                tif.SetField(TiffTag.ROWSPERSTRIP, 128);
            }
            Bitmap rgb = bitmap.PixelFormat == PixelFormat.Format24bppRgb ? bitmap : BitmapExt.ToPixelFormat(bitmap, PixelFormat.Format24bppRgb, 0, BitmapExt.ColorDropOut.None);
            BitmapData data = rgb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte[] bgr = new byte[width * 3];
                byte[] row = new byte[grey ? width : width * 3];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), bgr, 0, bgr.Length);
                    for (int x = 0; x < width; x++)
                    {
                        int b = bgr[x * 3], g = bgr[x * 3 + 1], r = bgr[x * 3 + 2];
                        if (grey)
                        {
                            row[x] = (byte)BitmapExt.Luminance(r, g, b);
                        }
                        else
                        {
                            row[x * 3] = (byte)r;
                            row[x * 3 + 1] = (byte)g;
                            row[x * 3 + 2] = (byte)b;
                        }
                    }
                    if (!tif.WriteScanline(row, y))
                    {
                        throw new IOException("Unable to write the TIFF file.");
                    }
                }
            }
            finally
            {
                rgb.UnlockBits(data);
                if (rgb != bitmap)
                {
                    rgb.Dispose();
                }
            }
        }
    }
}
