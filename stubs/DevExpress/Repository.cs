// Stand-in for DevExpress.XtraEditors.Repository, .Controls and .Mask (DevExpress WinForms
// suite): the editors' Properties objects, their collections and enums. Each Properties object
// raises Changed when a setting changes, and the owning editor applies it to its control.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D }

    /// <summary>DisableTextEditor: the value can only be picked from the list.</summary>
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum ButtonPredefines { Ellipsis, Combo, SpinUp, SpinDown, OK, Close, Plus, Minus }

    /// <summary>A button of a button editor; the stand-in editors draw their own, so it is kept only.</summary>
    public class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
            {
                Add(button);
            }
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>The radio group's items; a change rebuilds its buttons.</summary>
    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void SetItem(int index, RadioGroupItem item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (null != Changed)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The combo box's items: the list of the WinForms combo box itself.</summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox.ObjectCollection m_Items;
        private readonly ComboBox m_Owner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            m_Owner = owner;
            m_Items = owner.Items;
        }

        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>Replacing the selected item keeps it selected.</summary>
        public object this[int index]
        {
            get { return m_Items[index]; }
            set
            {
                int selected = m_Owner.SelectedIndex;
                m_Items[index] = value;
                if (selected == index && m_Owner.SelectedIndex != index)
                {
                    m_Owner.SelectedIndex = index;
                }
            }
        }

        public int Add(object item)
        {
            return m_Items.Add(item);
        }

        public void AddRange(ICollection items)
        {
            foreach (object item in items)
            {
                m_Items.Add(item);
            }
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>An edit mask such as "###.##"; a spin editor shows as many decimals as the mask has after its point.</summary>
    public class MaskProperties
    {
        private string m_EditMask = string.Empty;

        internal event EventHandler Changed;

        public string EditMask
        {
            get { return m_EditMask; }
            set
            {
                m_EditMask = value ?? string.Empty;
                if (null != Changed)
                {
                    Changed(this, EventArgs.Empty);
                }
            }
        }

        internal int DecimalPlaces
        {
            get
            {
                int point = m_EditMask.IndexOf('.');
                return point < 0 ? 0 : m_EditMask.Length - point - 1;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings that every editor has.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private readonly AppearanceObject m_Appearance = new AppearanceObject();
        private readonly FormatInfo m_EditFormat = new FormatInfo();
        private BorderStyles m_BorderStyle;
        private bool m_ReadOnly;
        private bool m_AllowFocused = true;

        public RepositoryItem()
        {
            m_Appearance.Changed += delegate { OnChanged(); };
        }

        /// <summary>Raised on every change of a setting that the owning control shows.</summary>
        internal event EventHandler Changed;

        public AppearanceObject Appearance
        {
            get { return m_Appearance; }
        }

        public FormatInfo EditFormat
        {
            get { return m_EditFormat; }
        }

        public BorderStyles BorderStyle
        {
            get { return m_BorderStyle; }
            set { m_BorderStyle = value; OnChanged(); }
        }

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; OnChanged(); }
        }

        public bool AllowFocused
        {
            get { return m_AllowFocused; }
            set { m_AllowFocused = value; OnChanged(); }
        }

        protected void OnChanged()
        {
            if (null != Changed)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly MaskProperties m_Mask = new MaskProperties();

        public RepositoryItemTextEdit()
        {
            m_Mask.Changed += delegate { OnChanged(); };
        }

        public MaskProperties Mask
        {
            get { return m_Mask; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection m_Buttons = new EditorButtonCollection();
        private TextEditStyles m_TextEditStyle;

        public EditorButtonCollection Buttons
        {
            get { return m_Buttons; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return m_TextEditStyle; }
            set { m_TextEditStyle = value; OnChanged(); }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection m_Items;
        private int m_DropDownRows = 7;
        private bool m_Sorted;

        /// <summary>
        /// Unlike DevExpress, whose RepositoryItemComboBox has a public parameterless constructor
        /// and keeps its own item collection, this one needs the WinForms combo box it serves, and
        /// Items reads and writes that box's own list.
        /// </summary>
        internal RepositoryItemComboBox(ComboBox owner)
        {
            m_Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items
        {
            get { return m_Items; }
        }

        public int DropDownRows
        {
            get { return m_DropDownRows; }
            set { m_DropDownRows = value; OnChanged(); }
        }

        public bool Sorted
        {
            get { return m_Sorted; }
            set { m_Sorted = value; OnChanged(); }
        }
    }

    /// <summary>MinValue and MaxValue both 0 mean no limits.</summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal m_MinValue;
        private decimal m_MaxValue;

        public decimal MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; OnChanged(); }
        }

        public decimal MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; OnChanged(); }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string m_Caption = "Check";

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; OnChanged(); }
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection m_Items = new RadioGroupItemCollection();
        private int m_Columns;

        public RepositoryItemRadioGroup()
        {
            m_Items.Changed += delegate { OnChanged(); };
        }

        public RadioGroupItemCollection Items
        {
            get { return m_Items; }
        }

        /// <summary>0 lays the items out in one column.</summary>
        public int Columns
        {
            get { return m_Columns; }
            set { m_Columns = value; OnChanged(); }
        }
    }

    /// <summary>
    /// Has no settings of its own in this stub, unlike DevExpress, whose RepositoryItemPictureEdit
    /// adds picture settings such as SizeMode.
    /// </summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }
}
