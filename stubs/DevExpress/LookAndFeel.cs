// Stand-in for DevExpress.LookAndFeel (DevExpress WinForms suite): the application-wide look
// and feel, which only keeps the skin name.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel m_Default = new UserLookAndFeel();
        private string m_SkinName = "DevExpress Style";

        /// <summary>The look and feel that every form uses.</summary>
        public static UserLookAndFeel Default
        {
            get { return m_Default; }
        }

        public string SkinName
        {
            get { return m_SkinName; }
        }

        public void SetSkinStyle(string skinName)
        {
            m_SkinName = skinName;
        }
    }
}
