// Stand-in for DevExpress.XtraBars (DevExpress WinForms suite): bar items and pop-up menus. A
// PopupMenu pops up as a WinForms ContextMenuStrip built from its links, sub-items as submenus.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        /// <summary>The item clicked.</summary>
        public BarItem Item { get; private set; }
    }

    /// <summary>A menu command. Visibility Never leaves it out of the menus.</summary>
    public class BarItem : Component
    {
        private bool m_Enabled = true;

        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarManager Manager { get; set; }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>Raised with the item's manager (the item itself where it has none) as sender.</summary>
        public event ItemClickEventHandler ItemClick;

        internal void PerformClick()
        {
            if (null != ItemClick)
            {
                ItemClick(null != Manager ? (object)Manager : this, new ItemClickEventArgs(this));
            }
        }

        internal virtual ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
            menuItem.Enabled = m_Enabled;
            menuItem.Click += delegate { PerformClick(); };
            return menuItem;
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>A submenu whose entries are its links.</summary>
    public class BarSubItem : BarItem
    {
        private readonly LinksInfo m_LinksPersistInfo = new LinksInfo();

        public LinksInfo LinksPersistInfo
        {
            get { return m_LinksPersistInfo; }
        }

        public void AddItem(BarItem item)
        {
            m_LinksPersistInfo.Add(new LinkPersistInfo(item));
        }

        public void ClearLinks()
        {
            m_LinksPersistInfo.Clear();
        }

        internal override ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
            menuItem.Enabled = Enabled;
            menuItem.DropDownItems.AddRange(m_LinksPersistInfo.CreateMenuItems());
            return menuItem;
        }
    }

    /// <summary>A link to an item in a menu; BeginGroup puts a separator before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
            {
                Add(link);
            }
        }

        /// <summary>The menu entries of the visible links.</summary>
        internal ToolStripItem[] CreateMenuItems()
        {
            List<ToolStripItem> menuItems = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in this)
            {
                if (BarItemVisibility.Never == link.Item.Visibility)
                {
                    continue;
                }
                if (link.BeginGroup && 0 != menuItems.Count)
                {
                    menuItems.Add(new ToolStripSeparator());
                }
                menuItems.Add(link.Item.CreateMenuItem());
            }
            return menuItems.ToArray();
        }
    }

    /// <summary>The manager's items; adding one makes the manager its own.</summary>
    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager m_Manager;

        internal BarItems(BarManager manager)
        {
            m_Manager = manager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = m_Manager;
        }
    }

    /// <summary>An edge of the form where bars would dock; the stand-in has no bars, so it stays empty.</summary>
    public class BarDockControl : Control
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly BarItems m_Items;
        private readonly Collection<BarDockControl> m_DockControls = new Collection<BarDockControl>();

        public BarManager()
        {
            m_Items = new BarItems(this);
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public Control Form { get; set; }
        public int MaxItemId { get; set; }

        public BarItems Items
        {
            get { return m_Items; }
        }

        public Collection<BarDockControl> DockControls
        {
            get { return m_DockControls; }
        }

        /// <summary>Menus are built when they pop up, so there is nothing to create in advance.</summary>
        public void ForceLinkCreate()
        {
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A context menu of links; ShowPopup raises BeforePopup (which may cancel) and pops it up.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly LinksInfo m_LinksPersistInfo = new LinksInfo();
        private readonly ContextMenuStrip m_Menu = new ContextMenuStrip();

        public PopupMenu()
        {
        }

        public PopupMenu(IContainer container) : this()
        {
            container.Add(this);
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public LinksInfo LinksPersistInfo
        {
            get { return m_LinksPersistInfo; }
        }

        public event CancelEventHandler BeforePopup;

        public void AddItem(BarItem item)
        {
            m_LinksPersistInfo.Add(new LinkPersistInfo(item));
        }

        public void ClearLinks()
        {
            m_LinksPersistInfo.Clear();
        }

        /// <summary>Pops the menu up at a point in screen coordinates.</summary>
        public void ShowPopup(Point screenPoint)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (null != BeforePopup)
            {
                BeforePopup(this, e);
            }
            if (e.Cancel)
            {
                return;
            }
            if (null != Manager && null != Manager.Form)
            {
                m_Menu.Font = Manager.Form.Font;
            }
            m_Menu.Items.Clear();
            m_Menu.Items.AddRange(m_LinksPersistInfo.CreateMenuItems());
            m_Menu.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Menu.Dispose();
            }
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
