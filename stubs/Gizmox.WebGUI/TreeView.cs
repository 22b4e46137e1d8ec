// Stand-in for Visual WebGUI's tree view (Visual WebGUI is served by no registry), over
// System.Windows.Forms. A node with HasNodes and not Loaded shows an expander; an expand raises
// BeforeExpand, where the application fills the node and marks it Loaded. Loaded = false makes
// the next expand fill it again.
using System;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Common.Resources;

namespace Gizmox.WebGUI.Forms
{
    public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);

    public delegate void TreeViewCancelEventHandler(object sender, TreeViewCancelEventArgs e);

    public class TreeViewEventArgs : SWF.TreeViewEventArgs
    {
        public TreeViewEventArgs(TreeNode node, SWF.TreeViewAction action) : base(node, action)
        {
        }

        public new TreeNode Node
        {
            get { return (TreeNode)base.Node; }
        }
    }

    public class TreeViewCancelEventArgs : SWF.TreeViewCancelEventArgs
    {
        public TreeViewCancelEventArgs(TreeNode node, bool cancel, SWF.TreeViewAction action) : base(node, cancel, action)
        {
        }

        public new TreeNode Node
        {
            get { return (TreeNode)base.Node; }
        }
    }

    public class TreeNode : SWF.TreeNode
    {
        private bool _hasNodes;

        public TreeNode()
        {
        }

        public TreeNode(string text) : base(text)
        {
        }

        public ResourceHandle Image { get; set; }

        public bool Loaded { get; set; }

        /// <summary>Whether the node shows an expander; until it is loaded, an empty placeholder
        /// child stands for its nodes.</summary>
        public bool HasNodes
        {
            get { return _hasNodes || Nodes.Count > 0; }
            set
            {
                _hasNodes = value;
                if (value && Nodes.Count == 0)
                {
                    Nodes.Add(new Placeholder());
                    // a node whose nodes were cleared may still count as expanded
                    Collapse();
                }
            }
        }

        internal sealed class Placeholder : TreeNode
        {
        }

        public new bool IsExpanded
        {
            get { return base.IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }
    }

    public class TreeView : SWF.TreeView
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

        public new TreeNode SelectedNode
        {
            get { return (TreeNode)base.SelectedNode; }
            set { base.SelectedNode = value; }
        }

        /// <summary>The context menu; a click on one of its items raises MenuClick.</summary>
        public override SWF.ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set
            {
                ContextMenu menu = value as ContextMenu;
                if (menu != null)
                    menu.Click = item => { if (MenuClick != null) MenuClick(this, new MenuItemEventArgs(item)); };
                base.ContextMenu = value;
            }
        }

        public event MenuEventHandler MenuClick;

        public new event TreeViewEventHandler AfterSelect;

        public new event TreeViewCancelEventHandler BeforeExpand;

        protected override void OnAfterSelect(SWF.TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (AfterSelect != null)
                AfterSelect(this, new TreeViewEventArgs((TreeNode)e.Node, e.Action));
        }

        protected override void OnBeforeExpand(SWF.TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            TreeNode node = (TreeNode)e.Node;
            if (!node.Loaded)
            {
                // the placeholder goes before the node is filled
                for (int i = node.Nodes.Count - 1; i >= 0; i--)
                    if (node.Nodes[i] is TreeNode.Placeholder)
                        node.Nodes.RemoveAt(i);
            }
            TreeViewCancelEventArgs args = new TreeViewCancelEventArgs(node, e.Cancel, e.Action);
            if (BeforeExpand != null)
                BeforeExpand(this, args);
            e.Cancel = args.Cancel;
        }

        /// <summary>A right click selects the node under the mouse before the menu shows.</summary>
        protected override void OnMouseDown(SWF.MouseEventArgs e)
        {
            if (e.Button == SWF.MouseButtons.Right)
            {
                SWF.TreeNode node = GetNodeAt(e.Location);
                if (node != null)
                    SelectedNode = (TreeNode)node;
            }
            base.OnMouseDown(e);
        }
    }
}
