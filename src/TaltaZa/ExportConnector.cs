/*
 * Fans one release out to several configured sub connectors, each with its own page selection and
 * filters. Settings loaded by DeserializeSettings pick one of two modes. In parallel mode,
 * CustomizeSettings builds a sub connector for each enabled entry, and every host call
 * (StartRelease, StartBatch, Release, EndBatch, EndRelease) is forwarded to those sub connectors
 * as it happens. In sequential mode, Release only collects each document's selected pages into a
 * per-exporter Batch. EndRelease then replays each collected batch through a freshly built sub
 * connector via ExportBatch. Both modes share the license check, the progress window and the
 * nested "CB_Progress.Level" key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Management;
using Kofax.Eclipse.Base;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using CB;
using GALRANIA.Common;
using CB_ProductInfo;

namespace TaltaZa
{
    /// <summary>
    /// Summary description for ExportConnector.
    /// </summary>
    [Guid("437B76D2-BBE7-4907-A3EB-BD092A2FE40E")]
    public class ExportConnector : IReleaseScript2, ICbProductInfo
    {
        /// <summary>
        /// One flag per slot, set for each enabled connector that asks for black-and-white
        /// conversion; the slot is its FaintText value modulo the array length. The length also
        /// sets the second size of the BwTiffFile grid built in Release.
        /// </summary>
        private bool[] m_FaintText = new bool[3]; // indicates whether there is at least one FaintText option with CvtToBw requested
        /// <summary>
        /// Limits for an unactivated license, checked in StartBatch: a batch with more than 10
        /// documents or more than 100 pages is rejected.
        /// </summary>
        private const int MaxiDocuments = 10;
        private const int MaxiPages = 100;
        /// <summary>
        /// Set in StartRelease from the license check; false turns on the batch limits in
        /// StartBatch and the StampedDocument wrapper in Release.
        /// </summary>
        private bool m_Activated;
        private MultiSettings m_Settings;

        /// <summary>
        /// True when the release data had no "&lt;StringId&gt;.TopMost" key at StartRelease;
        /// EndRelease then closes the temp directory.
        /// </summary>
        private bool m_TopMostMulti = false;
        /// <summary>
        /// True when no "CB_Progress" key existed at StartRelease. This instance then creates that
        /// key, so only it closes the progress window, and only on a successful EndRelease.
        /// </summary>
        private bool m_TopMostProgress = false;
        private IJob m_Job;
        private IIndexField[] m_IndexFields;
        private IDictionary<string, string> m_ReleaseData;
        private IApplication m_LicenseData;
        /// <summary>
        /// Built at the end of StartRelease from the host's Image-to-PDF converter and handed to
        /// every SelectionDocument.
        /// </summary>
        private GALRANIA.Common.PdfLib.PdfPageConverter m_PdfConverter;

        private IBatch m_Batch;

        /// <summary>
        /// Document count of the current batch, captured in StartBatch and used as the upper bound
        /// when a document number list is evaluated.
        /// </summary>
        private int m_BatchDocumentCount;

        /// <summary>
        /// Sequential mode only: one slot per entry of m_Settings.Connector, at the same index, and
        /// null where that connector is disabled.
        /// </summary>
        private Exporter[] m_SeqExporter;

        /// <summary>
        /// Parallel mode arrays share one index over enabled connectors. m_ExporterNumber holds
        /// each connector's 1-based position in m_Settings.Connector; with connectors 1 and 3
        /// enabled it is {1, 3}.
        /// </summary>
        private int[] m_ExporterNumber;
        private KonnectorSettings[] m_Exporter;
        /// <summary>
        /// Per enabled connector document list, filled lazily by the first document that reaches
        /// that connector and reused for every later document until CustomizeSettings resets it to
        /// null.
        /// </summary>
        private string[] m_DocumentsList;
        private IReleaseScript2[] m_SubConnector;
        private IList<IExporter>[] m_Exporters;

        /// <summary>
        /// Derived in StartRelease from the sub connectors' working modes; Release runs the
        /// multi-page pass first, then the single-page pass.
        /// </summary>
        private bool m_AtLeastOneSinglePage;
        private bool m_AtLeastOneMultiPage;

        /// <summary>
        /// Parallel mode: which sub connectors finished StartRelease or StartBatch, with their
        /// returned handles, so EndRelease and EndBatch only close those.
        /// </summary>
        private bool[] m_StartReleaseDone;
        private object[] m_StartReleaseValue;
        private bool[] m_StartBatchDone;
        private object[] m_StartBatchValue;

        /// <summary>
        /// Used as the script name, the settings key, the temp directory name and the prefix of the
        /// TopMost release data key.
        /// </summary>
        internal static string StringId
        {
            get
            {
                return "Multi Export";
            }
        }

        //IScript
        /// <summary>
        /// Get the ID associated with the script, taken from the GUID attribute of the assembly.
        /// </summary>
        public Guid Id
        {
            get
            {
                // Reads the GuidAttribute of the assembly that holds the runtime type, not the
                // Guid attribute placed on this class.
                GuidAttribute attribute = (GuidAttribute)System.Attribute.GetCustomAttribute(Assembly.GetAssembly(this.GetType()), typeof(GuidAttribute));
                return new Guid(attribute.Value);
            }
        }

        /// <summary>
        /// Get the name of the script.
        /// </summary>
        public string Name
        {
            get
            {
                return StringId;
            }
        }

        /// <summary>
        /// Get the description associated with the script.
        /// </summary>
        public string Description
        {
            get
            {
                return "Export a selection through multiple export connectors";
            }
        }

        //IReleaseScript
        /// <summary>
        /// Get the mode: this connector releases whole documents (multi-page mode).
        /// </summary>
        public ReleaseMode WorkingMode { get { return ReleaseMode.MultiPage; } }

        /// <summary>
        /// Get a value indicating whether the connector is supported to run with the indicated mode.
        /// </summary>
        /// <param name="mode">The value that indicates the release mode.</param>
        /// <returns></returns>
        public bool IsSupported(ReleaseMode mode)
        {
            // Only MultiPage is accepted, so the host releases whole documents through
            // Release(IDocument).
            return mode == WorkingMode;
        }

        /// <summary>
        /// Load the settings.
        /// </summary>
        /// <param name="input">The stream that contains the serialized object graph.</param>
        public void DeserializeSettings(Stream input)
        {
            // Replaces m_Settings entirely; almost every other method dereferences m_Settings, so
            // this must run first.
            m_Settings = (MultiSettings)new MultiSettings().Deserialize(new Deserializer(input));
        }

        /// <summary>
        /// Serialize and save the settings.
        /// </summary>
        /// <param name="output">The output stream that will receive the serialized object graph.</param>
        public void SerializeSettings(Stream output)
        {
            m_Settings.Serialize(ExportConnector.StringId, output);
        }

        /// <summary>
        /// Called by Kofax Express before releasing the first selection of a batch.
        /// </summary>
        /// <param name="batch">The batch object to be released.</param>
        /// <returns>The transaction object which will are passed to start processing the selection.</returns>
        public object StartBatch(IBatch batch)
        {
            // Parallel bookkeeping is reset before the license check, so a rejected batch leaves
            // every flag false and EndBatch closes nothing.
            if (m_Settings.Parallel)
            {
                m_StartBatchDone = new bool[m_Exporter.Length];
                m_StartBatchValue = new object[m_Exporter.Length];
                for (int i = 0; i < m_Exporter.Length; i++)
                {
                    m_StartBatchDone[i] = false;
                    m_StartBatchValue[i] = null;
                }
            }
            else
            {
                // Sequential mode starts no sub connector here; it only passes the new batch to
                // each enabled Exporter.
                foreach (Exporter exporter in m_SeqExporter)
                {
                    if (exporter != null)
                    {
                        exporter.NewBatch(batch);
                    }
                }
            }
            m_Batch = batch;
            // Cached because the sequential replay in EndRelease describes progress with the host
            // batch's count.
            m_BatchDocumentCount = batch.DocumentCount;

            string demonstrationModeMessage, msg1, msg2, task;

            if (!m_Activated)
            { // unlicensed, or demo license
                // Prefixes the expired-code sentence to both the rejection and the confirmation
                // messages.
                demonstrationModeMessage = ExportConnectorSettings.Instance.IsExpired ? "Your Activation Code has expired. " : "";
                // With 11 documents, or 10 documents holding 101 pages, the exception aborts the
                // batch before any sub connector's StartBatch runs.
                if (MaxiDocuments < batch.DocumentCount || MaxiPages < Utilities.BatchPageCount(batch))
                {
                    msg1 = string.Format("You are currently running in demonstration mode, only batches containing up to {0} documents or a total of {1} images can be exported.{2}" +
                        "Please delete some documents or images and try again.",
                        MaxiDocuments, MaxiPages, Environment.NewLine);
                    // The activation hint is added only when an ExpressId is known.
                    msg2 = string.IsNullOrEmpty(ExportConnectorSettings.Instance.ExpressId)
                        ? ""
                        : Environment.NewLine + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog.";
                    throw new Exception(demonstrationModeMessage + msg1 + msg2);
                }
                Utilities.SetThemeName(AppProfileSettings.Instance.ThemeName);
                task = string.Format("Do you want to export batch {0}?", batch.Name);
                // The stamp warning and confirmation appear only when an activation code is
                // present; any answer other than Yes throws and cancels the batch.
                if (!string.IsNullOrEmpty(ExportConnectorSettings.Instance.ActivationCode))
                {
                    if (DialogResult.Yes != SupraMessageBox.Show(UserLookAndFeel.Default,
                        demonstrationModeMessage + "You are currently running in demonstration mode, a stamp may be applied to some or all images." +
                        Environment.NewLine + Environment.NewLine + task, Name))
                    {
                        throw new Exception("Export cancelled by user.");
                    }
                }
            }

            if (m_Settings.Parallel)
            {
                for (int i = 0; i < m_Exporter.Length; i++)
                {
                    // The done flag is set only after StartBatch returns. If sub connector k
                    // throws, those before k stay marked, and EndBatch ends only them.
                    m_StartBatchValue[i] = m_SubConnector[i].StartBatch(batch);
                    m_StartBatchDone[i] = true;
                }
            }

            // No handle is returned; EndBatch works from the per-connector arrays instead.
            return null;
        }

        /// <summary>
        /// Called by Kofax Express once per selection.
        /// </summary>
        /// <param name="nullFieldDocument">The document in the current selection.</param>
        public void Release(IDocument nullFieldDocument)
        {
            // The field wrapper is always applied; the stamp wrapper is added on top only when the
            // license is not activated.
            IDocument nonNullFieldDocument = new NoNullFieldDocument(nullFieldDocument);

            IDocument document = m_Activated ? nonNullFieldDocument : new StampedDocument(nonNullFieldDocument);

            // Grid of pages by FaintText slots, e.g. 4 by 3 for a four-page document. It is passed
            // to every SelectionDocument built for this document in all passes.
            BwTiffFile[,] bwTiffFile = new BwTiffFile[document.PageCount, m_FaintText.Length];

            string oldLevel;
            int idx;

            if (m_Settings.Parallel) {
                // Saved so each sub connector can get a nested level, e.g. outer level "2" with
                // idx 0 gives "2.1", and so the outer value can be put back.
                oldLevel = Utilities.GetKey(m_ReleaseData, "CB_Progress.Level");
                if (m_AtLeastOneMultiPage)
                {
                    for (idx = 0; idx < m_Exporter.Length; idx++)
                    {
                        if (m_SubConnector[idx].WorkingMode == ReleaseMode.MultiPage)
                        {
                            if (m_Settings.UseList)
                            {
                                // The list field is stripped of spaces and outer commas, then
                                // wrapped in commas. For "1, 3" the test string is ",1,3,", so
                                // connector 3 matches ",3," and connector 2 is skipped.
                                if (!("," + document.GetIndexDataValue(m_Settings.ListField).Replace(" ", "").Trim(',') + ",").Contains("," + m_ExporterNumber[idx] + ","))
                                {
                                    continue;
                                }
                            }
                            KonnectorSettings exporter = m_Exporter[idx];
                            if (m_DocumentsList == null)
                            {
                                m_DocumentsList = new string[m_Exporter.Length];
                            }
                            // List takes the connector's fixed list and Field reads the named
                            // field of the current document. Any other selection leaves null,
                            // which means every document.
                            if (m_DocumentsList[idx] == null)
                            {
                                switch (exporter.DocumentSelection)
                                {
                                    case Selection.List:
                                        m_DocumentsList[idx] = exporter.DocumentsList;
                                        break;
                                    case Selection.Field:
                                        m_DocumentsList[idx] = document.GetIndexDataValue(exporter.DocumentsField);
                                        break;
                                }
                            }
                            if (m_DocumentsList[idx] != null)
                            {
                                try
                                {
                                    // A document whose number is not in the evaluated list is
                                    // skipped. An InvalidListException is swallowed, so the
                                    // document is released as if there were no list.
                                    if (!NumberList.Evaluate(m_DocumentsList[idx], m_BatchDocumentCount).Contains(document.Number))
                                    {
                                        continue;
                                    }
                                }
                                catch (InvalidListException)
                                {
                                }
                            }

                            // An empty image list stands for all pages. The black-and-white
                            // request is passed through only when the host version string is
                            // "3.1".
                            IDocument subDocument = new SelectionDocument(m_PdfConverter, document, exporter.ImageSelection == Selection.All ? "" : exporter.ImageList,
                                exporter.OfSize, exporter.MinimumCm, exporter.MaximumCm, exporter.OfResolution, exporter.Resolution,
                                exporter.Rescale, exporter.Scale, exporter.Quality,
                                Utilities.ExpressVer() == "3.1" ? exporter.ConvertToBw : false,
                                exporter.FaintText,
                                bwTiffFile);
                            // A selection that leaves no pages sends nothing to this sub
                            // connector.
                            if (0 < subDocument.PageCount)
                            {
                                string level = (oldLevel == null ? "" : oldLevel + ".") + (idx + 1);
                                Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", level);
                                if (m_Settings.ProgressSettings.Enabled)
                                {
                                    // Index values come from the filtered sub document so the
                                    // description template sees what the sub connector will
                                    // receive.
                                    List<string> indexFieldValues = new List<string>();
                                    for (int indexField = 0; indexField < m_Batch.IndexFieldCount; indexField++)
                                    {
                                        indexFieldValues.Add(subDocument.GetIndexDataValue(indexField));
                                    }
                                    string description = EvaluateDescriptionDocument.Instance.Evaluate(m_Exporter[idx].Description,
                                        m_Batch.Name, m_Batch.DocumentCount, DateTime.Now,
                                        subDocument.Number, subDocument.PageCount, indexFieldValues);
                                    ExportProgress.Show(m_Settings.ProgressSettings.CmdLine(), (string)Utilities.GetProperty(m_Job, "Name") + " - " + m_Batch.Name +
                                        "\n" + level + " " + description);
                                }
                                m_SubConnector[idx].Release(subDocument);
                            }
                        }
                        // Puts the caller's level back once this connector's document has been
                        // released.
                        Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", oldLevel);
                    }
                }
                // Single-page pass in three phases: StartDocument on every eligible connector,
                // then page releases connector by connector, then EndDocument for each started
                // one.
                if (m_AtLeastOneSinglePage)
                {
                    bool[] documentDone = new bool[m_Exporter.Length];
                    object[] startDoc = new object[m_Exporter.Length];
                    IDocument[] subDoc = new IDocument[m_Exporter.Length];
                    for (idx = 0; idx < m_Exporter.Length; idx++)
                    {
                        documentDone[idx] = false;
                        startDoc[idx] = null;
                    }
                    // Stays Failure unless every page of every started connector was released, so
                    // an exception ends each started document with Failure.
                    ReleaseResult releaseResult = ReleaseResult.Failure;
                    try
                    {
                        for (idx = 0; idx < m_Exporter.Length; idx++)
                        {
                            if (ReleaseMode.SinglePage == m_SubConnector[idx].WorkingMode)
                            {
                                if (m_Settings.UseList)
                                {
                                    if (!("," + document.GetIndexDataValue(m_Settings.ListField).Replace(" ", "").Trim(',') + ",").Contains("," + m_ExporterNumber[idx] + ","))
                                    {
                                        continue;
                                    }
                                }
                                KonnectorSettings exporter = m_Exporter[idx];
                                if (m_DocumentsList == null)
                                {
                                    m_DocumentsList = new string[m_Exporter.Length];
                                }
                                if (m_DocumentsList[idx] == null)
                                {
                                    switch (exporter.DocumentSelection)
                                    {
                                        case Selection.List:
                                            m_DocumentsList[idx] = exporter.DocumentsList;
                                            break;
                                        case Selection.Field:
                                            m_DocumentsList[idx] = document.GetIndexDataValue(exporter.DocumentsField);
                                            break;
                                    }
                                }
                                if (m_DocumentsList[idx] != null)
                                {
                                    try
                                    {
                                        if (!NumberList.Evaluate(m_DocumentsList[idx], m_BatchDocumentCount).Contains(document.Number))
                                        {
                                            continue;
                                        }
                                    }
                                    catch (InvalidListException)
                                    {
                                    }
                                }
                                subDoc[idx] = new SelectionDocument(m_PdfConverter, document, exporter.ImageSelection == Selection.All ? "" : exporter.ImageList,
                                    exporter.OfSize, exporter.MinimumCm, exporter.MaximumCm, exporter.OfResolution, exporter.Resolution,
                                    exporter.Rescale, exporter.Scale, exporter.Quality,
                                    Utilities.ExpressVer() == "3.1" ? exporter.ConvertToBw : false,
                                    exporter.FaintText,
                                    bwTiffFile);
                                // Only a selection with pages gets StartDocument; documentDone
                                // marks which connectors need EndDocument in the finally block.
                                if (0 < subDoc[idx].PageCount)
                                {
                                    string level = (oldLevel == null ? "" : oldLevel + ".") + (idx + 1);
                                    Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", level);
                                    if (m_Settings.ProgressSettings.Enabled)
                                    {
                                        List<string> indexFieldValues = new List<string>();
                                        for (int indexField = 0; indexField < m_Batch.IndexFieldCount; indexField++)
                                        {
                                            indexFieldValues.Add(subDoc[idx].GetIndexDataValue(indexField));
                                        }
                                        string description = EvaluateDescriptionDocument.Instance.Evaluate(m_Exporter[idx].Description,
                                            m_Batch.Name, m_BatchDocumentCount, DateTime.Now,
                                            subDoc[idx].Number, subDoc[idx].PageCount, indexFieldValues);
                                        ExportProgress.Show(m_Settings.ProgressSettings.CmdLine(), (string)Utilities.GetProperty(m_Job, "Name") + " - " + m_Batch.Name +
                                            "\n" + level + " " + description);
                                    }
                                    startDoc[idx] = m_SubConnector[idx].StartDocument(subDoc[idx]);
                                    documentDone[idx] = true;
                                }
                            }
                        }
                        for (idx = 0; idx < m_Exporter.Length; idx++)
                        {
                            if (documentDone[idx])
                            {
                                // Pages are numbered from 1 up to the filtered document's
                                // PageCount.
                                for (int pageNumber = 1; pageNumber <= subDoc[idx].PageCount; pageNumber++)
                                {
                                    m_SubConnector[idx].Release(subDoc[idx].GetPage(pageNumber));
                                }
                            }
                            Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", oldLevel);
                        }
                        releaseResult = ReleaseResult.Success;
                    }
                    finally
                    {
                        for (idx = 0; idx < m_Exporter.Length; idx++)
                        {
                            if (documentDone[idx])
                            {
                                // Clearing the flag keeps a connector from being ended twice.
                                m_SubConnector[idx].EndDocument(subDoc[idx], startDoc[idx], releaseResult);
                                documentDone[idx] = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Sequential mode calls no sub connector here. Each matching document's selection
                // is appended to that Exporter's own Batch and sent out in EndRelease.
                foreach (Exporter exporter in m_SeqExporter)
                {
                    if (exporter != null)
                    {
                        if (m_Settings.UseList)
                        {
                            // Same list-field test as the parallel branch, matched against the
                            // Exporter's 1-based position in m_Settings.Connector.
                            if (!("," + document.GetIndexDataValue(m_Settings.ListField).Replace(" ", "").Trim(',') + ",").Contains("," + exporter.Number + ","))
                            {
                                continue;
                            }
                        }
                        KonnectorSettings kexporter = exporter.Connector;
                        // The resolved list is cached on the Exporter object, so a Field selection
                        // reads the field only from the first document reaching this exporter.
                        if (exporter.DocumentsList == null)
                        {
                            switch (kexporter.DocumentSelection)
                            {
                                case Selection.List:
                                    exporter.DocumentsList = kexporter.DocumentsList;
                                    break;
                                case Selection.Field:
                                    exporter.DocumentsList = document.GetIndexDataValue(kexporter.DocumentsField);
                                    break;
                            }
                        }
                        if (exporter.DocumentsList != null)
                        {
                            try
                            {
                                if (!NumberList.Evaluate(exporter.DocumentsList, m_BatchDocumentCount).Contains(document.Number))
                                {
                                    continue;
                                }
                            }
                            catch (InvalidListException)
                            {
                            }
                        }

                        IDocument subDocument = new SelectionDocument(m_PdfConverter, document, kexporter.ImageSelection == Selection.All ? "" : kexporter.ImageList,
                            kexporter.OfSize, kexporter.MinimumCm, kexporter.MaximumCm, kexporter.OfResolution, kexporter.Resolution,
                                kexporter.Rescale, kexporter.Scale, kexporter.Quality,
                                Utilities.ExpressVer() == "3.1" ? kexporter.ConvertToBw : false,
                                kexporter.FaintText,
                                bwTiffFile);
                        if (0 < subDocument.PageCount)
                        {
                            // Only selections with at least one page are collected, so an exporter
                            // with no matching documents keeps an empty batch.
                            exporter.Batch.AppendDocument(subDocument);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called by Kofax Express when a document begins processing a selection.
        /// This method should not be used as that this connector is set up to do    
        /// releasing at the selection level (not image level).
        /// </summary>
        public object StartDocument(IDocument doc)
        {
            // Always throws, because WorkingMode is MultiPage and the host should deliver whole
            // documents instead.
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// Called by Kofax Express to deliver a page to be released in the current selection.
        /// This method should not be used as that this connector is set up to do releasing at the 
        /// selection level (not image level).
        /// </summary>
        /// <param name="page">The Page object.</param>
        public void Release(IPage page)
        {
            // Always throws for the same reason as StartDocument.
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// Called by Kofax Express to indicate the document processed is completed.
        /// This method should not be used as that this connector is set up to do releasing at the 
        /// selection level (not image level).
        /// </summary>
        /// <param name="doc">The IDocument object.</param>
        /// <param name="handle">The transaction object of this method.</param>
        /// <param name="result">The status of release io that when releasing the current selection, ReleaseResult.Success or ReleaseResult.Failure if not told.</param>
        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
            // Always throws for the same reason as StartDocument.
            throw new Exception(string.Format("Multipage connector is called like a single-page one: {0}", Name));
        }

        /// <summary>
        /// Called by Kofax Express to indicate the end of the current selection.
        /// </summary>
        /// <param name="batch">The batch object.</param>
        /// <param name="handle">The transaction object of this method.</param>
        /// <param name="result">The overall status of including the StartBatch method, ReleaseResult.Success or ReleaseResult.Failure if not told</param>
        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
            // In parallel mode, only sub connectors whose StartBatch completed are ended, and they
            // get the host's result. Sequential mode does nothing here; its documents wait for
            // EndRelease.
            if (m_Settings.Parallel)
            {
                for (int i = 0; i < m_Exporter.Length; i++)
                {
                    if (m_StartBatchDone[i])
                    {
                        m_SubConnector[i].EndBatch(batch, m_StartBatchValue[i], result);
                        // Cleared so a repeated EndBatch does not end the same sub connector
                        // twice.
                        m_StartBatchDone[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called by Kofax Express to end the 'release' the batch or selection process.
        /// </summary>
        /// <param name="handle">The transaction object of this method.</param>
        /// <param name="result">The overall status of releasing all selections or batch, ReleaseResult.Success or ReleaseResult.Failure if anything failed during the course of release. This 
        /// is determined by Kofax Express or the script, but not both.</param>
        public void EndRelease(object handle, ReleaseResult result)
        {
            // Stays null unless the sequential path reads it, so the finally block restores the
            // level only when it was changed.
            string oldLevel = null;
            try
            {
                if (m_Settings.Parallel)
                {
                    // Guards the case where CustomizeSettings never built the parallel sub
                    // connectors.
                    if (m_SubConnector != null)
                    {
                        for (int i = 0; i < m_Exporter.Length; i++)
                        {
                            if (m_StartReleaseDone[i])
                            {
                                // Each started sub connector receives the host's overall result;
                                // the flag is cleared so it is not ended twice.
                                m_SubConnector[i].EndRelease(m_StartReleaseValue[i], result);
                                m_StartReleaseDone[i] = false;
                            }
                        }
                    }
                }
                else if (result == ReleaseResult.Success)
                {
                    try
                    {
                        oldLevel = Utilities.GetKey(m_ReleaseData, "CB_Progress.Level");
                        // Each exporter holding at least one collected document is exported in
                        // connector order. Its level suffix is idx + 1, its 1-based position in
                        // m_Settings.Connector.
                        for (int idx = 0; idx < m_SeqExporter.Length; idx++)
                        {
                            Exporter exporter = m_SeqExporter[idx];
                            if (exporter != null)
                            {
                                if (0 < exporter.Batch.DocumentCount)
                                {
                                    string level = (oldLevel == null ? "" : oldLevel + ".") + (idx + 1);
                                    Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", level);
                                    if (m_Settings.ProgressSettings.Enabled)
                                    {
                                        List<string> indexFieldValues = new List<string>();
                                        if (exporter.Batch.DocumentCount == 0)
                                        {
                                            for (int indexField = 0; indexField < m_Batch.IndexFieldCount; indexField++)
                                            {
                                                indexFieldValues.Add(string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            // The description uses the index values of the first
                                            // collected document, with document number and page
                                            // count passed as 0.
                                            IDocument document = new NoNullFieldDocument(exporter.Batch.GetDocument(1));
                                            for (int indexField = 0; indexField < m_Batch.IndexFieldCount; indexField++)
                                            {
                                                indexFieldValues.Add(document.GetIndexDataValue(indexField));
                                            }
                                        }
                                        string description = EvaluateDescriptionDocument.Instance.Evaluate(exporter.Connector.Description,
                                            exporter.Batch.Name, m_BatchDocumentCount, DateTime.Now, 0, 0, indexFieldValues);
                                        ExportProgress.Show(m_Settings.ProgressSettings.CmdLine(), (string)Utilities.GetProperty(m_Job, "Name") + " - " + exporter.Batch.Name +
                                            "\n" + level + " " + description);
                                    }
                                    // Exporters are processed one after another; an exception here
                                    // stops the remaining exporters.
                                    ExportBatch(exporter);
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Marking Failure before rethrowing keeps the finally block from closing
                        // the progress window.
                        result = ReleaseResult.Failure;
                        throw;
                    }
                }
            }
            finally
            {
                // Only the instance that claimed the progress key closes the window, and only on
                // success. The temp directory is closed when no outer TopMost key was present.
                if (m_TopMostProgress && result == ReleaseResult.Success)
                    ExportProgress.Close();
                if (m_TopMostMulti)
                    TempDirectory.Close();
                if (oldLevel != null)
                    Utilities.SetKey(m_ReleaseData, "CB_Progress.Level", oldLevel);
            }
        }

        // IReleaseScript2 methods
        #region IReleaseScript2 Members

        /// <summary>
        /// Called by Kofax Express to set up connector settings.
        /// </summary>
        /// <param name="releaseData">A dictionary containing environment variables/parameters.</param>
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            // Setup is handed entirely to the settings object, which receives this connector as
            // well.
            m_Settings.Setup(this, ExportConnector.StringId, exporters, job, releaseData, licenseData);
        }

        /// <summary>
        /// Stores the job and license for later sub connector creation. In parallel mode, this must
        /// run before StartRelease, which reads the arrays built here.
        /// </summary>
        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
            m_Job = job;
            m_LicenseData = licenseData;
            if (m_Settings.Parallel)
            {
                // First pass counts enabled connectors so the parallel arrays can be sized
                // exactly.
                int count = 0;
                foreach (KonnectorSettings connector in m_Settings.Connector)
                {
                    if (connector.Enabled)
                    {
                        ++count;
                    }
                }
                m_ExporterNumber = new int[count];
                m_Exporter = new KonnectorSettings[count];
                m_DocumentsList = null;
                count = 0;
                // number counts every connector and count only enabled ones. With entries 1 and 3
                // enabled, slots 0 and 1 get numbers 1 and 3.
                int number = 0;
                foreach (KonnectorSettings connector in m_Settings.Connector)
                {
                    ++number;
                    if (connector.Enabled)
                    {
                        m_ExporterNumber[count] = number;
                        m_Exporter[count] = connector;
                        ++count;
                    }
                }
                m_SubConnector = new IReleaseScript2[m_Exporter.Length];
                m_Exporters = new IList<IExporter>[m_Exporter.Length];
                for (int i = 0; i < m_Exporter.Length; i++)
                {
                    m_SubConnector[i] = null;
                }
                for (int idx = 0; idx < m_Exporter.Length; idx++)
                {
                    // Each sub connector is rebuilt from its stored GUID and settings. It receives
                    // its own deserialized exporter list, which is kept for StartRelease.
                    m_SubConnector[idx] = Utilities.DeserializeConnector(
                        m_Exporter[idx].Connector.Guid, m_Exporter[idx].Connector.ConnectorSettings);

                    m_Exporters[idx] = Utilities.DeserializeExporters(
                        m_Exporter[idx].Connector.ExporterSettings);

                    m_SubConnector[idx].CustomizeSettings(m_Exporters[idx], job, licenseData);
                }
            }
        }

        /// <summary>
        /// Called by Kofax Express to indicate the start of the 'release' process.
        /// </summary>
        /// <param name="indexFields">The index fields.</param>
        /// <param name="releaseData">A dictionary containing environment variables/parameters.</param>
        /// <returns>Return the value of this release process. This value will be passed to the subsequent calls  - StartBatch, Release and End methods.</returns>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            m_ReleaseData = releaseData;
            m_LicenseData = licenseData;

            // TOP MOST
            m_TopMostMulti = null == Utilities.GetKey(m_ReleaseData, ExportConnector.StringId + ".TopMost");
            // A missing "CB_Progress" key means no outer instance owns progress. This one closes
            // any open window, claims the key and publishes its progress settings. Otherwise it
            // adopts the settings already published.
            m_TopMostProgress = null == Utilities.GetKey(m_ReleaseData, "CB_Progress");
            if (m_TopMostProgress)
            {
                ExportProgress.Close();
                Utilities.SetKey(m_ReleaseData, "CB_Progress", "");
                Utilities.SetKey(m_ReleaseData, "CB_Progress.Settings", m_Settings.ProgressSettings.ToString());
            }
            else
            {
                m_Settings.ProgressSettings.Settings = Utilities.GetKey(m_ReleaseData, "CB_Progress.Settings");
            }

            int idx;
            if (m_Settings.Parallel)
            {
                // Per-release bookkeeping is reset before any sub connector is started, so
                // EndRelease only ends those marked below.
                m_StartReleaseDone = new bool[m_Exporter.Length];
                m_StartReleaseValue = new object[m_Exporter.Length];
                for (idx = 0; idx < m_Exporter.Length; idx++)
                {
                    m_StartReleaseDone[idx] = false;
                    m_StartReleaseValue[idx] = null;
                }
                m_AtLeastOneSinglePage = false;
                m_AtLeastOneMultiPage = false;
                // Each sub connector's mode decides which passes Release runs. With one
                // single-page and one multi-page connector, both flags are true.
                foreach (IReleaseScript2 sub in m_SubConnector)
                {
                    if (ReleaseMode.SinglePage == sub.WorkingMode)
                    {
                        m_AtLeastOneSinglePage = true;
                    }
                    if (sub.WorkingMode == ReleaseMode.MultiPage)
                    {
                        m_AtLeastOneMultiPage = true;
                    }
                }
                for (idx = 0; idx < m_Exporter.Length; idx++)
                {
                    if (m_Exporter[idx].ConvertToBw)
                    {
                        // Slot is FaintText modulo 3, e.g. a FaintText of 4 marks slot 1.
                        m_FaintText[m_Exporter[idx].FaintText % m_FaintText.Length] = true;
                    }
                }
            }
            else
            {
                // Index fields are kept because ExportBatch passes them to each sub connector's
                // StartRelease at the end.
                m_IndexFields = indexFields;
                m_SeqExporter = new Exporter[m_Settings.Connector.Length];
                // Recreated here, so flags from an earlier release do not carry over in sequential
                // mode.
                m_FaintText = new bool[3];

                for (idx = 0; idx < m_Settings.Connector.Length; idx++)
                {
                    KonnectorSettings exporter = m_Settings.Connector[idx];
                    if (exporter.Enabled)
                    {
                        // The Exporter gets its 1-based connector position, which the list-field
                        // test and the progress level use.
                        m_SeqExporter[idx] = new Exporter(idx + 1, exporter);
                        if (exporter.ConvertToBw)
                        {
                            m_FaintText[exporter.FaintText % m_FaintText.Length] = true;
                        }
                    }
                }
            }

            // Set license
            ExportConnectorSettings.CreateInstance(ExportConnector.StringId, licenseData.SerialNumber, licenseData.LicenseLevel);
            // Read after CreateInstance so it reflects the serial number and license level just
            // passed in.
            m_Activated = ExportConnectorSettings.Instance.CheckActivated();

            // Create temp directory
            TempDirectory.Open(ExportConnector.StringId, 769999999);

            // Throws after the license and temp directory are set up but before any parallel sub
            // connector is started.
            if (!Utilities.IsExpectedKofaxExpressVersion())
            {
                throw new Exception(string.Format("The version of Kofax Express is not the expected one ({0})", "3.1 or 3.2"));
            }

            if (m_Settings.Parallel)
            {
                for (int i = 0; i < m_Exporter.Length; i++)
                {
                    // As in StartBatch, the done flag follows a successful call, so a failure
                    // leaves earlier sub connectors marked for EndRelease.
                    m_StartReleaseValue[i] = m_SubConnector[i].StartRelease(m_Exporters[i], indexFields, releaseData, licenseData);
                    m_StartReleaseDone[i] = true;
                }
            }
            // The converter comes from the host's exporter list, not from a sub connector's list.
            m_PdfConverter = new GALRANIA.Common.PdfLib.PdfPageConverter(PageConverter(exporters, new Guid("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}") /* Image-to-PDF Converter */));

            return null;
        }

        /// <summary>
        /// Return the image converter.
        /// </summary>
        /// <param name="exporters">List of available exporters</param>
        /// <param name="converterId">Converter id.</param>
        /// <returns>The found converter</returns>
        private static IPageOutputConverter PageConverter(IEnumerable<IExporter> exporters, Guid converterId)
        {
            // Returns the first exporter with the given Id that also implements
            // IPageOutputConverter; with none, it throws.
            foreach (IExporter exporter in exporters)
            {
                if (exporter.Id.Equals(converterId) && exporter is IPageOutputConverter)
                {
                    return exporter as IPageOutputConverter;
                }
            }
            throw new Exception("Image converter not found.");
        }

        /// <summary>
        /// Called by Kofax Express to set up connector settings.
        /// </summary>
        /// <param name="exporters">A list of all exporters currently installed to Kofax Express.</param>
        /// <param name="indexFields">A wrapper around the enumeration of index fields.</param>
        /// <param name="releaseData">A key/value dictionary of global release data.</param>
        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            // Always throws; only the overloads that take an IApplication are supported.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Called by Kofax Express to indicate the start of the 'release' process.
        /// </summary>
        /// <param name="indexFields">The index fields.</param>
        /// <param name="releaseData">A dictionary containing environment variables/parameters.</param>
        /// <returns>Return the value of this release process. This value will be passed to the subsequent calls  - StartBatch, Release and End methods.</returns>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            // Always throws, like the Setup overload above.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Replays one exporter's collected documents through its sub connector. Each batch, or
        /// each split part, gets a freshly built sub connector and a full release cycle.
        /// </summary>
        private void ExportBatch(Exporter exporter)
        {
            List<Batch> batches = new List<Batch>();
            // With splitting on, documents are grouped by the value of SplitBatchField, in order
            // of first appearance. Values A, B, A give batch "A" with documents 1 and 3 and batch
            // "B" with document 2.
            if (!exporter.Connector.SplitBatch)
            {
                batches.Add(exporter.Batch);
            }
            else
            {
                string splitField = exporter.Connector.SplitBatchField;
                IBatch batch = exporter.Batch;
                for (int idxDocument = batch.FirstDocumentNumber; idxDocument <= batch.LastDocumentNumber; ++idxDocument)
                {
                    IDocument document = batch.GetDocument(idxDocument);
                    string value = document.GetIndexDataValue(splitField);
                    Batch batch2 = null;
                    foreach (Batch splitBatch in batches)
                    {
                        if (value == splitBatch.Name)
                        {
                            batch2 = splitBatch;
                            break;
                        }
                    }
                    if (batch2 == null)
                    {
                        batch2 = new Batch(batch, value);
                        batches.Add(batch2);
                    }
                    batch2.AppendDocument(document);
                }
            }
            Connector connector = exporter.Connector.Connector;
            IReleaseScript2 subConnector = null;
            object transaction = null;
            bool startReleaseDone = false;
            object startBatchTransaction = null;
            bool startBatchDone = false;
            IBatch currentBatch = null;
            try
            {
                // The exporter list is deserialized once and shared by the sub connectors of every
                // split batch.
                IList<IExporter> exporters = Utilities.DeserializeExporters(connector.ExporterSettings);
                foreach (IBatch batch in batches)
                {
                    currentBatch = batch;
                    // A new sub connector per batch means each split part gets its own
                    // StartRelease and EndRelease.
                    subConnector = Utilities.DeserializeConnector(connector.Guid, connector.ConnectorSettings);
                    subConnector.CustomizeSettings(exporters, m_Job, m_LicenseData);
                    transaction = subConnector.StartRelease(exporters, m_IndexFields, m_ReleaseData, m_LicenseData);
                    startReleaseDone = true;
                    startBatchTransaction = subConnector.StartBatch(batch);
                    startBatchDone = true;
                    for (int idxDocument = batch.FirstDocumentNumber; idxDocument <= batch.LastDocumentNumber; ++idxDocument)
                    {
                        IDocument document = batch.GetDocument(idxDocument);
                        // Multi-page sub connectors get the whole document. Others get
                        // StartDocument, each page from 1, and EndDocument with Failure unless
                        // every page was released.
                        if (subConnector.WorkingMode == ReleaseMode.MultiPage)
                        {
                            subConnector.Release(document);
                        }
                        else
                        {
                            ReleaseResult releaseResult = ReleaseResult.Failure;
                            object startDocumentTransaction = subConnector.StartDocument(document);
                            try
                            {
                                for (int idxImage = 1; idxImage <= document.PageCount; ++idxImage)
                                {
                                    subConnector.Release(document.GetPage(idxImage));
                                }
                                releaseResult = ReleaseResult.Success;
                            }
                            finally
                            {
                                subConnector.EndDocument(document, startDocumentTransaction, releaseResult);
                            }
                        }
                    }
                    // Flags are cleared before each End call, so if EndBatch throws, the finally
                    // block calls only EndRelease, and if EndRelease throws, it calls nothing.
                    startBatchDone = false;
                    subConnector.EndBatch(batch, startBatchTransaction, ReleaseResult.Success);
                    startReleaseDone = false;
                    subConnector.EndRelease(transaction, ReleaseResult.Success);
                }
            }
            finally
            {
                // After a failure, the open batch is ended with Failure, and the nested finally
                // still ends the release even if that EndBatch throws.
                if (startReleaseDone)
                {
                    try
                    {
                        if (startBatchDone)
                        {
                            subConnector.EndBatch(currentBatch, startBatchTransaction, ReleaseResult.Failure);
                        }
                    }
                    finally
                    {
                        subConnector.EndRelease(transaction, ReleaseResult.Failure);
                    }
                }
            }
        }

        #region ICbProductInfo Members

        /// <summary>
        /// Product Informations
        /// </summary>
        public IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters)
        {
            // Returns fixed product data built from this connector's Id, name and assembly
            // version, plus two lists of file names; the parameters argument is not read.
            IDictionary<string, string[]> info = new Dictionary<string, string[]>();
            info.Add("CB.Id", new string[] { "0", this.Id.ToString(), Name, ExportConnector.StringId
                , Assembly.GetAssembly(this.GetType()).GetName().Version.ToString()
                , "Kofax Express,Export Connectors"
                , "Kofax Express,3.2"
            });
            info.Add("CB.Exp.Bin", new string[] { "TaltaZa_Ex.exe"
                , "TaltaZa_Lib.dll"
            });
            info.Add("CB.Exp.Bin.DelIfLast", new string[] { "CB_ProductInfo.dll"
                , "CB_Progress.exe"
			});

            return info;
        }

        #endregion
    }
}
