/*
 * Exception for an invalid PDF whose Message returns the text given to its constructor, or a fixed
 * default text when none is given.
 */
using System;

namespace GALRANIA.Common.PdfLib
{
    public class InvalidPdfException : Exception
    {
        private readonly string m_Message = "Invalid PDF file.";

        public override string Message
        {
            get { return m_Message; }
        }

        public InvalidPdfException() { }
        public InvalidPdfException(string message) { m_Message = message; }
    }
}
