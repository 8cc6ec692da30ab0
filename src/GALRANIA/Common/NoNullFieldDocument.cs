using System;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
    /// <summary>
    /// Wraps a document object to ensure no documents are returned to client code with 
    /// empty field values. (Might occur in far too rare a circumstances to mentions with 
    /// replacement features of Express' reIndex (for HTML-based exclusion list fields) 
    /// in batch rehydrate, re-load of doc in viewer-scroller corruption.)
    /// </summary>
    internal class NoNullFieldDocument : IDocument
    {
        private readonly IDocument m_Document;
        private readonly IPage[] m_Page;

        internal NoNullFieldDocument(IDocument document)
        {
            m_Document = document;
            // Pages are fetched once up front, so the page count and page objects stay fixed for
            // the wrapper's lifetime.
            m_Page = new IPage[document.PageCount];
            for (int i = 0; i < m_Page.Length; ++i)
            {
                // Document pages are numbered from 1 while the array is indexed from 0.
                m_Page[i] = document.GetPage(i + 1);
            }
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
            // A null value comes back as an empty string, so callers never see null for a field.
            return m_Document.GetIndexDataValue(position) ?? string.Empty; // Prevents exporter from scoffing at empty values.
        }

        public string GetIndexDataValue(string label)
        {
            return m_Document.GetIndexDataValue(label) ?? string.Empty; // Prevents exporter from scoffing at empty values.
        }

        public int PageCount
        {
            get { return m_Page.Length; }
        }

        public IPage GetPage(int pageNumber)
        {
            // Expects a 1-based page number; 0 or a number above PageCount throws
            // IndexOutOfRangeException.
            return m_Page[pageNumber-1];
        }
    }
}
