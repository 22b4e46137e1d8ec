// Stand-in for Visual WebGUI's controls (Visual WebGUI is served by no registry). Each class
// derives from its System.Windows.Forms counterpart and adds only the members that VisualDB
// calls; Visual WebGUI-only members that have no WinForms effect (DragTargets, CustomStyle) are
// kept as plain values.
using System;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>The component type of DragTargets arrays.</summary>
    public class Component : System.ComponentModel.Component
    {
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : SWF.KeyEventArgs
    {
        public KeyEventArgs(SWF.Keys keyData) : base(keyData)
        {
        }

        public new Keys KeyCode
        {
            get { return (Keys)base.KeyCode; }
        }
    }

    /// <summary>
    /// A form. As in Visual WebGUI, ShowDialog does not block: the dialog's result arrives in
    /// its Closed handler.
    /// </summary>
    public class Form : SWF.Form
    {
        public new DialogResult DialogResult
        {
            get { return (DialogResult)base.DialogResult; }
            set { base.DialogResult = (SWF.DialogResult)value; }
        }

        public new FormBorderStyle FormBorderStyle
        {
            get { return (FormBorderStyle)base.FormBorderStyle; }
            set { base.FormBorderStyle = (SWF.FormBorderStyle)value; }
        }

        /// <summary>The size of the form's content, as in Visual WebGUI.</summary>
        public new System.Drawing.Size Size
        {
            get { return ClientSize; }
            set { ClientSize = value; }
        }

        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public new DialogResult ShowDialog(SWF.IWin32Window owner)
        {
            Owner = owner as SWF.Form;
            StartPosition = SWF.FormStartPosition.CenterParent;
            Show();
            return DialogResult;
        }
    }

    public class UserControl : SWF.UserControl
    {
        public new DockStyle Dock
        {
            get { return (DockStyle)base.Dock; }
            set { base.Dock = (SWF.DockStyle)value; }
        }

        /// <summary>The form that holds this control.</summary>
        public Form Form
        {
            get { return FindForm() as Form; }
        }

        /// <summary>As in Visual WebGUI, a control that fills the user control takes the space
        /// that the docked controls leave, whatever the order they were added in.</summary>
        protected override void OnControlAdded(SWF.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control.Dock == SWF.DockStyle.Fill)
                e.Control.BringToFront();
        }
    }

    public class Label : SWF.Label
    {
        public Component[] DragTargets { get; set; }
    }

    public class Button : SWF.Button
    {
        public Component[] DragTargets { get; set; }

        public new AnchorStyles Anchor
        {
            get { return (AnchorStyles)base.Anchor; }
            set { base.Anchor = (SWF.AnchorStyles)value; }
        }

        /// <summary>
        /// Image is only kept as a value and is never handed to the WinForms button, so in this
        /// stub the button shows no image, unlike Visual WebGUI, which draws it.
        /// </summary>
        public new ResourceHandle Image { get; set; }

        public new TextImageRelation TextImageRelation
        {
            get { return (TextImageRelation)base.TextImageRelation; }
            set { base.TextImageRelation = (SWF.TextImageRelation)value; }
        }
    }

    public class TextBox : SWF.TextBox
    {
        public Component[] DragTargets { get; set; }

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

        public new event KeyEventHandler KeyDown;

        protected override void OnKeyDown(SWF.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (KeyDown != null)
                KeyDown(this, new KeyEventArgs(e.KeyData));
        }
    }

    public class RadioButton : SWF.RadioButton
    {
    }

    public class GroupBox : SWF.GroupBox
    {
        public new FlatStyle FlatStyle
        {
            get { return (FlatStyle)base.FlatStyle; }
            set { base.FlatStyle = (SWF.FlatStyle)value; }
        }
    }

    /// <summary>
    /// A combo box. As in Visual WebGUI, Items.Clear() also empties a box that is bound to a
    /// DataSource.
    /// </summary>
    public class ComboBox : SWF.ComboBox
    {
        public Component[] DragTargets { get; set; }

        public BorderStyle BorderStyle { get; set; }

        public new ComboBoxStyle DropDownStyle
        {
            get { return (ComboBoxStyle)base.DropDownStyle; }
            set { base.DropDownStyle = (SWF.ComboBoxStyle)value; }
        }

        public new ItemCollection Items
        {
            get { return new ItemCollection(this); }
        }

        public class ItemCollection
        {
            private readonly ComboBox _owner;

            internal ItemCollection(ComboBox owner)
            {
                _owner = owner;
            }

            public void Clear()
            {
                if (_owner.DataSource != null)
                    _owner.DataSource = null;
                else
                    ((SWF.ComboBox)_owner).Items.Clear();
            }
        }
    }

    public class FlowLayoutPanel : SWF.FlowLayoutPanel
    {
        public Component[] DragTargets { get; set; }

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

        public new FlowDirection FlowDirection
        {
            get { return (FlowDirection)base.FlowDirection; }
            set { base.FlowDirection = (SWF.FlowDirection)value; }
        }
    }

    /// <summary>One of the two panels of a SplitContainer.</summary>
    public class SplitterPanel
    {
        private readonly SWF.SplitterPanel _panel;

        internal SplitterPanel(SWF.SplitterPanel panel)
        {
            _panel = panel;
        }

        public SWF.Control.ControlCollection Controls
        {
            get { return _panel.Controls; }
        }

        public Component[] DragTargets { get; set; }
    }

    public class SplitContainer : SWF.SplitContainer
    {
        public Component[] DragTargets { get; set; }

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

        public new BorderStyle BorderStyle
        {
            get { return (BorderStyle)base.BorderStyle; }
            set { base.BorderStyle = (SWF.BorderStyle)value; }
        }

        public new FixedPanel FixedPanel
        {
            get { return (FixedPanel)base.FixedPanel; }
            set { base.FixedPanel = (SWF.FixedPanel)value; }
        }

        public new Orientation Orientation
        {
            get { return (Orientation)base.Orientation; }
            set { base.Orientation = (SWF.Orientation)value; }
        }

        public new SplitterPanel Panel1
        {
            get { return new SplitterPanel(base.Panel1); }
        }

        public new SplitterPanel Panel2
        {
            get { return new SplitterPanel(base.Panel2); }
        }
    }

    public class TabPage : SWF.TabPage
    {
        public TabPage()
        {
        }

        public TabPage(string text) : base(text)
        {
        }

        public Component[] DragTargets { get; set; }
    }

    /// <summary>
    /// A tab control. Unless ShowCloseButton is false, its context menu has a Close item, which
    /// raises CloseClick.
    /// </summary>
    public class TabControl : SWF.TabControl
    {
        private bool _showCloseButton;

        public TabControl()
        {
            ShowCloseButton = true;
        }

        public event EventHandler CloseClick;

        public Component[] DragTargets { get; set; }

        public string CustomStyle { get; set; }

        public new TabAppearance Appearance { get; set; }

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

        public bool ShowCloseButton
        {
            get { return _showCloseButton; }
            set
            {
                _showCloseButton = value;
                base.ContextMenu = value ? new SWF.ContextMenu(new[] { new SWF.MenuItem("Close", (s, e) => PerformCloseClick()) }) : null;
            }
        }

        public TabPage SelectedItem
        {
            get { return SelectedTab as TabPage; }
        }

        public new TabPageCollection TabPages
        {
            get { return new TabPageCollection(this); }
        }

        /// <summary>Raises CloseClick, as the close button of a tab does.</summary>
        private void PerformCloseClick()
        {
            if (CloseClick != null)
                CloseClick(this, EventArgs.Empty);
        }

        public new class TabPageCollection
        {
            private readonly TabControl _owner;

            internal TabPageCollection(TabControl owner)
            {
                _owner = owner;
            }

            private SWF.TabControl.TabPageCollection Pages
            {
                get { return ((SWF.TabControl)_owner).TabPages; }
            }

            public int Count
            {
                get { return Pages.Count; }
            }

            /// <summary>Adds the page and returns its index.</summary>
            public int Add(TabPage page)
            {
                Pages.Add(page);
                return Pages.Count - 1;
            }

            public void Remove(TabPage page)
            {
                // Mono's WinForms moves the focus on to the tab control, which fails when the
                // selected index still names the removed page; so a selected page hands the
                // selection on to its neighbour first (to none when it is the only page)
                int index = Pages.IndexOf(page);
                if (index == _owner.SelectedIndex)
                    _owner.SelectedIndex = Pages.Count == 1 ? -1 : index == Pages.Count - 1 ? index - 1 : index + 1;
                Pages.Remove(page);
            }
        }
    }

    /// <summary>
    /// The window of a message box. Closing it calls the handler given to MessageBox.Show with
    /// this window as the sender; DialogResult holds the answer.
    /// </summary>
    public class MessageBoxWindow : Form
    {
        private readonly EventHandler _handler;

        internal MessageBoxWindow(string text, string caption, MessageBoxButtons buttons, EventHandler handler)
        {
            _handler = handler;
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(360, 110);
            Controls.Add(new SWF.Label { Text = text, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(340, 55) });
            DialogResult[] answers;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: answers = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: answers = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: answers = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: answers = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: answers = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: answers = new[] { DialogResult.OK }; break;
            }
            for (int i = 0; i < answers.Length; i++)
            {
                DialogResult answer = answers[i];
                SWF.Button button = new SWF.Button { Text = answer.ToString(), Location = new System.Drawing.Point(10 + i * 85, 75) };
                button.Click += (s, e) => Answer(answer);
                Controls.Add(button);
            }
        }

        /// <summary>Closes the window with the given answer.</summary>
        private void Answer(DialogResult answer)
        {
            DialogResult = answer;
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (_handler != null)
                _handler(this, EventArgs.Empty);
        }
    }

    public static class MessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, EventHandler handler)
        {
            // The icon argument is not passed on, so the window shows no icon, unlike Visual
            // WebGUI's message box, which shows the icon it is given.
            MessageBoxWindow window = new MessageBoxWindow(text, caption, buttons, handler);
            window.ShowDialog();
            return DialogResult.None;
        }
    }
}
