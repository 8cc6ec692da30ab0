using System.Xml;

namespace GALRANIA.Common
{
    /// <summary>
    /// Provides access to the Kofax Express application profile.
    /// </summary>
    internal class AppProfileSettings
    {
        private readonly string m_ThemeName;

        /// <summary>
        /// Name of the visual theme selected in the UI.
        /// </summary>
        /// <exception cref="System.Exception"/>
        internal string ThemeName
        {
            get
            {
                try
                {
                    // The live theme from the main window is preferred; any failure reaching it
                    // falls back to the name read from the profile file when this object was
                    // built.
                    return Utilities.KofaxExpressMainWindow().ThemesManager.CurrentTheme.Name;
                }
                catch (System.Exception)
                {
                    return m_ThemeName; // Value from the application profile.
                }
            }
        }

        /// <summary>
        /// Gets the current Kofax Express application profile. Throws on error.
        /// </summary>
        /// <exception cref="System.Exception"/>
        internal static AppProfileSettings Instance
        {
            get
            {
                XmlDocument xdoc = new XmlDocument();
                // The profile file is loaded afresh on every access, so each call reflects the
                // current file and can throw on a missing or malformed file.
                xdoc.Load(Utilities.GetSpecialName(Utilities.SpecialName.ExpressAppProfileName, "")); // Without the actual application profile name.

                XmlNode root = xdoc.DocumentElement;
                // Only a document whose root element is SerializedRoot is accepted; anything else
                // is rejected before any member lookup.
                if (root == null || @"SerializedRoot" != root.Name)
                {
                    throw new System.Exception(@"Application profile: Unexpected format.");
                }

                return new AppProfileSettings(root.SelectSingleNode(@"AppSettings/Members"));
            }
        }

        /// <summary>
        /// Parses the given XML element.
        /// </summary>
        private AppProfileSettings(XmlNode members)
        {
            // Throws if the ThemeName element is absent, because SelectSingleNode then yields
            // null.
            m_ThemeName = members.SelectSingleNode(@"ThemeName").InnerText;
        }
    }
}
