// Stand-in for the host program, Kofax Express: opens the Multi Export connector's setup and exports a batch
// through it, with the host's job, batch, licence data, release data, application profile and installed exporters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Kofax.Eclipse.Base;
using TaltaZa;

namespace KofaxExpress
{
    /// <summary>
    /// KofaxExpress setup SETTINGS [BATCHFOLDER] [--serial S] [--level L]
    /// KofaxExpress export SETTINGS BATCHFOLDER [--serial S] [--level L]
    /// The licence data (serial number and licence level) come from the options or from the
    /// environment (KOFAX_EXPRESS_SERIAL, KOFAX_EXPRESS_LICENSE_LEVEL); both may be empty.
    /// </summary>
    public static class Program
    {
        private const string JobName = "Default Job";
        private const string ThemeName = "Office 2013";

        [STAThread]
        public static int Main(string[] args)
        {
            string serialNumber = Environment.GetEnvironmentVariable("KOFAX_EXPRESS_SERIAL");
            string licenseLevel = Environment.GetEnvironmentVariable("KOFAX_EXPRESS_LICENSE_LEVEL");
            List<string> words = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--serial" && i + 1 < args.Length)
                {
                    serialNumber = args[++i];
                }
                else if (args[i] == "--level" && i + 1 < args.Length)
                {
                    licenseLevel = args[++i];
                }
                else
                {
                    words.Add(args[i]);
                }
            }
            IApplication licenseData = new LicenseData(serialNumber, licenseLevel);

            if (words.Count >= 2 && words.Count <= 3 && words[0] == "setup")
            {
                return Setup(words[1], words.Count == 3 ? words[2] : null, licenseData);
            }
            if (words.Count == 3 && words[0] == "export")
            {
                return Export(words[1], words[2], licenseData);
            }
            Console.Error.WriteLine("Usage: KofaxExpress setup SETTINGS [BATCHFOLDER] [--serial S] [--level L]");
            Console.Error.WriteLine("       KofaxExpress export SETTINGS BATCHFOLDER [--serial S] [--level L]");
            return 2;
        }

        /// <summary>
        /// Opens the connector's setup dialog and writes its settings back to the file. The job's
        /// index fields come from the batch folder, where one is given.
        /// </summary>
        private static int Setup(string settingsFile, string batchFolder, IApplication licenseData)
        {
            try
            {
                WriteAppProfile();
                Job job = new Job(JobName, batchFolder == null ? new IIndexField[0] : new Batch(batchFolder).IndexFields);
                ExportConnector connector = new ExportConnector();
                LoadSettings(connector, settingsFile);
                Application.EnableVisualStyles();
                connector.Setup(InstalledExporters(), job, new Dictionary<string, string>(), licenseData);
                SaveSettings(connector, settingsFile);
                Console.WriteLine("Settings saved to {0}", settingsFile);
                return 0;
            }
            catch (Exception exception)
            {
                PrintError(exception);
                return 1;
            }
        }

        /// <summary>
        /// Releases the batch folder through the connector as the host does; after an exception the
        /// batch and the release that were started are ended with Failure.
        /// </summary>
        private static int Export(string settingsFile, string batchFolder, IApplication licenseData)
        {
            ExportConnector connector = null;
            Batch batch = null;
            object releaseHandle = null;
            object batchHandle = null;
            bool releaseStarted = false;
            bool batchStarted = false;
            try
            {
                WriteAppProfile();
                batch = new Batch(batchFolder);
                Job job = new Job(JobName, batch.IndexFields);
                List<string> labels = new List<string>();
                foreach (IIndexField field in job.IndexFields)
                {
                    labels.Add(field.Label);
                }
                Console.WriteLine("Job \"{0}\", batch \"{1}\": {2} document(s), index fields: {3}",
                    job.Name, batch.Name, batch.DocumentCount, string.Join(", ", labels.ToArray()));

                IList<IExporter> exporters = InstalledExporters();
                IDictionary<string, string> releaseData = new Dictionary<string, string>();
                connector = new ExportConnector();
                LoadSettings(connector, settingsFile);
                connector.CustomizeSettings(exporters, job, licenseData);
                releaseHandle = connector.StartRelease(exporters, job.IndexFields, releaseData, licenseData);
                releaseStarted = true;
                batchHandle = connector.StartBatch(batch);
                batchStarted = true;
                for (int number = batch.FirstDocumentNumber; number <= batch.LastDocumentNumber; number++)
                {
                    IDocument document = batch.GetDocument(number);
                    Console.WriteLine("Release document {0} ({1} page(s))", number, document.PageCount);
                    connector.Release(document);
                }
                batchStarted = false;
                connector.EndBatch(batch, batchHandle, ReleaseResult.Success);
                releaseStarted = false;
                connector.EndRelease(releaseHandle, ReleaseResult.Success);
                Console.WriteLine("Batch \"{0}\" exported.", batch.Name);
                return 0;
            }
            catch (Exception exception)
            {
                PrintError(exception);
                if (batchStarted)
                {
                    try
                    {
                        connector.EndBatch(batch, batchHandle, ReleaseResult.Failure);
                    }
                    catch (Exception endBatchException)
                    {
                        PrintError(endBatchException);
                    }
                }
                if (releaseStarted)
                {
                    try
                    {
                        connector.EndRelease(releaseHandle, ReleaseResult.Failure);
                    }
                    catch (Exception endReleaseException)
                    {
                        PrintError(endReleaseException);
                    }
                }
                Console.WriteLine("Export failed.");
                return 1;
            }
        }

        /// <summary>
        /// The host's installed exporters.
        /// </summary>
        private static IList<IExporter> InstalledExporters()
        {
            return new List<IExporter> { new ImageToPdfConverter() };
        }

        /// <summary>
        /// Loads the connector's settings; a missing file gives an empty stream (the defaults).
        /// </summary>
        private static void LoadSettings(ExportConnector connector, string settingsFile)
        {
            using (Stream input = File.Exists(settingsFile) ? (Stream)File.OpenRead(settingsFile) : new MemoryStream())
            {
                connector.DeserializeSettings(input);
            }
        }

        private static void SaveSettings(ExportConnector connector, string settingsFile)
        {
            using (MemoryStream output = new MemoryStream())
            {
                connector.SerializeSettings(output);
                File.WriteAllBytes(settingsFile, output.ToArray());
            }
        }

        /// <summary>
        /// Writes the host's application profile file with its theme name, where there is none.
        /// </summary>
        private static void WriteAppProfile()
        {
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Kofax", "Express", "AppProfile.xml");
            if (!File.Exists(fileName))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.WriteAllText(fileName,
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine +
                    "<SerializedRoot><AppSettings><Members><ThemeName>" + ThemeName + "</ThemeName></Members></AppSettings></SerializedRoot>" + Environment.NewLine);
            }
        }

        private static void PrintError(Exception exception)
        {
            if (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            Console.Error.WriteLine("Error: {0}", exception.Message);
        }
    }
}
