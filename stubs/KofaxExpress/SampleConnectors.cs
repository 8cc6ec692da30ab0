// Stand-in for export connectors installed in the host (Kofax Express): a multi-page and a single-page sample
// connector that copy the pages they are given and each document's index values into an output folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Kofax.Eclipse.Base;

namespace KofaxExpress
{
    /// <summary>
    /// What both sample connectors share. Settings: the output folder (UTF-8; empty gives the default
    /// folder). Output: &lt;folder&gt;/&lt;batch name&gt;/&lt;document number, 3 digits&gt;/&lt;page number,
    /// 2 digits&gt;_&lt;page file name&gt;, and index.txt ("Label=Value" lines) in each document folder.
    /// Not a connector itself (abstract, no public constructor).
    /// </summary>
    public abstract class SampleConnector
    {
        private string m_Folder;
        private string m_BatchFolder;
        private string m_DocumentFolder;
        private int m_DocumentNumber;
        private int m_PageCount;

        protected SampleConnector()
        {
            m_Folder = DefaultFolder;
        }

        public abstract Guid Id { get; }

        public abstract string Name { get; }

        public abstract ReleaseMode WorkingMode { get; }

        public string Description
        {
            get { return "Writes the pages and index values of each document into a folder."; }
        }

        /// <summary>The output folder.</summary>
        public string Folder
        {
            get { return m_Folder; }
        }

        private string DefaultFolder
        {
            get { return Path.Combine(Path.Combine(Path.GetTempPath(), "Kofax Express Export"), Name); }
        }

        public bool IsSupported(ReleaseMode mode)
        {
            return mode == WorkingMode;
        }

        public void DeserializeSettings(Stream input)
        {
            MemoryStream bytes = new MemoryStream();
            if (input != null)
            {
                input.CopyTo(bytes);
            }
            string folder = new UTF8Encoding(false).GetString(bytes.ToArray());
            m_Folder = folder.Length == 0 ? DefaultFolder : folder;
        }

        public void SerializeSettings(Stream output)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(m_Folder);
            output.Write(bytes, 0, bytes.Length);
        }

        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            using (SampleConnectorSetupForm form = new SampleConnectorSetupForm(Name, m_Folder))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    m_Folder = form.Folder.Length == 0 ? DefaultFolder : form.Folder;
                }
            }
        }

        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            Setup(exporters, job.IndexFields, releaseData);
        }

        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            Directory.CreateDirectory(m_Folder);
            return null;
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            return StartRelease(exporters, indexFields, releaseData);
        }

        public object StartBatch(IBatch batch)
        {
            m_BatchFolder = Path.Combine(m_Folder, SafeName(batch.Name));
            Directory.CreateDirectory(m_BatchFolder);
            return null;
        }

        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
            Console.WriteLine("  {0}: batch \"{1}\" ended ({2})", Name, batch.Name, result);
            m_BatchFolder = null;
        }

        public void EndRelease(object handle, ReleaseResult result)
        {
        }

        /// <summary>Creates the document's folder and writes its index values there.</summary>
        protected void BeginDocument(IDocument document)
        {
            m_DocumentNumber = document.Number;
            m_PageCount = 0;
            m_DocumentFolder = Path.Combine(m_BatchFolder, document.Number.ToString("000"));
            Directory.CreateDirectory(m_DocumentFolder);
            StringBuilder index = new StringBuilder();
            for (int i = 0; i < document.IndexDataCount; i++)
            {
                index.AppendFormat("{0}={1}", document.GetIndexDataLabel(i), document.GetIndexDataValue(i)).AppendLine();
            }
            File.WriteAllText(Path.Combine(m_DocumentFolder, "index.txt"), index.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Copies the page's file into the current document's folder.</summary>
        protected void WritePage(IPage page)
        {
            File.Copy(page.OutputFileName,
                Path.Combine(m_DocumentFolder, page.Number.ToString("00") + "_" + Path.GetFileName(page.OutputFileName)), true);
            m_PageCount++;
        }

        protected void EndDocument()
        {
            Console.WriteLine("  {0}: document {1}, {2} page(s) -> {3}", Name, m_DocumentNumber, m_PageCount, m_DocumentFolder);
            m_DocumentFolder = null;
        }

        private static string SafeName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "_";
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }
    }

    /// <summary>
    /// The multi-page sample connector, the one that every unused stream points at.
    /// </summary>
    public class SampleMultiPageConnector : SampleConnector, IReleaseScript2
    {
        public override Guid Id
        {
            get { return new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}"); }
        }

        public override string Name
        {
            get { return "Sample Multi-Page Connector"; }
        }

        public override ReleaseMode WorkingMode
        {
            get { return ReleaseMode.MultiPage; }
        }

        public void Release(IDocument document)
        {
            BeginDocument(document);
            for (int i = 1; i <= document.PageCount; i++)
            {
                WritePage(document.GetPage(i));
            }
            EndDocument();
        }

        public object StartDocument(IDocument document)
        {
            throw new NotSupportedException(Name + " is a multi-page connector.");
        }

        public void Release(IPage page)
        {
            throw new NotSupportedException(Name + " is a multi-page connector.");
        }

        public void EndDocument(IDocument document, object handle, ReleaseResult result)
        {
            throw new NotSupportedException(Name + " is a multi-page connector.");
        }
    }

    /// <summary>
    /// The single-page sample connector.
    /// </summary>
    public class SampleSinglePageConnector : SampleConnector, IReleaseScript2
    {
        public override Guid Id
        {
            get { return new Guid("{3E5D1C2A-7B84-4F6E-9A1D-5C0B8E2F4A67}"); }
        }

        public override string Name
        {
            get { return "Sample Single-Page Connector"; }
        }

        public override ReleaseMode WorkingMode
        {
            get { return ReleaseMode.SinglePage; }
        }

        public void Release(IDocument document)
        {
            throw new NotSupportedException(Name + " is a single-page connector.");
        }

        public object StartDocument(IDocument document)
        {
            BeginDocument(document);
            return null;
        }

        public void Release(IPage page)
        {
            WritePage(page);
        }

        public void EndDocument(IDocument document, object handle, ReleaseResult result)
        {
            EndDocument();
        }
    }

    /// <summary>
    /// The sample connectors' setup dialog: the output folder.
    /// </summary>
    internal class SampleConnectorSetupForm : Form
    {
        private readonly TextBox m_txtFolder;

        internal SampleConnectorSetupForm(string connectorName, string folder)
        {
            Text = connectorName + " Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(470, 100);

            Label lblFolder = new Label();
            lblFolder.Text = "Output folder:";
            lblFolder.Location = new Point(12, 15);
            lblFolder.AutoSize = true;

            m_txtFolder = new TextBox();
            m_txtFolder.Text = folder;
            m_txtFolder.Location = new Point(12, 35);
            m_txtFolder.Width = 360;

            Button btnBrowse = new Button();
            btnBrowse.Text = "Browse...";
            btnBrowse.Location = new Point(380, 33);
            btnBrowse.Width = 78;
            btnBrowse.Click += btnBrowse_Click;

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(302, 67);

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(383, 67);

            Controls.AddRange(new Control[] { lblFolder, m_txtFolder, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>The folder typed or chosen.</summary>
        internal string Folder
        {
            get { return m_txtFolder.Text.Trim(); }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = m_txtFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_txtFolder.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
