namespace VisualDB
{
    partial class QueryUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new Gizmox.WebGUI.Forms.SplitContainer();
            this.tabControlResults = new Gizmox.WebGUI.Forms.TabControl();
            this.tabPageResults = new Gizmox.WebGUI.Forms.TabPage();
            this.flowLayoutPanel = new Gizmox.WebGUI.Forms.FlowLayoutPanel();
            this.tabPageMessages = new Gizmox.WebGUI.Forms.TabPage();
            this.toolBar = new Gizmox.WebGUI.Forms.ToolBar();
            this.btnExecuteQuery = new Gizmox.WebGUI.Forms.ToolBarButton();
            this.txtQuery = new Gizmox.WebGUI.Forms.TextBox();
            this.txtMessages = new Gizmox.WebGUI.Forms.TextBox();

            this.SuspendLayout();


            // 
            // splitContainer
            // 

            this.splitContainer.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.splitContainer.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.None;
            this.splitContainer.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.splitContainer.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.splitContainer.FixedPanel = Gizmox.WebGUI.Forms.FixedPanel.None;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Gizmox.WebGUI.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.txtQuery);
            this.splitContainer.Panel1.Controls.Add(this.toolBar);
            this.splitContainer.Panel1.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tabControlResults);
            this.splitContainer.Panel2.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.splitContainer.Size = new System.Drawing.Size(630, 321);
            this.splitContainer.SplitterDistance = 136;
            this.splitContainer.TabIndex = 1;

            // 
            // tabControlResults
            // 

            this.tabControlResults.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.tabControlResults.Appearance = Gizmox.WebGUI.Forms.TabAppearance.Flat;
            this.tabControlResults.Controls.Add(this.tabPageResults);
            this.tabControlResults.Controls.Add(this.tabPageMessages);
            this.tabControlResults.CustomStyle = "Workspace";
            this.tabControlResults.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.tabControlResults.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.tabControlResults.Location = new System.Drawing.Point(0, 0);
            this.tabControlResults.Multiline = false;
            this.tabControlResults.Name = "tabControlResults";
            this.tabControlResults.SelectedIndex = 0;
            this.tabControlResults.ShowCloseButton = false;
            this.tabControlResults.Size = new System.Drawing.Size(630, 181);
            this.tabControlResults.TabIndex = 0;
            // 
            // tabPageResults
            // 
            this.tabPageResults.AutoScroll = true;
            this.tabPageResults.Controls.Add(this.flowLayoutPanel);
            this.tabPageResults.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.tabPageResults.Location = new System.Drawing.Point(4, 22);
            this.tabPageResults.Name = "tabPageResults";
            this.tabPageResults.Size = new System.Drawing.Size(622, 155);
            this.tabPageResults.TabIndex = 0;
            this.tabPageResults.Text = "Results";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.flowLayoutPanel.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.flowLayoutPanel.FlowDirection = Gizmox.WebGUI.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(622, 155);
            this.flowLayoutPanel.TabIndex = 0;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // tabPageMessages
            // 
            this.tabPageMessages.Controls.Add(this.txtMessages);
            this.tabPageMessages.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.tabPageMessages.Location = new System.Drawing.Point(4, 22);
            this.tabPageMessages.Name = "tabPageMessages";
            this.tabPageMessages.Size = new System.Drawing.Size(622, 155);
            this.tabPageMessages.TabIndex = 0;
            this.tabPageMessages.Text = "Messages";

            // 
            // txtMessages
            // 

            this.txtMessages.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.txtMessages.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.txtMessages.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.txtMessages.Location = new System.Drawing.Point(0, 0);
            this.txtMessages.Multiline = true;
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.ReadOnly = true;
            this.txtMessages.Size = new System.Drawing.Size(622, 155);
            this.txtMessages.TabIndex = 2;

            // 
            // toolBar
            // 

            this.toolBar.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.toolBar.Appearance = Gizmox.WebGUI.Forms.ToolBarAppearance.Normal;
            this.toolBar.Buttons.AddRange(new Gizmox.WebGUI.Forms.ToolBarButton[] {this.btnExecuteQuery});
            this.toolBar.Dock = Gizmox.WebGUI.Forms.DockStyle.Top;
            this.toolBar.DragHandle = true;
            this.toolBar.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.toolBar.DropDownArrows = false;
            this.toolBar.ImageList = null;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MenuHandle = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.RightToLeft = false;
            this.toolBar.ShowToolTips = true;
            this.toolBar.TabIndex = 1;
            this.toolBar.ButtonClick += new Gizmox.WebGUI.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // btnExecuteQuery
            // 
            this.btnExecuteQuery.CustomStyle = "";
            this.btnExecuteQuery.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.btnExecuteQuery.Image = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
            this.btnExecuteQuery.ImageKey = null;
            this.btnExecuteQuery.Name = "btnExecuteQuery";
            this.btnExecuteQuery.Pushed = true;
            this.btnExecuteQuery.Size = 24;
            this.btnExecuteQuery.Tag = "ExecuteQuery";
            this.btnExecuteQuery.ToolTipText = "Execute Query";
            ((Gizmox.WebGUI.Common.Resources.ImageResourceHandle) this.btnExecuteQuery.Image).File = "ExecuteQuery.gif";

            this.txtQuery.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.txtQuery.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.txtQuery.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.txtQuery.Location = new System.Drawing.Point(0, 28);
            this.txtQuery.Multiline = true;
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(630, 108);
            this.txtQuery.TabIndex = 2;
            // 
            // QueryUC
            // 
            this.Controls.Add(this.splitContainer);
            this.Size = new System.Drawing.Size(630, 321);
            this.Text = "QueryUC";
            this.Load += new System.EventHandler(this.QueryUC_Load);


            this.ResumeLayout(false);
        }

        #endregion
        
        private Gizmox.WebGUI.Forms.SplitContainer splitContainer;
        private Gizmox.WebGUI.Forms.ToolBar toolBar;
        private Gizmox.WebGUI.Forms.ToolBarButton btnExecuteQuery;
        private Gizmox.WebGUI.Forms.TextBox txtQuery;
        private Gizmox.WebGUI.Forms.TabControl tabControlResults;
        private Gizmox.WebGUI.Forms.TabPage tabPageResults;
        private Gizmox.WebGUI.Forms.TabPage tabPageMessages;
        private Gizmox.WebGUI.Forms.TextBox txtMessages;
        private Gizmox.WebGUI.Forms.FlowLayoutPanel flowLayoutPanel;
    }
}
