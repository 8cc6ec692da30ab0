using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace GALRANIA.Common.PdfLib
{
    /// <summary>
    /// Text with its location on the page.
    /// </summary>
    /// <remarks>
    /// Virtual structure implemented for sorting text from top left to 
    /// bottom right (most western reading order, i.e. left to right, 
    /// top to bottom) what PDF backbone PDFBox does not provide.
    /// </remarks>
    internal class Paragraph : IComparable
    {  
        /// <summary>
        /// Lines of text of the paragraph.
        /// </summary>
        private readonly List<string> m_Lines = new List<string>();

        /// <summary>
        /// Parsed text have come in the shape of lines with certain height 
        /// only. In order to cope with increased line density the most likely 
        /// each said line starts a new lines. To address this ambiguity the 
        /// line is collected into its entirety and stored to m_Lines only as 
        /// a new location is assigned.
        /// </summary>
        private string m_Line = string.Empty;

        /// <summary>
        /// PDF coordinates of top left corner of the block of text. Upper left 
        /// corner is X=0, Y=maximum. Achtung! this is the contrary to Leadtools' 
        /// coordinate system in which the top left corner is X=0 and Y=0. The 
        /// initial value is set beyond the lower right corner.
        /// </summary>
        /// <value>Location</value>
        private PointF m_Location = new PointF(-12345678F, -12345678F);

        internal Paragraph() {}

        internal Paragraph(PointF location, string text)
        {
            Location = location;
            AddText(text);
        }

        internal PointF Location
        {
            get { return m_Location; }
            // Setting a location first stores the line gathered so far, so text added before the
            // move stays with the old position.
            set
            {
                AddLine();
                m_Location = value;
            }
        }

        internal string[] Text
        {
            get
            {
                // Flushes any pending line so the returned array includes text added since the
                // last location change.
                AddLine();
                return m_Lines.ToArray();
            }
        }

        internal void AddText(string value)
        {
            m_Line += value;
        }

        private void AddLine()
        {
            // replace round dot with bullet
            m_Line = m_Line.Replace('\u0095', '•');

            // Whitespace-only text is dropped, and an empty pending line is never added.
            m_Line = m_Line.Trim();

            if (!string.IsNullOrEmpty(m_Line))
            {
                m_Lines.Add(m_Line);
                m_Line = string.Empty;
            }
        }

        /// <summary>
        /// Gets paragraphs in order from top left to bottom right.
        /// </summary>
        internal static string[] SortedText(Paragraph[] paragraphs, float lineMargin)
        {
            List<string> text = new List<string>(); // Result.

            List<float> linesOrdinate = new List<float>();
            // detect lines
            foreach (Paragraph paragraph in paragraphs)
            {
                float paragraphOrdinate = paragraph.Location.Y;
                foreach (float ordinate in linesOrdinate)
                {
                    // A paragraph within lineMargin of an already found line takes that line's Y,
                    // so slightly offset fragments share one line. For example, with margin 2, Y
                    // 100.5 snaps to an existing line at 100.
                    if (lineMargin > Math.Abs(ordinate - paragraphOrdinate))
                    {
                        // Reassigning Location also flushes the paragraph's pending text.
                        paragraph.Location = new PointF(paragraph.Location.X, ordinate);
                        break;
                    }
                }
                // Only paragraphs that did not snap start a new line. A paragraph whose original Y
                // equals the line it snapped to is not added twice.
                if (paragraphOrdinate == paragraph.Location.Y)
                {
                    linesOrdinate.Add(paragraphOrdinate);
                }
            }

            // Sorting by the snapped coordinates groups each line together and orders it from left
            // to right.
            Array.Sort(paragraphs);

            // Starting at -1 forces the first paragraph to open a new line, unless its Y is
            // exactly -1.
            float currentOrdinate = -1;
            string[] line = new string[] {};
            foreach (Paragraph paragraph in paragraphs)
            {
                if (currentOrdinate == paragraph.Location.Y)
                {
                    // append text at current line
                    int n = line.Length;
                    Array.Resize(ref line, line.Length + paragraph.Text.Length);
                    Array.Copy(paragraph.Text, 0, line, n, paragraph.Text.Length);
                }
                else
                {
                    // shift to a new line
                    if (0 < line.Length) 
                    {
                        // Each finished line is merged into one string before the next line
                        // starts.
                        text.Add(MergeLines(line));
                    }
                    currentOrdinate = paragraph.Location.Y;
                    line = paragraph.Text;
                }
            }

            if (0 < line.Length)
            {
                text.Add(MergeLines(line));
            }

            return text.ToArray();
        }

        private static string MergeLines(IEnumerable<string> text)
        {
            StringBuilder line = new StringBuilder();
            foreach (string fragment in text)
            {
                // Fragments are joined with single spaces, with no leading space.
                line.Append(0 == line.Length ? fragment : " " + fragment);
            }
            return line.ToString();
        }

        #region IComparable members

        /// <summary>
        /// Compares two paragraphs to facilitate sorting.
        /// </summary>
        /// <remarks>
        /// Sorting them by position from top left to bottom right.
        /// </remarks>
        /// <exception cref="System.ArgumentException">Argument of unexpected type.</exception>
        public int CompareTo(object obj)
        {
            Paragraph other = obj as Paragraph;
            if (other == null) 
            {
                // Array.Sort calls this, so a non-Paragraph element makes the sort throw.
                throw new ArgumentException(@"Comparing Paragraph to an unexpected type.");
            }

            int compared = Location.Y.CompareTo(other.Location.Y);
            // Negated because PDF Y grows upward, so a higher Y means nearer the top and sorts
            // first.
            if (compared != 0) return -compared;

            // On the same line, a smaller X sorts first.
            return Location.X.CompareTo(other.Location.X);
        }

        #endregion
    }
}
