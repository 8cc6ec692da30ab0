// Stand-in for the host's batch, documents and pages (Kofax Express), built from a folder on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Kofax.Eclipse.Base;

namespace KofaxExpress
{
    /// <summary>
    /// A batch read from a folder: each subfolder (name order) is a document, its TIFF files
    /// (name order) are the pages, and its index.txt ("Label=Value" lines) gives the index values.
    /// The index fields are the labels in order of first appearance.
    /// </summary>
    public class Batch : IBatch
    {
        private static readonly string[] ImageExtensions = { ".tif", ".tiff" };
        private readonly string m_Name;
        private readonly DateTime m_CreationDateTime;
        private readonly IIndexField[] m_IndexFields;
        private readonly List<Document> m_Documents = new List<Document>();

        public Batch(string folder)
        {
            folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            m_Name = Path.GetFileName(folder);
            m_CreationDateTime = Directory.GetCreationTime(folder);

            string[] documentFolders = Directory.GetDirectories(folder);
            Array.Sort(documentFolders, StringComparer.Ordinal);
            List<string> labels = new List<string>();
            List<Dictionary<string, string>> values = new List<Dictionary<string, string>>();
            foreach (string documentFolder in documentFolders)
            {
                values.Add(ReadIndexFile(Path.Combine(documentFolder, "index.txt"), labels));
            }
            m_IndexFields = new IIndexField[labels.Count];
            for (int i = 0; i < labels.Count; i++)
            {
                m_IndexFields[i] = new IndexField(labels[i]);
            }
            for (int i = 0; i < documentFolders.Length; i++)
            {
                m_Documents.Add(new Document(i + 1, documentFolders[i], ImageFiles(documentFolders[i]), m_IndexFields, values[i]));
            }
        }

        /// <summary>The job's index fields: the labels found in the documents' index files.</summary>
        public IIndexField[] IndexFields
        {
            get { return m_IndexFields; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public DateTime CreationDateTime
        {
            get { return m_CreationDateTime; }
        }

        public int IndexFieldCount
        {
            get { return m_IndexFields.Length; }
        }

        public IIndexField GetIndexField(int position)
        {
            return m_IndexFields[position];
        }

        public int DocumentCount
        {
            get { return m_Documents.Count; }
        }

        public int FirstDocumentNumber
        {
            get { return 1; }
        }

        public int LastDocumentNumber
        {
            get { return m_Documents.Count; }
        }

        public IDocument GetDocument(int docNumber)
        {
            return m_Documents[docNumber - 1];
        }

        private static string[] ImageFiles(string documentFolder)
        {
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(documentFolder))
            {
                if (Array.IndexOf(ImageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                {
                    files.Add(file);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files.ToArray();
        }

        /// <summary>
        /// Reads "Label=Value" lines; a missing file gives no values. New labels are added to labels.
        /// </summary>
        private static Dictionary<string, string> ReadIndexFile(string fileName, List<string> labels)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
                {
                    int equals = line.IndexOf('=');
                    if (equals <= 0)
                    {
                        continue;
                    }
                    string label = line.Substring(0, equals).Trim();
                    values[label] = line.Substring(equals + 1);
                    if (!labels.Contains(label))
                    {
                        labels.Add(label);
                    }
                }
            }
            return values;
        }
    }

    /// <summary>
    /// A document of the batch: one value per index field of the job ("" where its index file has none).
    /// </summary>
    public class Document : IDocument
    {
        private readonly int m_Number;
        private readonly DateTime m_CreationDateTime;
        private readonly IIndexField[] m_IndexFields;
        private readonly Dictionary<string, string> m_Values;
        private readonly Page[] m_Pages;

        internal Document(int number, string folder, string[] imageFiles, IIndexField[] indexFields, Dictionary<string, string> values)
        {
            m_Number = number;
            m_CreationDateTime = Directory.GetCreationTime(folder);
            m_IndexFields = indexFields;
            m_Values = values;
            m_Pages = new Page[imageFiles.Length];
            for (int i = 0; i < imageFiles.Length; i++)
            {
                m_Pages[i] = new Page(i + 1, imageFiles[i]);
            }
        }

        public int Number
        {
            get { return m_Number; }
        }

        public DateTime CreationDateTime
        {
            get { return m_CreationDateTime; }
        }

        public int IndexDataCount
        {
            get { return m_IndexFields.Length; }
        }

        /// <summary>A fixed identifier made from the field's label.</summary>
        public Guid GetIndexDataId(int position)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(m_IndexFields[position].Label)));
            }
        }

        public string GetIndexDataLabel(int position)
        {
            return m_IndexFields[position].Label;
        }

        public string GetIndexDataValue(int position)
        {
            string value;
            return m_Values.TryGetValue(m_IndexFields[position].Label, out value) ? value : string.Empty;
        }

        /// <summary>The value of the field with that label; null where the job has no such field.</summary>
        public string GetIndexDataValue(string label)
        {
            for (int i = 0; i < m_IndexFields.Length; i++)
            {
                if (m_IndexFields[i].Label == label)
                {
                    return GetIndexDataValue(i);
                }
            }
            return null;
        }

        public int PageCount
        {
            get { return m_Pages.Length; }
        }

        public IPage GetPage(int pageNumber)
        {
            return m_Pages[pageNumber - 1];
        }
    }

    /// <summary>
    /// A page of a document: its image file is the output file (one sheet per page).
    /// </summary>
    public class Page : IPageEx
    {
        private readonly int m_Number;
        private readonly string m_OutputFileName;
        private readonly IDictionary<string, string> m_Properties = new Dictionary<string, string>();

        internal Page(int number, string outputFileName)
        {
            m_Number = number;
            m_OutputFileName = outputFileName;
        }

        public int Number
        {
            get { return m_Number; }
        }

        public int SheetNumber
        {
            get { return m_Number; }
        }

        public DateTime CreationDateTime
        {
            get { return File.GetLastWriteTime(m_OutputFileName); }
        }

        public string OutputFileName
        {
            get { return m_OutputFileName; }
        }

        public IDictionary<string, string> Properties
        {
            get { return m_Properties; }
        }
    }
}
