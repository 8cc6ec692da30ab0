/*
 * Shares one temporary export directory among several users by reference counting. Open sets the
 * path names and file counter on first use and counts each caller; Close decrements, and the last
 * Close deletes the directory and resets the state. Both file-name methods draw from the same
 * counter, so each Open needs a matching Close and names are only meaningful in between.
 */
namespace GALRANIA.Common
{
    /// <summary>
    /// システム固有の処理対象フォルダを操作
    /// </summary>
    internal class TempDirectory
    {
        private static readonly object NewInstanceLock = new object();
        /// <summary>
        /// Counter passed by ref to Utilities.GetTempFileName; its starting value comes from the
        /// first Open only.
        /// </summary>
        private static int m_FileNumber;
        private static int m_Clients = 0;
        private static string m_Path = string.Empty;
        private static string m_ShortPath = string.Empty;

        internal static string Path
        {
            get { return m_Path; }
        }
        internal static string ShortPath
        {
            get { return m_ShortPath; }
        }

        internal static void Open(string connectorStringId, int fileNumber)
        {
            // 排他制御
            lock (NewInstanceLock)
            {
                if (string.IsNullOrEmpty(m_Path))
                {
                    m_Clients = 0;
                    m_Path = Utilities.GetSpecialName(Utilities.SpecialName.ExportTempDirectory, connectorStringId);
                    m_ShortPath = Utilities.GetSpecialName(Utilities.SpecialName.ShortPathName, m_Path);
                    m_FileNumber = fileNumber;
                }
                m_Clients++;
            }
        }

        internal static void Close()
        {
            // 排他制御
            lock (NewInstanceLock)
            {
                // A Close after the state was already cleared does nothing, so the count cannot go
                // below zero.
                if (!string.IsNullOrEmpty(m_Path))
                {
                    if (0 == --m_Clients)
                    {
                        Utilities.DeleteDirectory(m_Path);
                        m_Path = string.Empty;
                        m_ShortPath = string.Empty;
                        m_FileNumber = 0;
                    }
                }
            }
        }
        internal static string NewFileName(string fileExtension)
        {
            // Uses the long path; between the last Close and the next Open the path is empty.
            return Utilities.GetTempFileName(m_Path, ref m_FileNumber, fileExtension);
        }
        internal static string NewShortFileName(string fileExtension)
        {
            return Utilities.GetTempFileName(m_ShortPath, ref m_FileNumber, fileExtension);
        }
    }
}
