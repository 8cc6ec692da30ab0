namespace TaltaZa.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the library's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager m_ResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (m_ResourceManager == null)
                {
                    m_ResourceManager = new ResourceManager("TaltaZa.Properties.Resources", typeof(Resources).Assembly);
                }
                return m_ResourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The information icon shown beside the setup dialog's options.
        /// </summary>
        internal static Bitmap Info
        {
            get { return (Bitmap)ResourceManager.GetObject("Info", Culture); }
        }
    }
}
