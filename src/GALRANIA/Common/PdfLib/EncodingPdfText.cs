namespace GALRANIA.Common.PdfLib
{
    using System;
    using System.Text;

    internal class EncodingPdfText
    {
        /// <summary>
        /// Plain ASCII is returned as it is. If the ASCII round trip changes the text, the text is
        /// written as UTF-16 big-endian behind an FE FF byte-order mark, as PDF text strings require.
        /// </summary>
        internal static byte[] GetBytes(string text)
        {
            byte[] asciiString = Encoding.ASCII.GetBytes(text);
            if (text != Encoding.ASCII.GetString(asciiString))
            {
                byte[] unicodeString = Encoding.BigEndianUnicode.GetBytes(text);
                asciiString = new byte[unicodeString.Length + 2];
                asciiString[0] = 0xfe;
                asciiString[1] = 0xff;
                Array.Copy(unicodeString, 0, asciiString, 2, unicodeString.Length);
            }
            return asciiString;
        }
    }
}
