using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace GALRANIA.Common
{
    /// <summary>
    /// A stream description, kept in two forms.
    /// Stored: a sequence of quoted literals and tags, for example
    /// "Invoices "&lt;BatchName&gt;" - "&lt;DocumentNumber&gt;; &lt;Quote&gt; stands for a double quote.
    /// Shown (what the user types): plain text with each tag written as its name in braces, for
    /// example Invoices {Batch Name} - {Document Number}; index value N is {@label of field N}.
    /// A "{" that starts no known tag is an error: Normalize stores that piece after an
    /// &lt;Error&gt; tag, Localize shows it again as typed, and Evaluate throws on it.
    /// </summary>
    internal abstract class EvaluateDescription
    {
        private const string QuoteTag = "<Quote>";
        private const string ErrorTag = "<Error>";
        private const string IndexValueTag = "<IndexValue";
        private const string MenuName = "Description";
        private const string IndexValueMenu = "Index Values";

        protected static readonly EvaluateOption BatchName = NewOption("Batch Name", "<BatchName>", "The name of the batch");
        protected static readonly EvaluateOption DocumentCount = NewOption("Document Count", "<DocumentCount>", "The number of documents in the batch");
        protected static readonly EvaluateOption Date = NewOption("Date", "<Date>", "The current date (yyyy-MM-dd)");
        protected static readonly EvaluateOption Time = NewOption("Time", "<Time>", "The current time (HH:mm:ss)");
        protected static readonly EvaluateOption DocumentNumber = NewOption("Document Number", "<DocumentNumber>", "The number of the document in the batch");
        protected static readonly EvaluateOption PageCount = NewOption("Page Count", "<PageCount>", "The number of pages in the document");

        private readonly EvaluateOption[] m_FixedOptions;
        /// <summary>
        /// The fixed options followed by one option per index field (set by UpdateMenu).
        /// </summary>
        private List<EvaluateOption> m_Options;

        protected EvaluateDescription(params EvaluateOption[] fixedOptions)
        {
            m_FixedOptions = fixedOptions;
            m_Options = new List<EvaluateOption>(fixedOptions);
        }

        private static EvaluateOption NewOption(string text, string tag, string help)
        {
            return new EvaluateOption(MenuName, string.Empty, text, "{" + text + "}", help, tag);
        }

        /// <summary>
        /// The text that stands for the option in the shown form.
        /// </summary>
        internal static string Shown(EvaluateOption option)
        {
            return string.IsNullOrEmpty(option.ShowValue) ? option.Value : option.ShowValue;
        }

        /// <summary>
        /// Turns the shown form into the stored form. Never throws: a "{" that starts no known tag
        /// is kept, as typed, after an &lt;Error&gt; tag.
        /// </summary>
        internal string Normalize(string shown)
        {
            StringBuilder stored = new StringBuilder();
            StringBuilder literal = new StringBuilder();
            int i = 0;
            while (i < shown.Length)
            {
                if ('{' != shown[i])
                {
                    AppendLiteral(stored, literal, shown[i]);
                    i++;
                    continue;
                }
                // The longest shown tag that starts here wins.
                EvaluateOption found = null;
                foreach (EvaluateOption option in m_Options)
                {
                    string text = Shown(option);
                    if (!string.IsNullOrEmpty(text) && (null == found || Shown(found).Length < text.Length)
                        && i + text.Length <= shown.Length && 0 == string.CompareOrdinal(shown, i, text, 0, text.Length))
                    {
                        found = option;
                    }
                }
                FlushLiteral(stored, literal);
                if (null != found)
                {
                    stored.Append(found.Tag);
                    i += Shown(found).Length;
                    continue;
                }
                // Unknown: up to the next "}" (included) or the next "{" (excluded).
                int end = shown.IndexOfAny(new char[] { '{', '}' }, i + 1);
                end = (-1 == end) ? shown.Length : ('}' == shown[end] ? end + 1 : end);
                stored.Append(ErrorTag);
                for (; i < end; i++)
                {
                    AppendLiteral(stored, literal, shown[i]);
                }
                FlushLiteral(stored, literal);
            }
            FlushLiteral(stored, literal);
            return stored.ToString();
        }

        private static void AppendLiteral(StringBuilder stored, StringBuilder literal, char c)
        {
            if ('"' == c)
            {
                FlushLiteral(stored, literal);
                stored.Append(QuoteTag);
            }
            else
            {
                literal.Append(c);
            }
        }

        private static void FlushLiteral(StringBuilder stored, StringBuilder literal)
        {
            if (0 < literal.Length)
            {
                stored.Append('"').Append(literal).Append('"');
                literal.Length = 0;
            }
        }

        /// <summary>
        /// Turns the stored form into the shown form. Never throws: a tag without a shown form
        /// (unknown, or an index field that the job no longer has) and malformed text are shown
        /// as stored, so that a "&lt;" marks them.
        /// </summary>
        internal string Localize(string stored)
        {
            StringBuilder shown = new StringBuilder();
            foreach (string token in Split(stored))
            {
                if (IsLiteral(token))
                {
                    shown.Append(token, 1, token.Length - 2);
                }
                else if (QuoteTag == token)
                {
                    shown.Append('"');
                }
                else if (ErrorTag != token)
                {
                    EvaluateOption option = m_Options.Find(o => o.Tag == token);
                    shown.Append(null == option || string.IsNullOrEmpty(Shown(option)) ? token : Shown(option));
                }
            }
            return shown.ToString();
        }

        /// <summary>
        /// Replaces each tag of the stored form with its value and joins the literals.
        /// Index value N is indexFieldValues[N - 1], empty where there is none.
        /// </summary>
        /// <exception cref="FormatException">An unknown tag, an &lt;Error&gt; tag, or malformed text.</exception>
        protected string Evaluate(string stored, Dictionary<string, string> values, List<string> indexFieldValues)
        {
            StringBuilder result = new StringBuilder();
            foreach (string token in Split(stored))
            {
                string value;
                int n;
                if (IsLiteral(token))
                {
                    result.Append(token, 1, token.Length - 2);
                }
                else if (QuoteTag == token)
                {
                    result.Append('"');
                }
                else if (values.TryGetValue(token, out value))
                {
                    result.Append(value);
                }
                else if (token.StartsWith(IndexValueTag) && token.EndsWith(">")
                    && int.TryParse(token.Substring(IndexValueTag.Length, token.Length - IndexValueTag.Length - 1), NumberStyles.None, CultureInfo.InvariantCulture, out n)
                    && 0 < n)
                {
                    result.Append(Utilities.GetValue(indexFieldValues, n - 1));
                }
                else
                {
                    throw new FormatException("Invalid description at: " + token);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The values of the fixed tags that both variants share.
        /// </summary>
        protected static Dictionary<string, string> Values(string batchName, DateTime now)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values[BatchName.Tag] = batchName;
            values[Date.Tag] = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            values[Time.Tag] = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            return values;
        }

        private static bool IsLiteral(string token)
        {
            return 2 <= token.Length && '"' == token[0] && '"' == token[token.Length - 1];
        }

        /// <summary>
        /// Splits the stored form into quoted literals (quotes included) and tags. Anything else
        /// ends the split: the rest is one malformed token.
        /// </summary>
        private static List<string> Split(string stored)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < stored.Length)
            {
                int end = -1;
                if ('"' == stored[i])
                {
                    end = stored.IndexOf('"', i + 1);
                }
                else if ('<' == stored[i])
                {
                    end = stored.IndexOf('>', i + 1);
                }
                end = (-1 == end) ? stored.Length : end + 1;
                tokens.Add(stored.Substring(i, end - i));
                i = end;
            }
            return tokens;
        }

        /// <summary>
        /// Fills the popup menu with one item per option (the index values in a sub-menu), each
        /// calling handler when clicked, and makes the index fields known to Normalize and Localize.
        /// </summary>
        internal void UpdateMenu(PopupMenu menu, ItemClickEventHandler handler, List<string> indexFieldLabels)
        {
            m_Options = new List<EvaluateOption>(m_FixedOptions);
            menu.ClearLinks();
            foreach (EvaluateOption option in m_FixedOptions)
            {
                menu.AddItem(NewItem(menu.Manager, option, handler, indexFieldLabels));
            }
            if (0 < indexFieldLabels.Count)
            {
                BarSubItem subMenu = new BarSubItem();
                subMenu.Caption = IndexValueMenu;
                menu.Manager.Items.Add(subMenu);
                for (int n = 1; n <= indexFieldLabels.Count; n++)
                {
                    EvaluateOption option = new EvaluateOption(MenuName, IndexValueMenu, "Index Value " + n, string.Empty,
                        "The value of index field " + n, IndexValueTag + n + ">", true);
                    option.Id = n - 1; // Index field positions count from 0.
                    option.UpdateShow(indexFieldLabels);
                    m_Options.Add(option);
                    subMenu.AddItem(NewItem(menu.Manager, option, handler, indexFieldLabels));
                }
                menu.AddItem(subMenu);
            }
        }

        private static BarItem NewItem(BarManager manager, EvaluateOption option, ItemClickEventHandler handler, List<string> indexFieldLabels)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = option.Caption(0, indexFieldLabels);
            item.Tag = option;
            item.ItemClick += handler;
            manager.Items.Add(item);
            return item;
        }
    }

    /// <summary>
    /// The description of a stream exported document by document.
    /// </summary>
    internal sealed class EvaluateDescriptionDocument : EvaluateDescription
    {
        internal static readonly EvaluateDescriptionDocument Instance = new EvaluateDescriptionDocument();

        private EvaluateDescriptionDocument() :
            base(BatchName, DocumentCount, Date, Time, DocumentNumber, PageCount)
        {
        }

        internal string Evaluate(string description, string batchName, int batchDocumentCount, DateTime now,
            int documentNumber, int pageCount, List<string> indexFieldValues)
        {
            Dictionary<string, string> values = Values(batchName, now);
            values[DocumentCount.Tag] = batchDocumentCount.ToString(CultureInfo.InvariantCulture);
            values[DocumentNumber.Tag] = documentNumber.ToString(CultureInfo.InvariantCulture);
            values[PageCount.Tag] = pageCount.ToString(CultureInfo.InvariantCulture);
            return Evaluate(description, values, indexFieldValues);
        }
    }

    /// <summary>
    /// The description of a stream exported batch by batch: no document values.
    /// </summary>
    internal sealed class EvaluateDescriptionBatch : EvaluateDescription
    {
        internal static readonly EvaluateDescriptionBatch Instance = new EvaluateDescriptionBatch();

        private EvaluateDescriptionBatch() :
            base(BatchName, Date, Time)
        {
        }

        internal string Evaluate(string description, string batchName, DateTime now, List<string> indexFieldValues)
        {
            return Evaluate(description, Values(batchName, now), indexFieldValues);
        }
    }

    /// <summary>
    /// Inserts a description option picked from a menu into a text box.
    /// </summary>
    internal static class EvaluateText
    {
        /// <summary>
        /// Replaces the selection (or inserts at the caret) with the shown form of the option that
        /// the item carries in its Tag.
        /// </summary>
        internal static void UpdateText(TextEdit text, BarItem item)
        {
            EvaluateOption option = item.Tag as EvaluateOption;
            if (null == option)
            {
                return;
            }
            string shown = EvaluateDescription.Shown(option);
            string current = text.Text ?? string.Empty;
            int start = Math.Min(Math.Max(0, text.SelectionStart), current.Length);
            int length = Math.Min(Math.Max(0, text.SelectionLength), current.Length - start);
            text.Focus();
            text.Text = current.Remove(start, length).Insert(start, shown);
            text.SelectionStart = start + shown.Length;
            text.SelectionLength = 0;
        }
    }
}
