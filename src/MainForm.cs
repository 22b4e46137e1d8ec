/*
 * Builds the main window of a database browser: a tree of registered databases on the left, a tab
 * area for editors and queries on the right, and a toolbar and main menu above. Every menu item,
 * toolbar button and tree context-menu item carries a string Tag, and all of them funnel into
 * HandleMenuClick. That method switches on the tag and either changes the selected tree node
 * itself, opens a dialog or confirmation whose callback finishes the job, or hands off to the
 * PresentationLayer singleton. The callbacks read trvObjects.SelectedNode again when they run, so
 * they depend on the node layout the casts imply: a database node's Tag is its IDatabaseDAL,
 * folder nodes sit under it, and entity nodes sit under folders with the entity as Tag. Startup
 * order matters: InitializeComponent runs in the constructor, and the Load handler then registers
 * the form with PresentationLayer before the tree is filled.
 */
using System;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using VisualDB.Entities;
using VisualDB.Helpers;
using VisualDB.DAL;

namespace VisualDB
{
	/// <summary>
	/// The main form
	/// </summary>
	public class MainForm : Form
	{
        #region Windows Form Designer generated code

        /// <summary>
        /// Loads the form
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // initialize the form
            InitializeForm();

            // set as main form
            PresentationLayer.Instance.SetMainForm(this);

            // fill the tree view with registered databases
            PresentationLayer.Instance.FillTreeViewDatabaseObjects();

            // update ui on tab changed
            PresentationLayer.Instance.UpdateUIOnTabChanged();
        }

        /// <summary>
        /// Initializes the form
        /// </summary>
        private void InitializeForm()
        {
            // The main menu is created and wired in InitializeComponent but is only docked to the
            // top and added to the form's controls here, when the form loads.
            mainMenu.Dock = DockStyle.Top;
            Controls.Add(mainMenu);
        }

