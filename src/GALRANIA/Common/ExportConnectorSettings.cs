/*
 * Holds the process-wide activation state and options for one connector, persisted in a versioned
 * XML file whose path Utilities derives from the connector's string ID. CreateInstance builds the
 * single instance once under a double-checked lock, and on every call Refresh rereads the file and
 * revalidates the stored code against the given serial number and license level. Load with a code
 * checks its length and compares it with an MD5-based expected value, decides between a permanent
 * and a trial license, and raises the static Activated or Expired events. Save writes the current
 * values back, and CheckActivated adds a file timestamp check for trial licenses.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

namespace GALRANIA.Common
{
    internal class ExportConnectorSettings
    {
        /// <summary>
        /// Declared volatile so the unlocked null check in CreateInstance only sees a fully
        /// constructed instance.
        /// </summary>
        private static volatile ExportConnectorSettings m_ExportSettings;
        private static readonly object NewInstanceLock = new object();

        /// <summary>
        /// アクティベーションが成功したイベント
        /// </summary>
        internal static event System.EventHandler Activated;
        /// <summary>
        /// 試用期間が過ぎたイベント
        /// </summary>
        internal static event System.EventHandler Expired;

        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="stringId">ストリングID</param>
        /// <param name="expressSerialNumber">登録済みシリアル番号（単独）</param>
        internal static void CreateInstance(string stringId, string expressSerialNumber, string expressLicenseLevel)
        {
            // 排他制御
            if (m_ExportSettings == null)
            {
                lock (NewInstanceLock)
                {
                    if (m_ExportSettings == null)
                    {
                        m_ExportSettings = new ExportConnectorSettings(stringId);
                    }
                }
            }
            // Runs on every call, not only the first, so each call resets and revalidates the
            // state; a string ID passed after the first call is ignored.
            m_ExportSettings.Refresh(expressSerialNumber, expressLicenseLevel);
        }

        internal static ExportConnectorSettings Instance
        {
            get
            {
                if (m_ExportSettings == null)
                {
                    // Reading Instance before CreateInstance throws a plain Exception with no
                    // message.
                    throw new Exception();
                }
                return m_ExportSettings;
            }
        }

        #region インスタンス
        /// <summary>
        /// Used both to locate the data file and as part of the hashed input when checking codes.
        /// </summary>
        private readonly string m_ConnectorStringId;

        private string m_ActivationCode;
        /// <summary>
        /// Only read from the file and written back unchanged; nothing else sets it.
        /// </summary>
        private string m_StartTime;
        private bool m_GenerateLog;
        private bool m_DeleteBySize;

        private string m_ExpressId;
        private bool m_Activated;
        private bool m_Expiring;
        private bool m_Expired;

        /// <summary>
        /// アクティベート完了
        /// </summary>
        internal bool IsActivated
        {
            get { return m_Activated; }
        }

        /// <summary>
        /// 試用中
        /// </summary>
        internal bool IsExpiring
        {
            get { return m_Expiring; }
        }

        /// <summary>
        /// 試用期間が過ぎた
        /// </summary>
        internal bool IsExpired
        {
            get { return m_Expired; }
        }

        /// <summary>
        /// Express IDが設定済み
        /// </summary>
        internal bool ExpressActivated
        {
            // True whenever the last Load computed a non-empty ID, even if the code itself was
            // then rejected.
            get { return !string.IsNullOrEmpty(m_ExpressId); }
        }

        /// <summary>
        /// Expressアクティベートの際のExpress ID
        /// </summary>
        internal string ExpressId
        {
            get { return m_ExpressId; }
        }

        /// <summary>
        /// アクティベーションコード
        /// </summary>
        internal string ActivationCode
        {
            get { return m_ActivationCode; }
        }

        /// <summary>
        /// ログ作成
        /// </summary>
        internal bool GenerateLog
        {
            get { return m_GenerateLog; }
        }

        /// <summary>
        /// ファイルサイズで所有期間判定
        /// </summary>
        internal bool DeleteBySize
        {
            get { return m_DeleteBySize; }
        }

        /// <summary>
        /// コンストラクタ: インスタンスをストリングIDから取得
        /// </summary>
        /// <param name="stringId">ストリングID</param>
        private ExportConnectorSettings(string stringId)
        {
            m_ConnectorStringId = stringId;
        }

        /// <summary>
        /// Clears every flag first so a failed load leaves the instance reporting not activated;
        /// any exception, including an invalid or expired stored code, is swallowed here.
        /// </summary>
        private void Refresh(string expressSerialNumber, string expressLicenseLevel)
        {
            m_ActivationCode = string.Empty;
            m_ExpressId = string.Empty;
            m_Activated = false;
            m_Expiring = false;
            m_Expired = false;
            try
            {
                // 初期化
                Load();

                // ロード
                Load(m_ActivationCode, expressSerialNumber, expressLicenseLevel);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// コネクタの構成データをロード
        /// </summary>
        private void Load()
        {
            // Defaults are set before parsing, so a missing or unreadable file leaves an empty
            // code and both options false, because errors are swallowed below.
            m_ActivationCode = string.Empty;
            m_StartTime = string.Empty;
            m_GenerateLog = false;
            m_DeleteBySize = false;

            try
            {
                // ロード
                XmlDocument doc = new XmlDocument();
                // Stops the loader from resolving external resources referenced by the file.
                doc.XmlResolver = null;
                doc.Load(Utilities.GetSpecialName(Utilities.SpecialName.ConnectorDataFileName, m_ConnectorStringId));

                // ルートノード
                XmlNode root = doc.DocumentElement;

                // 個別ノード
                XmlNode exportConnector = root.SelectSingleNode("ExportConnector");

                // データバージョン
                int version = Convert.ToInt32(exportConnector.SelectSingleNode("Version").InnerText);

                XmlNode members = exportConnector.SelectSingleNode("Members");
                // Only version 1 is understood; any other version throws, is caught, and leaves
                // the defaults.
                switch (version)
                {
                    case 1:
                        m_ActivationCode = members.SelectSingleNode("ActivationCode").InnerText;
                        m_StartTime = members.SelectSingleNode("StartTime").InnerText;
                        m_GenerateLog = Convert.ToBoolean(members.SelectSingleNode("GenerateLog").InnerText);
                        m_DeleteBySize = Convert.ToBoolean(members.SelectSingleNode("DeleteBySize").InnerText);
                        break;
                    default:
                        throw new Exception();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// アクティベーションデータを読込
        /// </summary>
        /// <param name="dataId"></param>
        internal void Load(string dataId, string expressSerialNumber, string expressLicenseLevel)
        {
            // Flags are reset before any check so a thrown exception leaves the instance not
            // activated; m_ActivationCode keeps its old value until validation passes.
            m_Activated = false;
            m_Expiring = false;
            m_Expired = false;
            m_ExpressId = Utilities.ExpressId(expressSerialNumber, expressLicenseLevel);

            string activationCode = Utilities.Format(dataId);
            // After Utilities.Format the code must be exactly 41 characters, the last four being
            // hex digits that carry the license number.
            if (41 != activationCode.Length)
            {
                throw new Exception("Invalid activation code.");
            }

            // Characters 37 to 40 are parsed as two hex bytes and combined in machine byte order
            // into the 16-bit license number.
            ushort licenseData = BitConverter.ToUInt16(new byte[2]{
                byte.Parse(activationCode.Substring(37, 2), NumberStyles.HexNumber),
                byte.Parse(activationCode.Substring(39, 2), NumberStyles.HexNumber) }, 0);

            // The first accepted form hashes the five-digit license number, the Express ID and the
            // connector ID with " New" appended; the expected string is built from that digest and
            // the license bytes through Utilities.Format.
            string firstActivationKey1 = string.Format("{0:D5}{1}{2}2", licenseData, m_ExpressId, m_ConnectorStringId + " New");
            byte[] effectiveKey1 = new MD5CryptoServiceProvider().ComputeHash(Encoding.Unicode.GetBytes(firstActivationKey1));
            if (0 != string.Compare(activationCode,
                Utilities.Format((BitConverter.ToString(effectiveKey1) + BitConverter.ToString(BitConverter.GetBytes(licenseData))).Substring(1))))
            {
                // Fallback form without the suffix; the code is rejected only when neither form
                // matches.
                string firstActivationKey = string.Format("{0:D5}{1}{2}2", licenseData, m_ExpressId, m_ConnectorStringId);
                byte[] effectiveKey = new MD5CryptoServiceProvider().ComputeHash(Encoding.Unicode.GetBytes(firstActivationKey));
                if (0 != string.Compare(activationCode,
                    Utilities.Format((BitConverter.ToString(effectiveKey) + BitConverter.ToString(BitConverter.GetBytes(licenseData))).Substring(1))))
                {
                    throw new Exception("Invalid activation code.");
                }
            }

            // 試用年月
            m_Expiring = (45678 != licenseData);
            // Any license number other than 45678 is a trial whose end is encoded in it: the last
            // two decimal digits are the year after 2000 and the rest the day of that year, so
            // 36524 gives year offset 24 and day 365.
            if (m_Expiring)
            {
                DateTime trialDate = new DateTime(2000 + (licenseData % 100), 1, 1).AddDays(licenseData / 100 - 1);
                // Expiry starts on the encoded day itself, compared against local time.
                if (DateTime.Now >= trialDate)
                {
                    m_Expired = true;
                    // 有効期限が過ぎたイベント
                    if (Expired != null)
                    {
                        Expired(this, new EventArgs());
                    }
                    // Expired handlers run before the throw, and the stored activation code is not
                    // replaced.
                    throw new Exception("This Activation Code has expired.");
                }
            }

            // アクティベーションコードのセット（上記Expired確認後）
            m_ActivationCode = activationCode;

            // The flag is set and the event raised only after every check has passed.
            m_Activated = true;

            // アクティベーション完了イベント
            if (Activated != null)
            {
                Activated(this, new EventArgs());
            }
        }

        /// <summary>
        /// コネクタの構成データを保存
        /// </summary>
        internal void Save()
        {
            // Builds a fresh document each time, always as version 1, including a Connector
            // element that Load does not read back.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));

            // ルートの下に構成ノードを作る
            XmlNode root = doc.AppendChild(doc.CreateElement("SerializedRoot"));

            // データバージョン
            XmlNode version = root.AppendChild(doc.CreateElement("ExportConnector"));
            version.AppendChild(doc.CreateElement("Version")).InnerText = "1";
            XmlNode members = version.AppendChild(doc.CreateElement("Members"));
            members.AppendChild(doc.CreateElement("Connector")).InnerText = m_ConnectorStringId;
            members.AppendChild(doc.CreateElement("ActivationCode")).InnerText = m_ActivationCode;
            members.AppendChild(doc.CreateElement("StartTime")).InnerText = m_StartTime;
            members.AppendChild(doc.CreateElement("GenerateLog")).InnerText = m_GenerateLog.ToString();
            members.AppendChild(doc.CreateElement("DeleteBySize")).InnerText = m_DeleteBySize.ToString();

            // 保存
            doc.Save(Utilities.GetSpecialName(Utilities.SpecialName.ConnectorDataFileName, m_ConnectorStringId));
        }

        /// <summary>
        /// アクティベーション確認
        /// </summary>
        /// <returns></returns>
        internal bool CheckActivated()
        {
            // For trial licenses, a data file last written more than one minute ahead of the local
            // clock throws; otherwise the file is loaded and saved again, moving its last-write
            // time to now for the next check.
            if (IsExpiring)
            {
                string dataFileName = Utilities.GetSpecialName(Utilities.SpecialName.ConnectorDataFileName, m_ConnectorStringId);
                FileInfo fileInfo = new FileInfo(dataFileName);
                // 最終更新日時が現在より1分を超えて未来
                if (DateTime.Now + new TimeSpan(0, 1, 0) < fileInfo.LastWriteTime)
                {
                    throw new Exception("Time trial license error. Please contact support@vendor.example.");
                }

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(dataFileName);
                doc.Save(dataFileName);
            }
            // Non-trial licenses skip the file checks and only report the activation flag.
            return IsActivated;
        }
        #endregion
    }
}
