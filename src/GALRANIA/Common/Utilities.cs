using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
    /// <summary>
    /// Helpers shared by the connector: release data, the host and its installed scripts, special
    /// file names, the licence identity, units and the clipboard.
    /// </summary>
    internal static class Utilities
    {
        internal enum SpecialName
        {
            /// <summary>The host's application profile file (the argument is not used).</summary>
            ExpressAppProfileName,
            /// <summary>The data file of the connector whose string id is the argument.</summary>
            ConnectorDataFileName,
            /// <summary>The temp folder of the connector whose string id is the argument, created.</summary>
            ExportTempDirectory,
            /// <summary>The short form of the path given as the argument.</summary>
            ShortPathName
        }

        #region Release data and reflection

        /// <summary>
        /// The value stored under key, or null where there is none.
        /// </summary>
        internal static string GetKey(IDictionary<string, string> dict, string key)
        {
            string value;
            if (null != dict && dict.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Stores value under key; a null value removes the key.
        /// </summary>
        internal static void SetKey(IDictionary<string, string> dict, string key, string value)
        {
            if (null == value)
            {
                dict.Remove(key);
            }
            else
            {
                dict[key] = value;
            }
        }

        /// <summary>
        /// The value of obj's public property name, or null where obj has no such property.
        /// </summary>
        internal static object GetProperty(object obj, string name)
        {
            if (null == obj)
            {
                return null;
            }
            PropertyInfo property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (null == property || !property.CanRead || 0 != property.GetIndexParameters().Length)
            {
                return null;
            }
            return property.GetValue(obj, null);
        }

        /// <summary>
        /// The number of pages in all documents of the batch.
        /// </summary>
        internal static int BatchPageCount(IBatch batch)
        {
            int count = 0;
            for (int i = batch.FirstDocumentNumber; i <= batch.LastDocumentNumber; i++)
            {
                count += batch.GetDocument(i).PageCount;
            }
            return count;
        }

        /// <summary>
        /// The item at i, or "" where i is out of range.
        /// </summary>
        internal static string GetValue(IList<string> list, int i)
        {
            if (null == list || 0 > i || list.Count <= i)
            {
                return string.Empty;
            }
            return list[i];
        }

        /// <summary>
        /// True where low &lt;= i &lt;= high.
        /// </summary>
        internal static bool In(int i, int low, int high)
        {
            return low <= i && i <= high;
        }

        #endregion

        #region The host

        /// <summary>
        /// The host's version as "major.minor", the version of its SDK assembly.
        /// </summary>
        internal static string ExpressVer()
        {
            Version version = typeof(IReleaseScript2).Assembly.GetName().Version;
            return string.Format("{0}.{1}", version.Major, version.Minor);
        }

        internal static bool IsExpectedKofaxExpressVersion()
        {
            string version = ExpressVer();
            return "3.1" == version || "3.2" == version;
        }

        /// <summary>
        /// The host's main window: the first open form that has a public ThemesManager property.
        /// </summary>
        /// <exception cref="System.Exception">No such window is open.</exception>
        internal static dynamic KofaxExpressMainWindow()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (null != form.GetType().GetProperty("ThemesManager", BindingFlags.Public | BindingFlags.Instance))
                {
                    return form;
                }
            }
            throw new Exception("The Kofax Express main window was not found.");
        }

        /// <summary>
        /// Applies the host's theme to the default look and feel.
        /// </summary>
        internal static void SetThemeName(string name)
        {
            UserLookAndFeel.Default.SetSkinStyle(name);
        }

        /// <summary>
        /// Pops the menu up just below the button of the form.
        /// </summary>
        internal static void ShowMenu(Form form, Control button, PopupMenu popupMenu)
        {
            // The button may sit inside a panel, so its own client origin is taken.
            popupMenu.ShowPopup(button.PointToScreen(new Point(0, button.Height)));
        }

        /// <summary>
        /// Keeps the window with this handle above the others (best effort: forms of this
        /// process only).
        /// </summary>
        internal static void SetWindowTopMost(IntPtr handle)
        {
            Form form = Control.FromHandle(handle) as Form;
            if (null != form)
            {
                form.TopMost = true;
            }
        }

        /// <summary>
        /// The version of the type's assembly, e.g. "1.0.0.0".
        /// </summary>
        internal static string GetAssemblyVersion(Type type)
        {
            return type.Assembly.GetName().Version.ToString();
        }

        #endregion

        #region Installed connectors and exporters

        /// <summary>
        /// The export connectors installed in the host's program folder. stringId is the calling
        /// connector's; it is listed too, since a connector may export through another instance of
        /// itself.
        /// </summary>
        internal static List<ConnectorInfo> LoadConnectorInfo(string stringId)
        {
            List<ConnectorInfo> infos = new List<ConnectorInfo>();
            foreach (IScript script in InstalledScripts(typeof(IReleaseScript2)))
            {
                infos.Add(new ConnectorInfo(script.Id, script.Name));
            }
            return infos;
        }

        /// <summary>
        /// A new instance of the installed connector whose Id is guid, its settings loaded from
        /// settings[guid] (from an empty stream where there are none, which gives its defaults).
        /// </summary>
        /// <exception cref="System.Exception">No installed connector has this Id.</exception>
        internal static IReleaseScript2 DeserializeConnector(Guid guid, IDictionary<Guid, byte[]> settings)
        {
            foreach (IScript script in InstalledScripts(typeof(IReleaseScript2)))
            {
                if (script.Id == guid)
                {
                    IReleaseScript2 connector = (IReleaseScript2)script;
                    byte[] data;
                    if (null == settings || !settings.TryGetValue(guid, out data) || null == data)
                    {
                        data = new byte[0];
                    }
                    using (MemoryStream input = new MemoryStream(data))
                    {
                        connector.DeserializeSettings(input);
                    }
                    return connector;
                }
            }
            throw new Exception(string.Format("The export connector {0} is not installed.", guid.ToString("B")));
        }

        /// <summary>
        /// Stores the connector's settings under its Id.
        /// </summary>
        internal static void SerializeConnector(IReleaseScript2 script, ref IDictionary<Guid, byte[]> settings)
        {
            if (null == settings)
            {
                settings = new Dictionary<Guid, byte[]>();
            }
            using (MemoryStream output = new MemoryStream())
            {
                script.SerializeSettings(output);
                settings[script.Id] = output.ToArray();
            }
        }

        /// <summary>
        /// New instances of all installed exporters, each with its settings from settings[Id]
        /// where there are any.
        /// </summary>
        internal static IList<IExporter> DeserializeExporters(IDictionary<Guid, byte[]> settings)
        {
            IList<IExporter> exporters = new List<IExporter>();
            foreach (IScript script in InstalledScripts(typeof(IExporter)))
            {
                IExporter exporter = (IExporter)script;
                byte[] data;
                if (null != settings && settings.TryGetValue(exporter.Id, out data) && null != data)
                {
                    using (MemoryStream input = new MemoryStream(data))
                    {
                        exporter.DeserializeSettings(input);
                    }
                }
                exporters.Add(exporter);
            }
            return exporters;
        }

        /// <summary>
        /// Stores each exporter's settings under its Id.
        /// </summary>
        internal static void SerializeExporters(IList<IExporter> exporters, IDictionary<Guid, byte[]> settings)
        {
            foreach (IExporter exporter in exporters)
            {
                using (MemoryStream output = new MemoryStream())
                {
                    exporter.SerializeSettings(output);
                    settings[exporter.Id] = output.ToArray();
                }
            }
        }

        /// <summary>
        /// A new instance of every installed script of the given kind: the public, non-abstract
        /// classes with a public parameterless constructor in the *.dll and *.exe files of the
        /// host's program folder. Files and types that fail to load are skipped; an Id seen before
        /// is skipped.
        /// </summary>
        private static List<IScript> InstalledScripts(Type kind)
        {
            List<IScript> scripts = new List<IScript>();
            List<Guid> ids = new List<Guid>();
            string folder = Application.StartupPath;
            List<string> files = new List<string>(Directory.GetFiles(folder, "*.dll"));
            files.AddRange(Directory.GetFiles(folder, "*.exe"));
            files.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types;
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    if (null == type || !type.IsClass || type.IsAbstract || !type.IsVisible || type.ContainsGenericParameters
                        || !kind.IsAssignableFrom(type) || null == type.GetConstructor(Type.EmptyTypes))
                    {
                        continue;
                    }
                    IScript script;
                    try
                    {
                        script = (IScript)Activator.CreateInstance(type);
                        if (ids.Contains(script.Id))
                        {
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    ids.Add(script.Id);
                    scripts.Add(script);
                }
            }
            return scripts;
        }

        #endregion

        #region Files

        /// <summary>
        /// The file or folder name of the given kind; s is its argument.
        /// </summary>
        internal static string GetSpecialName(SpecialName name, string s)
        {
            string expressFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Kofax", "Express");
            switch (name)
            {
                case SpecialName.ExpressAppProfileName:
                    return Path.Combine(expressFolder, "AppProfile.xml");
                case SpecialName.ConnectorDataFileName:
                    Directory.CreateDirectory(expressFolder);
                    return Path.Combine(expressFolder, s + ".xml");
                case SpecialName.ExportTempDirectory:
                    string folder = Path.Combine(Path.GetTempPath(), s);
                    Directory.CreateDirectory(folder);
                    return folder;
                case SpecialName.ShortPathName:
                    // There are no short names here: the path is its own short form.
                    return s;
            }
            throw new ArgumentOutOfRangeException("name");
        }

        /// <summary>
        /// A name for a new file in path: the next running number followed by ext (".tif"),
        /// skipping names already taken.
        /// </summary>
        internal static string GetTempFileName(string path, ref int number, string ext)
        {
            string fileName;
            do
            {
                number++;
                fileName = Path.Combine(path, number.ToString(CultureInfo.InvariantCulture) + ext);
            }
            while (File.Exists(fileName) || Directory.Exists(fileName));
            return fileName;
        }

        /// <summary>
        /// Deletes the file where there is one.
        /// </summary>
        internal static void DeleteFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Deletes the folder and all it holds where there is one.
        /// </summary>
        internal static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        #endregion

        #region Licence identity

        /// <summary>
        /// The Express ID: a digest of the host's serial number and licence level, shown in
        /// groups of five hex digits.
        /// </summary>
        /// <exception cref="System.Exception">The host has no serial number.</exception>
        internal static string ExpressId(string serial, string level)
        {
            if (string.IsNullOrEmpty(serial))
            {
                throw new Exception("Kofax Express is not activated.");
            }
            byte[] digest;
            using (SHA1 sha1 = SHA1.Create())
            {
                digest = sha1.ComputeHash(Encoding.Unicode.GetBytes(serial.Trim() + "/" + (level ?? string.Empty).Trim()));
            }
            return Format(BitConverter.ToString(digest, 0, 10));
        }

        /// <summary>
        /// The canonical form of a code: its hex digits only, upper case, in groups of five joined
        /// by '-'. A typed code (spaces, lower case, missing dashes) is normalized the same way;
        /// null gives "".
        /// </summary>
        internal static string Format(string code)
        {
            if (null == code)
            {
                return string.Empty;
            }
            StringBuilder result = new StringBuilder();
            int digits = 0;
            foreach (char ch in code)
            {
                if (!Uri.IsHexDigit(ch))
                {
                    continue;
                }
                if (0 < digits && 0 == digits % 5)
                {
                    result.Append('-');
                }
                result.Append(char.ToUpperInvariant(ch));
                digits++;
            }
            return result.ToString();
        }

        #endregion

        #region Units

        /// <summary>
        /// Centimetres in the local unit: centimetres in metric regions, inches elsewhere.
        /// </summary>
        internal static decimal CmToLocal(float cm)
        {
            return RegionInfo.CurrentRegion.IsMetric ? (decimal)cm : (decimal)cm / 2.54m;
        }

        /// <summary>
        /// A length in the local unit in centimetres.
        /// </summary>
        internal static float LocalToCm(decimal value)
        {
            return (float)(RegionInfo.CurrentRegion.IsMetric ? value : value * 2.54m);
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// Puts the object's serialized data on the clipboard under a format named by its TypeId.
        /// </summary>
        internal static void ToClipboard(ISerializable obj)
        {
            using (MemoryStream output = new MemoryStream())
            {
                obj.Serialize(new Serializer(output));
                DataObject data = new DataObject();
                data.SetData(ClipboardFormat(obj.TypeId), Convert.ToBase64String(output.ToArray()));
                Clipboard.SetDataObject(data, true);
            }
        }

        /// <summary>
        /// A new object read by template from the clipboard, or null where the clipboard holds
        /// nothing of the template's TypeId.
        /// </summary>
        internal static ISerializable FromClipboard(ISerializable template)
        {
            try
            {
                IDataObject data = Clipboard.GetDataObject();
                string format = ClipboardFormat(template.TypeId);
                if (null == data || !data.GetDataPresent(format))
                {
                    return null;
                }
                string text = data.GetData(format) as string;
                if (null == text)
                {
                    return null;
                }
                using (MemoryStream input = new MemoryStream(Convert.FromBase64String(text)))
                {
                    return template.Deserialize(new Deserializer(input));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string ClipboardFormat(Guid typeId)
        {
            return "GALRANIA.Common." + typeId.ToString("N");
        }

        #endregion
    }
}