        /// <summary>
        /// Handles the click actions of the menus
        /// </summary>
        /// <param name="menuName">The name of the clicked menu</param>
        private void HandleMenuClick(string menuName)
        {
            // the database connection
            IDatabaseDAL databaseDAL = null;
            // The locals are declared once before the switch because all switch sections share one
            // scope, so a case like the three rename cases can reuse the same variable without a
            // duplicate declaration.
            RenameForm renameForm = null;
            RegisterDatabaseForm registerDatabaseForm = null;
            TableEntity table = null;
            TabPage tabPage = null;
            AddEditTableUC addEditTableUC = null;
            ViewEntity view = null;
            StoredProcedureEntity storedProcedure = null;
            AboutForm about = null;

            // The tag decides the action; an empty tag, as Convert.ToString gives for an item with
            // no Tag, or any unknown tag falls through to default and does nothing.
            switch (menuName)
            {
                // Refresh on a database node resets each child folder to the state a new database
                // node gets in registerDatabase_Closed: no children, collapsed, unloaded, but
                // HasNodes true so it still shows as expandable and BeforeExpand can fill it
                // again.
                case "Refresh":
                    TreeNode refreshNode = trvObjects.SelectedNode;
                    foreach (TreeNode childNode in refreshNode.Nodes)
                    {
                        childNode.Nodes.Clear();
                        childNode.IsExpanded = false;
                        childNode.Loaded = false;
                        childNode.HasNodes = true;
                    }
                    break;
                // A folder refresh applies the same reset to the selected folder node itself
                // rather than to its children.
                case "RefreshTables":
                case "RefreshViews":
                case "RefreshStoredProcedures":
                    TreeNode folderNode = trvObjects.SelectedNode;
                    folderNode.Nodes.Clear();
                    folderNode.IsExpanded = false;
                    folderNode.Loaded = false;
                    folderNode.HasNodes = true;
                    break;
                case "RegisterDatabase":
                    // show database registration form
                    registerDatabaseForm = new RegisterDatabaseForm();
                    // The Closed handler is attached before the dialog is shown, so
                    // registerDatabase_Closed receives the dialog as sender and reads its result
                    // and DatabaseDAL.
                    registerDatabaseForm.Closed += new EventHandler(registerDatabase_Closed);
                    registerDatabaseForm.ShowDialog(this);
                    break;
                case "UnregisterDatabase":
                    // The answer arrives in unregisterDatabase_Click, which expects the selected
                    // node to be a database node whose Tag is the IDatabaseDAL; on any other node,
                    // such as the root selected at start, the main menu's item does nothing.
                    if (!(trvObjects.SelectedNode.Tag is IDatabaseDAL))
                        break;
                    // The Yes/No answer does not come back from Show; it reaches
                    // unregisterDatabase_Click through the supplied EventHandler.
                    MessageBox.Show("Confirm unregister database?", "Unregister", MessageBoxButtons.YesNo, MessageBoxIcon.Question, new EventHandler(unregisterDatabase_Click));
                    break;
                case "ConnectDatabase":
                    // The selected node is passed as is; PresentationLayer works out which
                    // database it refers to.
                    PresentationLayer.Instance.ConnectDatabase(trvObjects.SelectedNode, true);
                    break;
                case "DisconnectDatabase":
                    PresentationLayer.Instance.DisconnectDatabase(trvObjects.SelectedNode);
                    break;
                case "NewQuery":
                    PresentationLayer.Instance.NewQuery();
                    break;
                case "ScriptSelect":
                    // All script cases differ only in the ScriptType passed; no node or entity is
                    // handed over here.
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.Select);
                    break;
                case "ScriptSelectAll":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.SelectAll);
                    break;
                case "ScriptInsert":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.Insert);
                    break;
                case "ScriptUpdate":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.Update);
                    break;
                case "ScriptDelete":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.Delete);
                    break;
                case "ScriptSelectView":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.SelectView);
                    break;
                case "ScriptExecuteStoredProcedure":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.ExecuteStoredProcedure);
                    break;
                case "AddTable":
                    // get database connection
                    databaseDAL = (IDatabaseDAL)trvObjects.SelectedNode.Parent.Tag;

                    // get entity
                    table = new TableEntity();
                    // The placeholder name is used for the new entity and also appears in the tab
                    // caption.
                    table.Name = "NewTable";

                    // create tab page and user control
                    tabPage = new TabPage("Table 'NewTable'");
                    // The same user control serves add and edit; the mode and the entity passed in
                    // tell it which.
                    addEditTableUC = new AddEditTableUC(databaseDAL, table, AddEditMode.Add);
                    addEditTableUC.Dock = DockStyle.Fill;
                    tabPage.Controls.Add(addEditTableUC);
                    // TabPages.Add returns the new page's index, and assigning it to SelectedIndex
                    // brings the new tab to the front.
                    tabControl.SelectedIndex = tabControl.TabPages.Add(tabPage);
                    break;
                case "EditTable":
                    // get database connection
                    databaseDAL = (IDatabaseDAL)trvObjects.SelectedNode.Parent.Parent.Tag;
                    // get entity
                    table = (TableEntity)trvObjects.SelectedNode.Tag;
                    // create tab page and user control
                    tabPage = new TabPage(string.Format("Table '{0}'", table.Name));
                    addEditTableUC = new AddEditTableUC(databaseDAL, table, AddEditMode.Edit);
                    addEditTableUC.Dock = DockStyle.Fill;
                    tabPage.Controls.Add(addEditTableUC);
                    tabControl.SelectedIndex = tabControl.TabPages.Add(tabPage);
                    break;
                case "RenameTable":
                    table = (TableEntity)trvObjects.SelectedNode.Tag;
                    // The dialog is given the current name; renameForm_Closed later reads
                    // RenameType, OldName and NewName from it to choose and run the rename.
                    renameForm = new RenameForm("Rename Table", RenameType.Table, table.Name);
                    renameForm.Closed += new EventHandler(renameForm_Closed);
                    renameForm.ShowDialog(this);
                    break;
                case "DeleteTable":
                case "DeleteView":
                case "DeleteStoredProcedure":
                    // All three delete tags share one confirmation; confirmDelete_Click picks the
                    // delete by the type of the selected node's Tag.
                    MessageBox.Show("Confirm delete?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, new EventHandler(confirmDelete_Click));
                    break;
                case "AddView":
                    // Views and stored procedures are added and edited through a generated script
                    // in a query tab, unlike tables, which open AddEditTableUC.
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.NewView);
                    break;
                case "EditView":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.EditView);
                    break;
                case "RenameView":
                    view = (ViewEntity)trvObjects.SelectedNode.Tag;
                    renameForm = new RenameForm("Rename View", RenameType.View, view.Name);
                    renameForm.Closed += new EventHandler(renameForm_Closed);
                    renameForm.ShowDialog(this);

                    break;
                case "AddStoredProcedure":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.NewStoredProcedure);
                    break;
                case "EditStoredProcedure":
                    PresentationLayer.Instance.NewQueryGenerateScript(ScriptType.EditStoredProcedure);
                    break;
                case "RenameStoredProcedure":
                    storedProcedure = (StoredProcedureEntity)trvObjects.SelectedNode.Tag;
                    renameForm = new RenameForm("Rename Stored Procedure", RenameType.StoredProcedure, storedProcedure.Name);
                    renameForm.Closed += new EventHandler(renameForm_Closed);
                    renameForm.ShowDialog(this);
                    break;
                case "About":
                    about = new AboutForm();
                    // The About dialog gets no owner and no Closed handler, since nothing follows
                    // from it.
                    about.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the click event of the rename form
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void renameForm_Closed(object sender, EventArgs e)
        {
            // The sender is the RenameForm whose Closed event was subscribed in HandleMenuClick; a
            // result other than OK leaves everything unchanged.
            RenameForm renameForm = (RenameForm)sender;
            if (renameForm.DialogResult == DialogResult.OK)
            {
                // get database connection
                IDatabaseDAL databaseDAL = (IDatabaseDAL)trvObjects.SelectedNode.Parent.Parent.Tag;

                // No default branch: a rename type other than these three does nothing.
                switch (renameForm.RenameType)
                {
                    case RenameType.Table:
                        PresentationLayer.Instance.RenameTable(databaseDAL, renameForm.OldName, renameForm.NewName);
                        break;
                    case RenameType.View:
                        PresentationLayer.Instance.RenameView(databaseDAL, renameForm.OldName, renameForm.NewName);
                        break;
                    case RenameType.StoredProcedure:
                        PresentationLayer.Instance.RenameStoredProcedure(databaseDAL, renameForm.OldName, renameForm.NewName);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the click event of the unregister database
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void unregisterDatabase_Click(object sender, EventArgs e)
        {
            // The sender is the message box window, and its DialogResult carries the user's
            // answer; anything other than Yes leaves the registration and the tree untouched.
            MessageBoxWindow messageBoxWindow = (MessageBoxWindow)sender;
            if (messageBoxWindow.DialogResult == DialogResult.Yes)
            {
                // delete
                ConfigurationHelper.Instance.DeleteRegisteredDatabase(
                    ((IDatabaseDAL)trvObjects.SelectedNode.Tag).DatabaseEntity);

                // remove selected node from tree view
                trvObjects.SelectedNode.Remove();
            }
        }

        /// <summary>
        /// Handles the click event of confirm delete
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void confirmDelete_Click(object sender, EventArgs e)
        {
            MessageBoxWindow messageBoxWindow = (MessageBoxWindow)sender;
            // As in renameForm_Closed, the database is two levels above the selected entity node;
            // this lookup runs before the answer is checked.
            IDatabaseDAL databaseDAL = (IDatabaseDAL)trvObjects.SelectedNode.Parent.Parent.Tag;
            if (messageBoxWindow.DialogResult == DialogResult.Yes)
            {
                // get selected node
                object selectedEntity = trvObjects.SelectedNode.Tag;

                // The type tests choose which delete runs; a Tag of any other type does nothing
                // even after Yes.
                if (selectedEntity is TableEntity)
                {
                    PresentationLayer.Instance.DeleteTable(databaseDAL, (TableEntity)selectedEntity);
                }
                else if (selectedEntity is ViewEntity)
                {
                    PresentationLayer.Instance.DeleteView(databaseDAL, (ViewEntity)selectedEntity);
                }
                else if (selectedEntity is StoredProcedureEntity)
                {
                    PresentationLayer.Instance.DeleteStoredProcedure(databaseDAL, (StoredProcedureEntity)selectedEntity);
                }
            }
        }

        /// <summary>
        /// Handles the registration of a database
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void registerDatabase_Closed(object sender, EventArgs e)
        {
            // The sender is the registration dialog, whose DatabaseDAL property supplies the
            // connection built from the user's input when the result is OK.
            RegisterDatabaseForm regDatabaseForm = (RegisterDatabaseForm)sender;
            if (regDatabaseForm.DialogResult == DialogResult.OK)
            {
                // get database connection
                IDatabaseDAL databaseDAL = regDatabaseForm.DatabaseDAL;

                // save information to app config xml
                ConfigurationHelper.Instance.AddRegisteredDatabase(databaseDAL.DatabaseEntity);

                // add node to tree view
                string nodeText = string.Format("{0} on {1}", databaseDAL.DatabaseEntity.DatabaseName,
                    databaseDAL.DatabaseEntity.ServerName);
                TreeNode databaseNode = new TreeNode(nodeText)
                {
                    Image = new ImageResourceHandle("DatabaseDisconnected.gif"),
                    Tag = databaseDAL
                };
                // The new node starts collapsed and unloaded with HasNodes true, the same state
                // Refresh restores, so it shows an expand marker and its children are filled on
                // first expansion.
                databaseNode.HasNodes = true;
                databaseNode.Loaded = false;
                databaseNode.IsExpanded = false;
                // Databases are added under the first top-level node of the tree, which holds all
                // registered databases.
                trvObjects.Nodes[0].Nodes.Add(databaseNode);
            }
        }

        /// <summary>
        /// Handles the main tool bar click
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void mainToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ToolBarButton button = e.Button;
            // Toolbar buttons carry the same tag strings as the matching menu items, so a button
            // and its menu item run the same case in HandleMenuClick.
            HandleMenuClick(button.Tag.ToString());
        }

        /// <summary>
        /// Handles the main menu click
        /// </summary>
        /// <param name="objSource">The event source</param>
        /// <param name="objArgs">The event arguments</param>
        private void mainMenu_MenuClick(object objSource, MenuItemEventArgs objArgs)
        {
            MenuItem mnuItem = objArgs.MenuItem;
            // The main menu uses the same Tag strings as the toolbar and the tree context menus,
            // so all three routes share one dispatcher. A parent item has no Tag and does nothing.
            HandleMenuClick(Convert.ToString(mnuItem.Tag));
        }

        /// <summary>
        /// Handles the tree view before expand node
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void trvObjects_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Children are filled when a node is about to expand, not in advance; this is what
            // later fills a node after Refresh or registration has reset it.
            PresentationLayer.Instance.FillNodeOnExpand(e.Node);
        }

        /// <summary>
        /// Handles the tree view node changed event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void trvObjects_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each change of selection lets PresentationLayer update the UI for the newly selected
            // node.
            PresentationLayer.Instance.UpdateUIOnNodeChanged(e.Node);
        }

        /// <summary>
        /// Handles the tree view context menu
        /// </summary>
        /// <param name="objSource">The event source</param>
        /// <param name="objArgs">The event arguments</param>
        private void trvObjects_MenuClick(object objSource, MenuItemEventArgs objArgs)
        {
            // The tree's context-menu clicks arrive here and go through the same dispatcher as the
            // main menu and toolbar.
            MenuItem mnuItem = objArgs.MenuItem;
            // a parent item or the blank item has no Tag and does nothing
            HandleMenuClick(Convert.ToString(mnuItem.Tag));
        }

        /// <summary>
        /// Handles the close procedure of a tab page
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void tabControl_CloseClick(object sender, EventArgs e)
        {
            // The selected tab is removed and the last remaining one is selected; for example,
            // closing any tab out of three leaves two and sets SelectedIndex to 1, while closing
            // the only tab sets no index.
            tabControl.TabPages.Remove(tabControl.SelectedItem);
            if (tabControl.TabPages.Count > 0)
                tabControl.SelectedIndex = tabControl.TabPages.Count - 1;

            // update ui of toggle buttons on tab changed
            PresentationLayer.Instance.UpdateUIOnTabChanged();
        }

        /// <summary>
        /// Handles the changed of selected tab page
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs runs the same UI update that Load and tab closing call directly.
            PresentationLayer.Instance.UpdateUIOnTabChanged();
        }

        /// <summary>
        /// Releases the resources used by the form
        /// </summary>
        /// <param name="disposing">A value indicating whether it is disposing</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and this
            // branch is skipped; the null check keeps Dispose from failing on it.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Auto generated code

        private SplitContainer splitContainer;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private SplitContainer splitContainer1;
        private ToolBarButton btnConnectDatabase;
        private ToolBarButton btnDisconnectDatabase;
        private MenuItem menuItem4;
        private MenuItem menuItem6;
        private MenuItem menuItem5;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem10;
        private MenuItem menuItem12;
        private MenuItem menuItem11;
        private MenuItem menuItem13;
        private MenuItem menuItem14;
        private MenuItem menuItem15;
        private MenuItem menuItem16;
        private MenuItem menuItem17;
        private MenuItem menuItem18;
        private ToolBarButton btnRegisterDatabase;
        private MenuItem menuItem19;
        private ToolBarButton btnUnregisterDatabase;
        private MenuItem menuItem20;
        private MenuItem menuItem21;
        private ToolBarButton separator1;
        private ToolBarButton btnNewQuery;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These fields are internal, unlike the rest, so other types in this assembly can reach
        /// the menus, tree, tabs and toolbar.
        /// </summary>
        internal MainMenu mainMenu;
        internal ContextMenu contextMenuTable;
        internal ContextMenu contextMenuView;
        internal ContextMenu contextMenuTables;
        internal ContextMenu contextMenuViews;
        internal ContextMenu contextMenuStoredProcedure;
        internal ContextMenu contextMenuStoredProcedures;
        internal ContextMenu contextMenuDatabases;
        internal ContextMenu contextMenuDatabase;
        internal TreeView trvObjects;
        internal TabControl tabControl;
        internal ToolBar mainToolBar;
        private MenuItem menuItemHelp;
        private MenuItem menuItem23;
        private MenuItem menuItem22;
        private MenuItem menuItem24;
        private MenuItem menuItem25;
        private MenuItem menuItem26;
        private MenuItem menuItem27;
        private MenuItem menuItem28;
        private MenuItem menuItem29;
        private MenuItem menuItem30;
        private MenuItem menuItem32;
        private MenuItem menuItem31;
        private MenuItem menuItem33;
        private MenuItem menuItem34;
        private MenuItem menuItem35;
        private MenuItem menuItem36;
        private MenuItem menuItem37;
        private MenuItem menuItem38;
        private MenuItem menuItem39;
        private MenuItem menuItem40;
        private MenuItem menuItem41;
        private MenuItem menuItem42;
        private MenuItem menuItem43;
        private MenuItem menuItem44;
        private MenuItem menuItem45;

        /// <summary>
        /// The constructor only builds the controls: a fixed horizontal split holds the toolbar in
        /// its top panel and, in its bottom panel, a vertical split with the tree on the left and
        /// the tab control on the right; the Load event then adds the main menu and fills the tree.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new SplitContainer();
            this.trvObjects = new TreeView();
            this.tabControl = new TabControl();
            this.mainMenu = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem18 = new MenuItem();
            this.menuItem19 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.menuItemHelp = new MenuItem();
            this.menuItem23 = new MenuItem();
            this.splitContainer1 = new SplitContainer();
            this.mainToolBar = new ToolBar();
            this.btnRegisterDatabase = new ToolBarButton();
            this.btnUnregisterDatabase = new ToolBarButton();
            this.btnConnectDatabase = new ToolBarButton();
            this.btnDisconnectDatabase = new ToolBarButton();
            this.separator1 = new ToolBarButton();
            this.btnNewQuery = new ToolBarButton();
            this.contextMenuTable = new ContextMenu();
            this.menuItem6 = new MenuItem();
            this.menuItem22 = new MenuItem();
            this.menuItem17 = new MenuItem();
            this.menuItem27 = new MenuItem();
            this.menuItem28 = new MenuItem();
            this.menuItem32 = new MenuItem();
            this.menuItem29 = new MenuItem();
            this.menuItem30 = new MenuItem();
            this.menuItem31 = new MenuItem();
            this.menuItem33 = new MenuItem();
            this.menuItem4 = new MenuItem();
            this.contextMenuView = new ContextMenu();
            this.menuItem5 = new MenuItem();
            this.menuItem24 = new MenuItem();
            this.menuItem7 = new MenuItem();
            this.menuItem41 = new MenuItem();
            this.menuItem42 = new MenuItem();
            this.contextMenuTables = new ContextMenu();
            this.menuItem8 = new MenuItem();
            this.menuItem34 = new MenuItem();
            this.contextMenuViews = new ContextMenu();
            this.menuItem9 = new MenuItem();
            this.menuItem35 = new MenuItem();
            this.contextMenuStoredProcedure = new ContextMenu();
            this.menuItem10 = new MenuItem();
            this.menuItem26 = new MenuItem();
            this.menuItem11 = new MenuItem();
            this.menuItem43 = new MenuItem();
            this.menuItem44 = new MenuItem();
            this.contextMenuStoredProcedures = new ContextMenu();
            this.menuItem12 = new MenuItem();
            this.menuItem36 = new MenuItem();
            this.contextMenuDatabases = new ContextMenu();
            this.menuItem13 = new MenuItem();
            this.contextMenuDatabase = new ContextMenu();
            this.menuItem21 = new MenuItem();
            this.menuItem20 = new MenuItem();
            this.menuItem14 = new MenuItem();
            this.menuItem15 = new MenuItem();
            this.menuItem25 = new MenuItem();
            this.menuItem16 = new MenuItem();
            this.menuItem37 = new MenuItem();
            this.menuItem38 = new MenuItem();
            this.menuItem39 = new MenuItem();
            this.menuItem40 = new MenuItem();
            this.menuItem45 = new MenuItem();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = AnchorStyles.None;
            this.splitContainer.BorderStyle = BorderStyle.None;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.DragTargets = new Component[0];
            this.splitContainer.FixedPanel = FixedPanel.None;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Vertical;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.trvObjects);
            this.splitContainer.Panel1.DragTargets = new Component[0];
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tabControl);
            this.splitContainer.Panel2.DragTargets = new Component[0];
            this.splitContainer.Size = new System.Drawing.Size(532, 285);
            this.splitContainer.SplitterDistance = 211;
            this.splitContainer.TabIndex = 0;
            // 
            // trvObjects
            // 
            this.trvObjects.Anchor = AnchorStyles.None;
            this.trvObjects.Dock = DockStyle.Fill;
            this.trvObjects.DragTargets = new Component[0];
            this.trvObjects.Location = new System.Drawing.Point(0, 0);
            this.trvObjects.Name = "trvObjects";
            this.trvObjects.Size = new System.Drawing.Size(211, 285);
            this.trvObjects.TabIndex = 0;
            this.trvObjects.MenuClick += new MenuEventHandler(this.trvObjects_MenuClick);
            this.trvObjects.AfterSelect += new TreeViewEventHandler(this.trvObjects_AfterSelect);
            this.trvObjects.BeforeExpand += new TreeViewCancelEventHandler(this.trvObjects_BeforeExpand);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.None;
            this.tabControl.Appearance = TabAppearance.Workspace;
            this.tabControl.CustomStyle = "Workspace";
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.DragTargets = new Component[0];
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = false;
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(317, 285);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.CloseClick += new System.EventHandler(this.tabControl_CloseClick);
            // 
            // mainMenu
            // 
            this.mainMenu.DragTargets = new Component[0];
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.MenuItems.AddRange(new MenuItem[] { this.menuItem1, this.menuItemHelp });
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(100, 22);
            this.mainMenu.MenuClick += new MenuEventHandler(this.mainMenu_MenuClick);
            // 
            // menuItem1
            // 
            this.menuItem1.DragTargets = new Component[0];
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new MenuItem[] {
                                                                 this.menuItem18,
                                                                 this.menuItem19,
                                                                 this.menuItem2,
                                                                 this.menuItem3});
            this.menuItem1.Text = "Database";
            // 
            // menuItem18
            // 
            this.menuItem18.DragTargets = new Component[0];
            this.menuItem18.Icon = new ImageResourceHandle("Add.gif");
            this.menuItem18.Index = 0;
            this.menuItem18.Tag = "RegisterDatabase";
            this.menuItem18.Text = "Register Database";
            // 
            // menuItem19
            // 
            this.menuItem19.DragTargets = new Component[0];
            this.menuItem19.Icon = new ImageResourceHandle("Delete.gif");
            this.menuItem19.Index = 1;
            this.menuItem19.Tag = "UnregisterDatabase";
            this.menuItem19.Text = "Unregister Database";
            // 
            // menuItem2
            // 
            this.menuItem2.DragTargets = new Component[0];
            this.menuItem2.Icon = new ImageResourceHandle("ConnectDatabase.gif");
            this.menuItem2.Index = 2;
            this.menuItem2.Tag = "ConnectDatabase";
            this.menuItem2.Text = "Connect Database";
            // 
            // menuItem3
            // 
            this.menuItem3.DragTargets = new Component[0];
            this.menuItem3.Icon = new ImageResourceHandle("DisconnectDatabase.gif");
            this.menuItem3.Index = 3;
            this.menuItem3.Tag = "DisconnectDatabase";
            this.menuItem3.Text = "Disconnect Database";
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DragTargets = new Component[0];
            this.menuItemHelp.Index = 1;
            this.menuItemHelp.MenuItems.AddRange(new MenuItem[] {
                                                                     this.menuItem23});
            this.menuItemHelp.Text = "Help";
            // 
            // menuItem23
            // 
            this.menuItem23.DragTargets = new Component[0];
            this.menuItem23.Index = 0;
            this.menuItem23.Tag = "About";
            this.menuItem23.Text = "About...";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.None;
            this.splitContainer1.BorderStyle = BorderStyle.None;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.DragTargets = new Component[0];
            this.splitContainer1.FixedPanel = FixedPanel.None;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mainToolBar);
            this.splitContainer1.Panel1.DragTargets = new Component[0];
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer);
            this.splitContainer1.Panel2.DragTargets = new Component[0];
            this.splitContainer1.Size = new System.Drawing.Size(532, 320);
            this.splitContainer1.SplitterDistance = 31;
            this.splitContainer1.TabIndex = 1;
            // 
            // mainToolBar
            // 
            this.mainToolBar.Anchor = AnchorStyles.None;
            this.mainToolBar.Appearance = ToolBarAppearance.Normal;
            this.mainToolBar.Buttons.AddRange(new ToolBarButton[] {
                                                                      this.btnRegisterDatabase,
                                                                      this.btnUnregisterDatabase,
                                                                      this.btnConnectDatabase,
                                                                      this.btnDisconnectDatabase,
                                                                      this.separator1,
                                                                      this.btnNewQuery});
            this.mainToolBar.Dock = DockStyle.Top;
            this.mainToolBar.DragHandle = true;
            this.mainToolBar.DragTargets = new Component[0];
            this.mainToolBar.DropDownArrows = false;
            this.mainToolBar.ImageList = null;
            this.mainToolBar.Location = new System.Drawing.Point(0, 0);
            this.mainToolBar.MenuHandle = true;
            this.mainToolBar.Name = "mainToolBar";
            this.mainToolBar.RightToLeft = false;
            this.mainToolBar.ShowToolTips = true;
            this.mainToolBar.TabIndex = 0;
            this.mainToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.mainToolBar_ButtonClick);
            // 
            // btnRegisterDatabase
            // 
            this.btnRegisterDatabase.CustomStyle = "";
            this.btnRegisterDatabase.DragTargets = new Component[0];
            this.btnRegisterDatabase.Image = new ImageResourceHandle("Add.gif");
            this.btnRegisterDatabase.ImageKey = null;
            this.btnRegisterDatabase.Name = "btnRegisterDatabase";
            this.btnRegisterDatabase.Pushed = true;
            this.btnRegisterDatabase.Size = 24;
            this.btnRegisterDatabase.Tag = "RegisterDatabase";
            this.btnRegisterDatabase.ToolTipText = "Register Database";
            // 
            // btnUnregisterDatabase
            // 
            this.btnUnregisterDatabase.CustomStyle = "";
            this.btnUnregisterDatabase.DragTargets = new Component[0];
            this.btnUnregisterDatabase.Image = new ImageResourceHandle("Delete.gif");
            this.btnUnregisterDatabase.ImageKey = null;
            this.btnUnregisterDatabase.Name = "btnUnregisterDatabase";
            this.btnUnregisterDatabase.Pushed = true;
            this.btnUnregisterDatabase.Size = 24;
            this.btnUnregisterDatabase.Tag = "UnregisterDatabase";
            this.btnUnregisterDatabase.ToolTipText = "Unregister Database";
            // 
            // btnConnectDatabase
            // 
            this.btnConnectDatabase.CustomStyle = "";
            this.btnConnectDatabase.DragTargets = new Component[0];
            this.btnConnectDatabase.Image = new ImageResourceHandle("ConnectDatabase.gif");
            this.btnConnectDatabase.ImageKey = null;
            this.btnConnectDatabase.Name = "btnConnectDatabase";
            this.btnConnectDatabase.Pushed = true;
            this.btnConnectDatabase.Size = 24;
            this.btnConnectDatabase.Tag = "ConnectDatabase";
            this.btnConnectDatabase.ToolTipText = "Connect Database";
            // 
            // btnDisconnectDatabase
            // 
            this.btnDisconnectDatabase.CustomStyle = "";
            this.btnDisconnectDatabase.DragTargets = new Component[0];
            this.btnDisconnectDatabase.Image = new ImageResourceHandle("DisconnectDatabase.gif");
            this.btnDisconnectDatabase.ImageKey = null;
            this.btnDisconnectDatabase.Name = "btnDisconnectDatabase";
            this.btnDisconnectDatabase.Pushed = true;
            this.btnDisconnectDatabase.Size = 24;
            this.btnDisconnectDatabase.Tag = "DisconnectDatabase";
            this.btnDisconnectDatabase.ToolTipText = "Disconnect Database";
            // 
            // separator1
            // 
            this.separator1.CustomStyle = "";
            this.separator1.DragTargets = new Component[0];
            this.separator1.ImageKey = null;
            this.separator1.Name = "separator1";
            this.separator1.Pushed = true;
            this.separator1.Size = 24;
            this.separator1.Style = ToolBarButtonStyle.Separator;
            this.separator1.ToolTipText = "";
            // 
            // btnNewQuery
            // 
            this.btnNewQuery.CustomStyle = "";
            this.btnNewQuery.DragTargets = new Component[0];
            this.btnNewQuery.Image = new ImageResourceHandle("NewQuery.gif");
            this.btnNewQuery.ImageKey = null;
            this.btnNewQuery.Name = "btnNewQuery";
            this.btnNewQuery.Pushed = true;
            this.btnNewQuery.Size = 24;
            this.btnNewQuery.Tag = "NewQuery";
            this.btnNewQuery.ToolTipText = "New Query";
            // 
            // contextMenuTable
            // 
            this.contextMenuTable.DragTargets = new Component[0];
            this.contextMenuTable.MenuItems.AddRange(new MenuItem[] {
                                                                        this.menuItem6,
                                                                        this.menuItem22,
                                                                        this.menuItem17,
                                                                        this.menuItem27,
                                                                        this.menuItem45});
            // 
            // menuItem6
            // 
            this.menuItem6.DragTargets = new Component[0];
            this.menuItem6.Icon = new ImageResourceHandle("Edit.gif");
            this.menuItem6.Index = 0;
            this.menuItem6.Tag = "EditTable";
            this.menuItem6.Text = "Edit Table";
            // 
            // menuItem22
            // 
            this.menuItem22.DragTargets = new Component[0];
            this.menuItem22.Icon = new ImageResourceHandle("Rename.gif");
            this.menuItem22.Index = 1;
            this.menuItem22.Tag = "RenameTable";
            this.menuItem22.Text = "Rename Table";
            // 
            // menuItem17
            // 
            this.menuItem17.DragTargets = new Component[0];
            this.menuItem17.Icon = new ImageResourceHandle("Delete.gif");
            this.menuItem17.Index = 2;
            this.menuItem17.Tag = "DeleteTable";
            this.menuItem17.Text = "Delete Table";
            // 
            // menuItem27
            // 
            this.menuItem27.DragTargets = new Component[0];
            this.menuItem27.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem27.Index = 3;
            this.menuItem27.MenuItems.AddRange(new MenuItem[] {
                                                                  this.menuItem28,
                                                                  this.menuItem32,
                                                                  this.menuItem29,
                                                                  this.menuItem30,
                                                                  this.menuItem31});
            this.menuItem27.Text = "Script...";
            // 
            // menuItem28
            // 
            this.menuItem28.DragTargets = new Component[0];
            this.menuItem28.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem28.Index = 0;
            this.menuItem28.Tag = "ScriptSelect";
            this.menuItem28.Text = "Select...";
            // 
            // menuItem32
            // 
            this.menuItem32.DragTargets = new Component[0];
            this.menuItem32.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem32.Index = 1;
            this.menuItem32.Tag = "ScriptSelectAll";
            this.menuItem32.Text = "Select All...";
            // 
            // menuItem29
            // 
            this.menuItem29.DragTargets = new Component[0];
            this.menuItem29.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem29.Index = 2;
            this.menuItem29.Tag = "ScriptInsert";
            this.menuItem29.Text = "Insert...";
            // 
            // menuItem30
            // 
            this.menuItem30.DragTargets = new Component[0];
            this.menuItem30.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem30.Index = 3;
            this.menuItem30.Tag = "ScriptUpdate";
            this.menuItem30.Text = "Update...";
            // 
            // menuItem31
            // 
            this.menuItem31.DragTargets = new Component[0];
            this.menuItem31.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem31.Index = 4;
            this.menuItem31.Tag = "ScriptDelete";
            this.menuItem31.Text = "Delete";
            // 
            // menuItem33
            // 
            this.menuItem33.DragTargets = new Component[0];
            // 
            // menuItem4
            // 
            this.menuItem4.DragTargets = new Component[0];
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "Edit";
            // 
            // contextMenuView
            // 
            this.contextMenuView.DragTargets = new Component[0];
            this.contextMenuView.MenuItems.AddRange(new MenuItem[] {
                                                                       this.menuItem5,
                                                                       this.menuItem24,
                                                                       this.menuItem7,
                                                                       this.menuItem41});
            // 
            // menuItem5
            // 
            this.menuItem5.DragTargets = new Component[0];
            this.menuItem5.Icon = new ImageResourceHandle("Edit.gif");
            this.menuItem5.Index = 0;
            this.menuItem5.Tag = "EditView";
            this.menuItem5.Text = "Edit View";
            // 
            // menuItem24
            // 
            this.menuItem24.DragTargets = new Component[0];
            this.menuItem24.Icon = new ImageResourceHandle("Rename.gif");
            this.menuItem24.Index = 1;
            this.menuItem24.Tag = "RenameView";
            this.menuItem24.Text = "Rename View";
            // 
            // menuItem7
            // 
            this.menuItem7.DragTargets = new Component[0];
            this.menuItem7.Icon = new ImageResourceHandle("Delete.gif");
            this.menuItem7.Index = 2;
            this.menuItem7.Tag = "DeleteView";
            this.menuItem7.Text = "Delete View";
            // 
            // menuItem41
            // 
            this.menuItem41.DragTargets = new Component[0];
            this.menuItem41.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem41.Index = 3;
            this.menuItem41.MenuItems.AddRange(new MenuItem[] {
                                                                  this.menuItem42});
            this.menuItem41.Text = "Script...";
            // 
            // menuItem42
            // 
            this.menuItem42.DragTargets = new Component[0];
            this.menuItem42.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem42.Tag = "ScriptSelectView";
            this.menuItem42.Text = "Select All...";
            // 
            // contextMenuTables
            // 
            this.contextMenuTables.DragTargets = new Component[0];
            this.contextMenuTables.MenuItems.AddRange(new MenuItem[] {
                                                                         this.menuItem8,
                                                                         this.menuItem34});
            // 
            // menuItem8
            // 
            this.menuItem8.DragTargets = new Component[0];
            this.menuItem8.Icon = new ImageResourceHandle("Add.gif");
            this.menuItem8.Tag = "AddTable";
            this.menuItem8.Text = "Add Table";
            // 
            // menuItem34
            // 
            this.menuItem34.DragTargets = new Component[0];
            this.menuItem34.Icon = new ImageResourceHandle("Refresh.gif");
            this.menuItem34.Tag = "RefreshTables";
            this.menuItem34.Text = "Refresh";
            // 
            // contextMenuViews
            // 
            this.contextMenuViews.DragTargets = new Component[0];
            this.contextMenuViews.MenuItems.AddRange(new MenuItem[] {
                                                                        this.menuItem9,
                                                                        this.menuItem35});
            // 
            // menuItem9
            // 
            this.menuItem9.DragTargets = new Component[0];
            this.menuItem9.Icon = new ImageResourceHandle("Add.gif");
            this.menuItem9.Tag = "AddView";
            this.menuItem9.Text = "Add View";
            // 
            // menuItem35
            // 
            this.menuItem35.DragTargets = new Component[0];
            this.menuItem35.Icon = new ImageResourceHandle("Refresh.gif");
            this.menuItem35.Tag = "RefreshViews";
            this.menuItem35.Text = "Refresh";
            // 
            // contextMenuStoredProcedure
            // 
            this.contextMenuStoredProcedure.DragTargets = new Component[0];
            this.contextMenuStoredProcedure.MenuItems.AddRange(new MenuItem[] {
                                                                                  this.menuItem10,
                                                                                  this.menuItem26,
                                                                                  this.menuItem11,
                                                                                  this.menuItem43});
            // 
            // menuItem10
            // 
            this.menuItem10.DragTargets = new Component[0];
            this.menuItem10.Icon = new ImageResourceHandle("Edit.gif");
            this.menuItem10.Index = 0;
            this.menuItem10.Tag = "EditStoredProcedure";
            this.menuItem10.Text = "Edit Stored Procedure";
            // 
            // menuItem26
            // 
            this.menuItem26.DragTargets = new Component[0];
            this.menuItem26.Icon = new ImageResourceHandle("Rename.gif");
            this.menuItem26.Index = 1;
            this.menuItem26.Tag = "RenameStoredProcedure";
            this.menuItem26.Text = "Rename Stored Procedure";
            // 
            // menuItem11
            // 
            this.menuItem11.DragTargets = new Component[0];
            this.menuItem11.Icon = new ImageResourceHandle("Delete.gif");
            this.menuItem11.Index = 2;
            this.menuItem11.Tag = "DeleteStoredProcedure";
            this.menuItem11.Text = "Delete Stored Procedure";
            // 
            // menuItem43
            // 
            this.menuItem43.DragTargets = new Component[0];
            this.menuItem43.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem43.Index = 3;
            this.menuItem43.MenuItems.AddRange(new MenuItem[] {
                                                                  this.menuItem44});
            this.menuItem43.Text = "Script...";
            // 
            // menuItem44
            // 
            this.menuItem44.DragTargets = new Component[0];
            this.menuItem44.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem44.Tag = "ScriptExecuteStoredProcedure";
            this.menuItem44.Text = "Execute...";
            // 
            // contextMenuStoredProcedures
            // 
            this.contextMenuStoredProcedures.DragTargets = new Component[0];
            this.contextMenuStoredProcedures.MenuItems.AddRange(new MenuItem[] {
                                                                                    this.menuItem12,
                                                                                    this.menuItem36});
            // 
            // menuItem12
            // 
            this.menuItem12.DragTargets = new Component[0];
            this.menuItem12.Icon = new ImageResourceHandle("Add.gif");
            this.menuItem12.Tag = "AddStoredProcedure";
            this.menuItem12.Text = "Add Stored Procedure";
            // 
            // menuItem36
            // 
            this.menuItem36.DragTargets = new Component[0];
            this.menuItem36.Icon = new ImageResourceHandle("Refresh.gif");
            this.menuItem36.Tag = "RefreshStoredProcedures";
            this.menuItem36.Text = "Refresh";
            // 
            // contextMenuDatabases
            // 
            this.contextMenuDatabases.DragTargets = new Component[0];
            this.contextMenuDatabases.MenuItems.AddRange(new MenuItem[] {
                                                                            this.menuItem13});
            // 
            // menuItem13
            // 
            this.menuItem13.DragTargets = new Component[0];
            this.menuItem13.Icon = new ImageResourceHandle("Add.gif");
            this.menuItem13.Tag = "RegisterDatabase";
            this.menuItem13.Text = "Register Database";
            // 
            // contextMenuDatabase
            // 
            this.contextMenuDatabase.DragTargets = new Component[0];
            this.contextMenuDatabase.MenuItems.AddRange(new MenuItem[] {
                                                                           this.menuItem21,
                                                                           this.menuItem20,
                                                                           this.menuItem14,
                                                                           this.menuItem15,
                                                                           this.menuItem25});
            // 
            // menuItem21
            // 
            this.menuItem21.DragTargets = new Component[0];
            this.menuItem21.Icon = new ImageResourceHandle("NewQuery.gif");
            this.menuItem21.Index = 0;
            this.menuItem21.Tag = "NewQuery";
            this.menuItem21.Text = "New Query";
            // 
            // menuItem20
            // 
            this.menuItem20.DragTargets = new Component[0];
            this.menuItem20.Icon = new ImageResourceHandle("Delete.gif");
            this.menuItem20.Index = 1;
            this.menuItem20.Tag = "UnregisterDatabase";
            this.menuItem20.Text = "Unregister Database";
            // 
            // menuItem14
            // 
            this.menuItem14.DragTargets = new Component[0];
            this.menuItem14.Icon = new ImageResourceHandle("ConnectDatabase.gif");
            this.menuItem14.Index = 2;
            this.menuItem14.Tag = "ConnectDatabase";
            this.menuItem14.Text = "Connect Database";
            // 
            // menuItem15
            // 
            this.menuItem15.DragTargets = new Component[0];
            this.menuItem15.Icon = new ImageResourceHandle("DisconnectDatabase.gif");
            this.menuItem15.Index = 3;
            this.menuItem15.Tag = "DisconnectDatabase";
            this.menuItem15.Text = "Disconnect Database";
            // 
            // menuItem25
            // 
            this.menuItem25.DragTargets = new Component[0];
            this.menuItem25.Icon = new ImageResourceHandle("Refresh.gif");
            this.menuItem25.Index = 4;
            this.menuItem25.Tag = "Refresh";
            this.menuItem25.Text = "Refresh";
            // 
            // menuItem16
            // 
            this.menuItem16.DragTargets = new Component[0];
            this.menuItem16.Text = "Delete Table";
            // 
            // menuItem37
            // 
            this.menuItem37.DragTargets = new Component[0];
            this.menuItem37.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem37.Index = 3;
            this.menuItem37.MenuItems.AddRange(new MenuItem[] {
                                                                  this.menuItem38});
            this.menuItem37.Text = "Script...";
            // 
            // menuItem38
            // 
            this.menuItem38.DragTargets = new Component[0];
            this.menuItem38.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem38.Tag = "SelectView";
            this.menuItem38.Text = "Select All...";
            // 
            // menuItem39
            // 
            this.menuItem39.DragTargets = new Component[0];
            this.menuItem39.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem39.Index = 3;
            this.menuItem39.MenuItems.AddRange(new MenuItem[] {
                                                                  this.menuItem40});
            this.menuItem39.Text = "Script...";
            // 
            // menuItem40
            // 
            this.menuItem40.DragTargets = new Component[0];
            this.menuItem40.Icon = new ImageResourceHandle("Script.gif");
            this.menuItem40.Tag = "ExecuteStoredProcedure";
            this.menuItem40.Text = "Execute...";
            // 
            // menuItem45
            // 
            this.menuItem45.DragTargets = new Component[0];
            this.menuItem45.Text = " ";
            // 
            // MainForm
            // 
            this.Controls.Add(this.splitContainer1);
            this.Location = new System.Drawing.Point(15, 15);
            this.Size = new System.Drawing.Size(532, 320);
            this.Text = "VisualDB";
            this.Load += new EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
