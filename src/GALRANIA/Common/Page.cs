/*
 * Holds one page's number, sheet number, creation time, output file name and string properties.
 * The values are either given one by one or copied from another IPage. Only the page number can
 * change after construction.
 */
namespace GALRANIA.Common
{
    using Kofax.Eclipse.Base;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The first constructor stores the properties dictionary reference it is given, so later
    /// changes made through that reference show through Properties.
    /// </summary>
    internal class Page : IPageEx, IPage
    {
        private int m_Number;
        private readonly DateTime m_CreationDateTime;
        private readonly string m_OutputFileName;
        private readonly IDictionary<string, string> m_Properties;
        private readonly int m_SheetNumber;

        internal Page(int pageNumber, int sheetNumber, DateTime creationDateTime, string outputFileName, IDictionary<string, string> properties)
        {
            this.m_Number = pageNumber;
            this.m_SheetNumber = sheetNumber;
            this.m_CreationDateTime = creationDateTime;
            this.m_OutputFileName = outputFileName;
            this.m_Properties = properties;
        }

        /// <summary>
        /// Copies every value from any IPage; the properties come from PageProperties, because
        /// plain IPage has no Properties member.
        /// </summary>
        internal Page(IPage page)
        {
            this.m_Number = page.Number;
            this.m_SheetNumber = page.SheetNumber;
            this.m_CreationDateTime = page.CreationDateTime;
            this.m_OutputFileName = page.OutputFileName;
            this.m_Properties = PageProperties(page);
        }

        /// <summary>
        /// Returns the source's Properties when it also implements IPageEx; otherwise a new empty
        /// dictionary, so a plain IPage source yields a page with no properties.
        /// </summary>
        private static IDictionary<string, string> PageProperties(IPage page)
        {
            IPageEx ex = page as IPageEx;
            if (ex != null)
            {
                return ex.Properties;
            }
            return new Dictionary<string, string>();
        }

        public int Number
        {
            get
            {
                return this.m_Number;
            }
            // This is the class's only setter, so a page can be renumbered while its sheet number,
            // time, file name and properties keep their constructed values.
            set
            {
                this.m_Number = value;
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return this.m_CreationDateTime;
            }
        }

        public string OutputFileName
        {
            get
            {
                return this.m_OutputFileName;
            }
        }

        public IDictionary<string, string> Properties
        {
            get
            {
                return this.m_Properties;
            }
        }

        public int SheetNumber
        {
            get
            {
                return this.m_SheetNumber;
            }
        }
    }
}
