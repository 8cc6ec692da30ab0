using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GALRANIA.Common
{
    /// <summary>
    /// Bitmap helpers: rescaling, conversion to another pixel format and replacement.
    /// </summary>
    internal static class BitmapExt
    {
        /// <summary>
        /// Colour to drop out when a colour page is made bitonal.
        /// </summary>
        internal enum ColorDropOut { None }

        /// <summary>
        /// The scale list by index, as numerator and denominator: 1/1, 3/4, 2/3, 1/2, 1/3 (the
        /// setup dialog's scale list).
        /// </summary>
        private static readonly int[,] Scales = { { 1, 1 }, { 3, 4 }, { 2, 3 }, { 1, 2 }, { 1, 3 } };

        /// <summary>
        /// Returns a new 24 bpp bitmap scaled by the ratio at scaleIndex in the scale list. The
        /// resolution is scaled by the same ratio, so the physical size stays.
        /// </summary>
        internal static Bitmap Resize(this Bitmap bitmap, int scaleIndex)
        {
            int numerator = Scales[scaleIndex, 0];
            int denominator = Scales[scaleIndex, 1];
            int width = Math.Max(1, (bitmap.Width * numerator + denominator / 2) / denominator);
            int height = Math.Max(1, (bitmap.Height * numerator + denominator / 2) / denominator);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            result.SetResolution(bitmap.HorizontalResolution * numerator / denominator, bitmap.VerticalResolution * numerator / denominator);
            using (Graphics graphics = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Mirrors the edges so that the border pixels are not blended with black.
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(bitmap, new Rectangle(0, 0, width, height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>
        /// Returns a new bitmap of the given pixel format with the same size and resolution.
        /// For Format1bppIndexed, a pixel whose luminance (0-255) is below threshold becomes black
        /// and the others white: with 255 every pixel that is not pure white becomes black, so a
        /// page rendered in black and white stays as it is. Other formats are drawn over white and
        /// ignore threshold and dropOut.
        /// </summary>
        internal static Bitmap ToPixelFormat(Bitmap bitmap, PixelFormat format, int threshold, ColorDropOut dropOut)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            if (format != PixelFormat.Format1bppIndexed)
            {
                Bitmap result = new Bitmap(width, height, format);
                CopyResolution(bitmap, result);
                using (Graphics graphics = Graphics.FromImage(result))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawImage(bitmap, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel);
                }
                return result;
            }

            Bitmap rgb = bitmap.PixelFormat == PixelFormat.Format24bppRgb ? bitmap : ToPixelFormat(bitmap, PixelFormat.Format24bppRgb, threshold, dropOut);
            Bitmap bitonal = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
            CopyResolution(bitmap, bitonal);
            ColorPalette palette = bitonal.Palette;
            palette.Entries[0] = Color.Black;
            palette.Entries[1] = Color.White;
            bitonal.Palette = palette;
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData source = rgb.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData target = bitonal.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                byte[] bgr = new byte[width * 3];
                byte[] bits = new byte[(width + 7) / 8];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(source.Scan0.ToInt64() + (long)y * source.Stride), bgr, 0, bgr.Length);
                    Array.Clear(bits, 0, bits.Length);
                    for (int x = 0; x < width; x++)
                    {
                        if (threshold <= Luminance(bgr[x * 3 + 2], bgr[x * 3 + 1], bgr[x * 3]))
                        {
                            bits[x >> 3] |= (byte)(0x80 >> (x & 7)); // white
                        }
                    }
                    Marshal.Copy(bits, 0, new IntPtr(target.Scan0.ToInt64() + (long)y * target.Stride), bits.Length);
                }
            }
            finally
            {
                bitonal.UnlockBits(target);
                rgb.UnlockBits(source);
                if (rgb != bitmap)
                {
                    rgb.Dispose();
                }
            }
            return bitonal;
        }

        /// <summary>
        /// The luminance (0-255) of a colour.
        /// </summary>
        internal static int Luminance(int r, int g, int b)
        {
            return (r * 299 + g * 587 + b * 114 + 500) / 1000;
        }

        /// <summary>
        /// Gives target the resolution of source where source has one (a bitmap file may carry
        /// none).
        /// </summary>
        private static void CopyResolution(Bitmap source, Bitmap target)
        {
            if (0f < source.HorizontalResolution && 0f < source.VerticalResolution)
            {
                target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            }
        }

        /// <summary>
        /// Disposes the old bitmap and puts the new one in its place.
        /// </summary>
        internal static void Replace(ref Bitmap old, Bitmap @new)
        {
            if (old != null && old != @new)
            {
                old.Dispose();
            }
            old = @new;
        }
    }
}
