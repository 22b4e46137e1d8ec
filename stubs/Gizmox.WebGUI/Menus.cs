// Stand-in for Visual WebGUI's menus and tool bars (Visual WebGUI is served by no registry),
// over System.Windows.Forms. A click on a menu item raises MenuClick of the control that owns
// the menu: the MainMenu, or the TreeView that shows the context menu.
using System;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms
{
    public delegate void MenuEventHandler(object sender, MenuItemEventArgs e);

    public class MenuItemEventArgs : EventArgs
    {
        public MenuItemEventArgs(MenuItem menuItem)
        {
            MenuItem = menuItem;
        }

        public MenuItem MenuItem { get; private set; }
    }

    public class MenuItem : SWF.MenuItem
    {
        public Component[] DragTargets { get; set; }

        public ResourceHandle Icon { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ContextMenu menu = GetContextMenu() as ContextMenu;
            if (menu != null && menu.Click != null)
                menu.Click(this);
        }
    }

    public class ContextMenu : SWF.ContextMenu
    {
        /// <summary>Set by the control that owns the menu: where a click on an item goes.</summary>
        internal Action<MenuItem> Click;

        public Component[] DragTargets { get; set; }
    }

    /// <summary>The main menu: in Visual WebGUI a control that the form adds to its Controls.</summary>
    public class MainMenu : SWF.MenuStrip
    {
        private readonly ContextMenu _menu = new ContextMenu();

        public MainMenu()
        {
            _menu.Click = item => { if (MenuClick != null) MenuClick(this, new MenuItemEventArgs(item)); };
        }

        public event MenuEventHandler MenuClick;

        public Component[] DragTargets { get; set; }

        public SWF.Menu.MenuItemCollection MenuItems
        {
            get { return _menu.MenuItems; }
        }

        public new DockStyle Dock
        {
            get { return (DockStyle)base.Dock; }
            set { base.Dock = (SWF.DockStyle)value; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Items.Clear();
            foreach (SWF.MenuItem item in _menu.MenuItems)
                Items.Add(ToStripItem(item));
        }

        private static SWF.ToolStripMenuItem ToStripItem(SWF.MenuItem item)
        {
            SWF.ToolStripMenuItem stripItem = new SWF.ToolStripMenuItem(item.Text);
            foreach (SWF.MenuItem child in item.MenuItems)
                stripItem.DropDownItems.Add(ToStripItem(child));
            if (item.MenuItems.Count == 0)
                stripItem.Click += (s, e) => item.PerformClick();
            return stripItem;
        }
    }

    public delegate void ToolBarButtonClickEventHandler(object sender, ToolBarButtonClickEventArgs e);

    public class ToolBarButtonClickEventArgs : SWF.ToolBarButtonClickEventArgs
    {
        public ToolBarButtonClickEventArgs(ToolBarButton button) : base(button)
        {
        }

        public new ToolBarButton Button
        {
            get { return (ToolBarButton)base.Button; }
        }
    }

    /// <summary>A tool bar button; it shows its tool tip as its text.</summary>
    public class ToolBarButton : SWF.ToolBarButton
    {
        public Component[] DragTargets { get; set; }

        public string CustomStyle { get; set; }

        public ResourceHandle Image { get; set; }

        public int Size { get; set; }

        public new ToolBarButtonStyle Style
        {
            get { return (ToolBarButtonStyle)base.Style; }
            set { base.Style = (SWF.ToolBarButtonStyle)value; }
        }

        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { base.ToolTipText = value; Text = value; }
        }
    }

    /// <summary>A tool bar; its buttons show their text beside the image.</summary>
    public class ToolBar : SWF.ToolBar
    {
        public ToolBar()
        {
            TextAlign = SWF.ToolBarTextAlign.Right;
        }

        public Component[] DragTargets { get; set; }

        public bool DragHandle { get; set; }

        public bool MenuHandle { get; set; }

        public new bool RightToLeft { get; set; }

        public new ToolBarAppearance Appearance
        {
            get { return (ToolBarAppearance)base.Appearance; }
            set { base.Appearance = (SWF.ToolBarAppearance)value; }
        }

        public new AnchorStyles Anchor
        {
            get { return (AnchorStyles)base.Anchor; }
            set { base.Anchor = (SWF.AnchorStyles)value; }
        }

        public new DockStyle Dock
        {
            get { return (DockStyle)base.Dock; }
            set { base.Dock = (SWF.DockStyle)value; }
        }

        public new event ToolBarButtonClickEventHandler ButtonClick;

        protected override void OnButtonClick(SWF.ToolBarButtonClickEventArgs e)
        {
            base.OnButtonClick(e);
            if (ButtonClick != null)
                ButtonClick(this, new ToolBarButtonClickEventArgs((ToolBarButton)e.Button));
        }
    }
}
