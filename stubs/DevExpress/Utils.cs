// Stand-in for DevExpress.Utils (DevExpress WinForms suite): appearance, format and tool-tip
// helpers that the stand-in editors apply to plain System.Windows.Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>Which appearance settings are in use; kept only.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject m_Owner;
        private HorzAlignment m_HAlignment;
        private VertAlignment m_VAlignment;

        internal TextOptions(AppearanceObject owner)
        {
            m_Owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return m_HAlignment; }
            set { m_HAlignment = value; m_Owner.OnChanged(); }
        }

        public VertAlignment VAlignment
        {
            get { return m_VAlignment; }
            set { m_VAlignment = value; m_Owner.OnChanged(); }
        }

        /// <summary>The alignment as a label's ContentAlignment.</summary>
        internal ContentAlignment ContentAlignment
        {
            get
            {
                int column = m_HAlignment == HorzAlignment.Center ? 1 : m_HAlignment == HorzAlignment.Far ? 2 : 0;
                int row = m_VAlignment == VertAlignment.Center ? 1 : m_VAlignment == VertAlignment.Bottom ? 2 : 0;
                return (ContentAlignment)(1 << (row * 4 + column));
            }
        }

        /// <summary>The horizontal alignment as a text box's HorizontalAlignment.</summary>
        internal HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return m_HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center :
                    m_HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }
    }

    /// <summary>
    /// Colours and text alignment of a control; every change raises Changed, which the owning
    /// control applies. Color.Empty stands for the control's default colour.
    /// </summary>
    public class AppearanceObject
    {
        private Color m_ForeColor = Color.Empty;
        private Color m_BackColor = Color.Empty;
        private readonly AppearanceOptions m_Options = new AppearanceOptions();
        private readonly TextOptions m_TextOptions;

        public AppearanceObject()
        {
            m_TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; OnChanged(); }
        }

        public AppearanceOptions Options
        {
            get { return m_Options; }
        }

        public TextOptions TextOptions
        {
            get { return m_TextOptions; }
        }

        internal void OnChanged()
        {
            if (null != Changed)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>Sets the colours on a control; Color.Empty restores its default.</summary>
        internal void ApplyColors(Control control)
        {
            control.ForeColor = m_ForeColor;
            control.BackColor = m_BackColor;
        }
    }

    /// <summary>Edit format of an editor; kept only.</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    /// <summary>A tool tip made of items; shown as their texts one below the other.</summary>
    public class SuperToolTip
    {
        private readonly List<ToolTipItem> m_Items = new List<ToolTipItem>();

        public List<ToolTipItem> Items
        {
            get { return m_Items; }
        }

        internal string Text
        {
            get
            {
                List<string> lines = new List<string>();
                foreach (ToolTipItem item in m_Items)
                {
                    lines.Add(item.Text);
                }
                return string.Join(Environment.NewLine, lines.ToArray());
            }
        }
    }

    /// <summary>Shows the super tips of the controls that use it, through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip m_ToolTip = new ToolTip();

        public ToolTipController()
        {
            m_ToolTip.ShowAlways = true;
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        public int AutoPopDelay
        {
            get { return m_ToolTip.AutoPopDelay; }
            set { m_ToolTip.AutoPopDelay = value; }
        }

        internal void SetSuperTip(Control control, SuperToolTip superTip)
        {
            m_ToolTip.SetToolTip(control, null == superTip ? null : superTip.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
