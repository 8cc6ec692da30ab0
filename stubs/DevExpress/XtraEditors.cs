// Stand-in for DevExpress.XtraEditors (DevExpress WinForms suite): the forms, editors and
// message boxes, each built on the System.Windows.Forms control that does the same job.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates DevExpress editors, forms and message boxes, each built on the WinForms control
    /// that does the same job. Each editor subscribes to its Properties object's Changed event and
    /// copies the colours, alignment, border and other settings onto the underlying control at that
    /// moment. XtraMessageBox.Show builds a box over the active form, and XtraMessageBoxForm lays
    /// out the icon, the text and the buttons and returns the result of the clicked button.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles m_BorderStyle;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                m_BorderStyle = value;
                // Every style except NoBorder gives the same single-line border here, whereas
                // DevExpress paints each BorderStyles value (Style3D, HotFlat and the others) in
                // its own way.
                base.BorderStyle = BorderStyles.NoBorder == value ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A label that sizes itself to its text unless AutoSizeMode is None.</summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject m_Appearance = new AppearanceObject();
        private LabelAutoSizeMode m_AutoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            m_Appearance.Changed += delegate
            {
                m_Appearance.ApplyColors(this);
                TextAlign = m_Appearance.TextOptions.ContentAlignment;
            };
        }

        public AppearanceObject Appearance
        {
            get { return m_Appearance; }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_AutoSizeMode; }
            set
            {
                m_AutoSizeMode = value;
                // Any mode other than None only turns on WinForms auto-size, which widens the
                // label to fit its text on one line. In DevExpress, Vertical mode instead keeps
                // the width fixed, wraps the text and grows the label downward.
                AutoSize = LabelAutoSizeMode.None != value;
            }
        }
    }

    /// <summary>A one-line text editor; EditValue is its text and EditValueChanged follows every text change.</summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit m_Properties = new RepositoryItemTextEdit();

        public TextEdit()
        {
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                TextAlign = m_Properties.Appearance.TextOptions.HorizontalAlignment;
                ReadOnly = m_Properties.ReadOnly;
                BorderStyle = BorderStyles.NoBorder == m_Properties.BorderStyle ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            };
        }

        public RepositoryItemTextEdit Properties
        {
            get { return m_Properties; }
        }

        public object EditValue
        {
            get { return Text; }
            // The value always reads back as the text string here, so a number reads back as a
            // string and null as an empty string. A DevExpress TextEdit keeps the object that was
            // assigned, null included.
            set { Text = null == value ? string.Empty : value.ToString(); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (null != EditValueChanged)
            {
                EditValueChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A combo box. With TextEditStyle DisableTextEditor only an item can be picked, otherwise
    /// any text can be typed. A SelectedIndex out of the items' range selects nothing.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox m_Properties;

        public ComboBoxEdit()
        {
            m_Properties = new RepositoryItemComboBox(this);
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                DropDownStyle = TextEditStyles.Standard == m_Properties.TextEditStyle ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                MaxDropDownItems = Math.Max(1, Math.Min(100, m_Properties.DropDownRows));
                Sorted = m_Properties.Sorted;
            };
        }

        public RepositoryItemComboBox Properties
        {
            get { return m_Properties; }
        }

        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = (value < 0 || value >= Items.Count) ? -1 : value; }
        }
    }

    /// <summary>A numeric editor with up/down buttons, kept within Properties.MinValue and MaxValue.</summary>
    public class SpinEdit : NumericUpDown
    {
        /// <summary>The limits used while MinValue and MaxValue are both 0.</summary>
        private const decimal Unlimited = 999999999m;

        private readonly RepositoryItemSpinEdit m_Properties = new RepositoryItemSpinEdit();

        public SpinEdit()
        {
            // DevExpress treats MinValue and MaxValue both being 0 as no limit at all. This stub
            // instead clamps values to plus or minus 999999999, so larger numbers are cut to that
            // bound.
            Minimum = -Unlimited;
            Maximum = Unlimited;
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                TextAlign = m_Properties.Appearance.TextOptions.HorizontalAlignment;
                ReadOnly = m_Properties.ReadOnly;
                DecimalPlaces = m_Properties.Mask.DecimalPlaces;
                bool limited = 0 != m_Properties.MinValue || 0 != m_Properties.MaxValue;
                Minimum = -Unlimited;
                Maximum = limited ? m_Properties.MaxValue : Unlimited;
                Minimum = limited ? m_Properties.MinValue : -Unlimited;
            };
        }

        public RepositoryItemSpinEdit Properties
        {
            get { return m_Properties; }
        }

        /// <summary>A value outside the limits is set to the nearest limit.</summary>
        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToDecimal(value); }
        }
    }

    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit m_Properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            Text = m_Properties.Caption;
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                Text = m_Properties.Caption;
                AutoCheck = !m_Properties.ReadOnly;
            };
        }

        public RepositoryItemCheckEdit Properties
        {
            get { return m_Properties; }
        }
    }

    /// <summary>
    /// Radio buttons for Properties.Items, laid out top to bottom in Properties.Columns columns
    /// (one column when 0). SelectedIndex is -1 until an item is selected.
    /// </summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup m_Properties = new RepositoryItemRadioGroup();
        private int m_SelectedIndex = -1;

        public RadioGroup()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                base.BorderStyle = BorderStyles.NoBorder == m_Properties.BorderStyle ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                CreateButtons();
            };
        }

        public RepositoryItemRadioGroup Properties
        {
            get { return m_Properties; }
        }

        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                if (value < 0 || value >= m_Properties.Items.Count)
                {
                    value = -1;
                }
                if (value == m_SelectedIndex)
                {
                    return;
                }
                m_SelectedIndex = value;
                for (int i = 0; i < Controls.Count; ++i)
                {
                    ((RadioButton)Controls[i]).Checked = (i == value);
                }
                if (null != SelectedIndexChanged)
                {
                    SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectedIndexChanged;

        private void CreateButtons()
        {
            if (Controls.Count == m_Properties.Items.Count)
            {
                for (int i = 0; i < Controls.Count; ++i)
                {
                    Controls[i].Text = m_Properties.Items[i].Description;
                }
                PerformLayout();
                return;
            }
            while (0 != Controls.Count)
            {
                Controls[0].Dispose();
            }
            for (int i = 0; i < m_Properties.Items.Count; ++i)
            {
                RadioButton button = new RadioButton();
                button.Text = m_Properties.Items[i].Description;
                button.Checked = (i == m_SelectedIndex);
                int index = i;
                button.CheckedChanged += delegate
                {
                    if (button.Checked)
                    {
                        SelectedIndex = index;
                    }
                };
                Controls.Add(button);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int count = Controls.Count;
            if (0 == count)
            {
                return;
            }
            int columns = Math.Max(1, Math.Min(count, m_Properties.Columns));
            int rows = (count + columns - 1) / columns;
            Rectangle area = DisplayRectangle;
            int width = area.Width / Math.Max(1, m_Properties.Columns);
            int height = area.Height / rows;
            for (int i = 0; i < count; ++i)
            {
                Controls[i].Bounds = new Rectangle(area.Left + 4 + (i / rows) * width, area.Top + (i % rows) * height, width - 4, height);
            }
        }
    }

    /// <summary>Shows the image in EditValue (an Image or an Icon) centred, with an optional super tip.</summary>
    public class PictureEdit : PictureBox
    {
        private readonly RepositoryItemPictureEdit m_Properties = new RepositoryItemPictureEdit();
        private object m_EditValue;
        private SuperToolTip m_SuperTip;
        private ToolTipController m_ToolTipController;

        public PictureEdit()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_Properties.Changed += delegate
            {
                m_Properties.Appearance.ApplyColors(this);
                base.BorderStyle = BorderStyles.NoBorder == m_Properties.BorderStyle ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            };
        }

        public RepositoryItemPictureEdit Properties
        {
            get { return m_Properties; }
        }

        public object EditValue
        {
            get { return m_EditValue; }
            set
            {
                m_EditValue = value;
                Icon icon = value as Icon;
                // Only an Icon or an Image is shown here. A byte array, which DevExpress decodes
                // into a picture, leaves Image null, although EditValue still returns it.
                Image = null != icon ? icon.ToBitmap() : value as Image;
            }
        }

        public SuperToolTip SuperTip
        {
            get { return m_SuperTip; }
            set { m_SuperTip = value; UpdateToolTip(); }
        }

        public ToolTipController ToolTipController
        {
            get { return m_ToolTipController; }
            set { m_ToolTipController = value; UpdateToolTip(); }
        }

        private void UpdateToolTip()
        {
            if (null != m_ToolTipController)
            {
                m_ToolTipController.SetSuperTip(this, m_SuperTip);
            }
        }
    }

    /// <summary>What a message box shows: text, caption, buttons (by result), icon and the default button's index.</summary>
    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        {
            LookAndFeel = lookAndFeel;
            Owner = owner;
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            DefaultButtonIndex = defaultButtonIndex;
        }

        public UserLookAndFeel LookAndFeel { get; set; }
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public Icon Icon { get; set; }
        public int DefaultButtonIndex { get; set; }
    }

    /// <summary>The message box window; ShowMessageBoxDialog fills it from the arguments and shows it modally.</summary>
    public class XtraMessageBoxForm : XtraForm
    {
        /// <summary>Returns the result of the button clicked (Cancel when the box is closed otherwise).</summary>
        public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs args)
        {
            const int margin = 12;
            const int buttonSpacing = 6;
            Size buttonSize = new Size(75, 23);

            Text = args.Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = null == args.Owner ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;

            int textLeft = margin;
            int iconHeight = 0;
            if (null != args.Icon)
            {
                PictureBox picture = new PictureBox();
                picture.Image = args.Icon.ToBitmap();
                picture.SizeMode = PictureBoxSizeMode.AutoSize;
                picture.Location = new Point(margin, margin);
                Controls.Add(picture);
                textLeft += picture.Width + margin;
                iconHeight = picture.Height;
            }

            Label label = new Label();
            label.Text = args.Text;
            label.UseMnemonic = false;
            // Measured with word wrap at 400 pixels, so that wrapped and empty lines all count.
            Size textSize = TextRenderer.MeasureText(args.Text, label.Font, new Size(400, 0), TextFormatFlags.WordBreak);
            label.Bounds = new Rectangle(new Point(textLeft, margin), textSize);
            Controls.Add(label);
            if (textSize.Height < iconHeight)
            {
                label.Top += (iconHeight - textSize.Height) / 2;
            }

            DialogResult[] results = args.Buttons;
            int buttonsWidth = results.Length * buttonSize.Width + (results.Length - 1) * buttonSpacing;
            int width = Math.Max(textLeft + textSize.Width + margin, buttonsWidth + 2 * margin);
            int buttonTop = margin + Math.Max(iconHeight, textSize.Height) + margin;
            int left = (width - buttonsWidth) / 2;
            Button defaultButton = null;
            for (int i = 0; i < results.Length; ++i)
            {
                Button button = new Button();
                button.Text = ButtonText(results[i]);
                button.DialogResult = results[i];
                button.Bounds = new Rectangle(new Point(left, buttonTop), buttonSize);
                Controls.Add(button);
                left += buttonSize.Width + buttonSpacing;
                if (i == args.DefaultButtonIndex || null == defaultButton)
                {
                    defaultButton = button;
                }
                if (DialogResult.Cancel == results[i] || 1 == results.Length)
                {
                    CancelButton = button;
                }
            }
            ClientSize = new Size(width, buttonTop + buttonSize.Height + margin);
            AcceptButton = defaultButton;
            ActiveControl = defaultButton;
            return ShowDialog(args.Owner);
        }

        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.OK: return "OK";
                case DialogResult.Cancel: return "Cancel";
                case DialogResult.Yes: return "&Yes";
                case DialogResult.No: return "&No";
                case DialogResult.Abort: return "&Abort";
                case DialogResult.Retry: return "&Retry";
                case DialogResult.Ignore: return "&Ignore";
                default: return result.ToString();
            }
        }
    }

    public static class XtraMessageBox
    {
        /// <summary>A modal box over the active form with the text, the caption and an OK button.</summary>
        public static DialogResult Show(string text, string caption)
        {
            using (XtraMessageBoxForm box = new XtraMessageBoxForm())
            {
                return box.ShowMessageBoxDialog(new XtraMessageBoxArgs(UserLookAndFeel.Default, Form.ActiveForm, text, caption, new DialogResult[] { DialogResult.OK }, null, 0));
            }
        }
    }
}
