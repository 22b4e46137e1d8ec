using System;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using VisualDB.DAL;
using VisualDB.Entities;
using VisualDB.Helpers;

namespace VisualDB
{
    /// <summary>
    /// Fills and updates the main form: the tree of registered databases (root "Databases" >
    /// database nodes, whose Tag is the IDatabaseDAL > folders Tables, Views and Stored
    /// Procedures > object nodes, whose Tag is the entity) and the tabs.
    /// </summary>
    public class PresentationLayer
    {
        #region Locals

        private const string TablesFolder = "Tables";
        private const string ViewsFolder = "Views";
        private const string StoredProceduresFolder = "StoredProcedures";

        private static PresentationLayer _instance;

        private MainForm _mainForm;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static PresentationLayer Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PresentationLayer();
                return _instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the main form that the other methods fill and update.
        /// </summary>
        public void SetMainForm(MainForm mainForm)
        {
            _mainForm = mainForm;
        }

        /// <summary>
        /// Fills the tree view with the root node and one node per registered database.
        /// </summary>
        public void FillTreeViewDatabaseObjects()
        {
            TreeView tree = _mainForm.trvObjects;
            tree.Nodes.Clear();
            TreeNode rootNode = new TreeNode("Databases");
            tree.Nodes.Add(rootNode);
            foreach (DatabaseEntity database in ConfigurationHelper.Instance.GetRegisteredDatabases())
            {
                TreeNode databaseNode = new TreeNode(database.Name)
                {
                    Image = new ImageResourceHandle("DatabaseDisconnected.gif"),
                    Tag = DALFactory.GetDatabaseDAL(database)
                };
                // loaded on first expand
                databaseNode.HasNodes = true;
                databaseNode.Loaded = false;
                rootNode.Nodes.Add(databaseNode);
            }
            rootNode.Expand();
            tree.SelectedNode = rootNode;
        }

        /// <summary>
        /// Updates the tool bar when another tab is selected.
        /// </summary>
        public void UpdateUIOnTabChanged()
        {
            UpdateUIOnNodeChanged(_mainForm.trvObjects.SelectedNode);
        }

        /// <summary>
        /// Gives the tree the context menu of the selected node's kind and enables the tool bar
        /// buttons that apply to it.
        /// </summary>
        public void UpdateUIOnNodeChanged(TreeNode node)
        {
            ContextMenu contextMenu = null;
            if (node != null)
            {
                if (node.Parent == null)
                    contextMenu = _mainForm.contextMenuDatabases;
                else if (node.Tag is IDatabaseDAL)
                    contextMenu = _mainForm.contextMenuDatabase;
                else if (TablesFolder.Equals(node.Tag))
                    contextMenu = _mainForm.contextMenuTables;
                else if (ViewsFolder.Equals(node.Tag))
                    contextMenu = _mainForm.contextMenuViews;
                else if (StoredProceduresFolder.Equals(node.Tag))
                    contextMenu = _mainForm.contextMenuStoredProcedures;
                else if (node.Tag is TableEntity)
                    contextMenu = _mainForm.contextMenuTable;
                else if (node.Tag is ViewEntity)
                    contextMenu = _mainForm.contextMenuView;
                else if (node.Tag is StoredProcedureEntity)
                    contextMenu = _mainForm.contextMenuStoredProcedure;
            }
            _mainForm.trvObjects.ContextMenu = contextMenu;

            TreeNode databaseNode = GetDatabaseNode(node);
            bool opened = databaseNode != null && ((IDatabaseDAL)databaseNode.Tag).IsOpened;
            foreach (ToolBarButton button in _mainForm.mainToolBar.Buttons)
            {
                switch (Convert.ToString(button.Tag))
                {
                    case "UnregisterDatabase":
                        button.Enabled = node != null && node == databaseNode;
                        break;
                    case "ConnectDatabase":
                        button.Enabled = databaseNode != null && !opened;
                        break;
                    case "DisconnectDatabase":
                        button.Enabled = opened;
                        break;
                    case "NewQuery":
                        button.Enabled = databaseNode != null;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the database of the node and shows its Tables, Views and Stored Procedures
        /// folders, each loaded on its first expand.
        /// </summary>
        /// <param name="node">The database node or a node below it</param>
        /// <param name="expandNode">Whether to expand the database node afterwards</param>
        public void ConnectDatabase(TreeNode node, bool expandNode)
        {
            TreeNode databaseNode = GetDatabaseNode(node);
            if (databaseNode == null)
                return;
            IDatabaseDAL databaseDAL = (IDatabaseDAL)databaseNode.Tag;
            try
            {
                if (!databaseDAL.IsOpened)
                    databaseDAL.Open();
            }
            catch (Exception ex)
            {
                databaseNode.HasNodes = true;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            databaseNode.Image = new ImageResourceHandle("DatabaseConnected.gif");
            databaseNode.Nodes.Clear();
            AddFolderNode(databaseNode, "Tables", TablesFolder);
            AddFolderNode(databaseNode, "Views", ViewsFolder);
            AddFolderNode(databaseNode, "Stored Procedures", StoredProceduresFolder);
            databaseNode.Loaded = true;
            if (expandNode)
                databaseNode.Expand();
            UpdateUIOnNodeChanged(_mainForm.trvObjects.SelectedNode);
        }

        /// <summary>
        /// Closes the database of the node; its node goes back to closed, to be loaded again on
        /// the next expand.
        /// </summary>
        public void DisconnectDatabase(TreeNode node)
        {
            TreeNode databaseNode = GetDatabaseNode(node);
            if (databaseNode == null)
                return;
            IDatabaseDAL databaseDAL = (IDatabaseDAL)databaseNode.Tag;
            if (databaseDAL.IsOpened)
                databaseDAL.Close();
            databaseNode.Image = new ImageResourceHandle("DatabaseDisconnected.gif");
            databaseNode.Collapse();
            databaseNode.Nodes.Clear();
            databaseNode.Loaded = false;
            databaseNode.HasNodes = true;
            _mainForm.trvObjects.SelectedNode = databaseNode;
            UpdateUIOnNodeChanged(databaseNode);
        }

        /// <summary>
        /// Loads a node that is not loaded yet when it is expanded: a database node connects, a
        /// folder lists its objects.
        /// </summary>
        public void FillNodeOnExpand(TreeNode node)
        {
            if (node.Loaded)
                return;
            if (node.Tag is IDatabaseDAL)
                ConnectDatabase(node, false);
            else if (node.Tag is string)
                FillFolderNode(node);
        }

        /// <summary>
        /// Opens an empty query tab for the database of the selected node.
        /// </summary>
        public void NewQuery()
        {
            TreeNode databaseNode = GetDatabaseNode(_mainForm.trvObjects.SelectedNode);
            if (databaseNode == null)
                return;
            if (!((IDatabaseDAL)databaseNode.Tag).IsOpened)
                ConnectDatabase(databaseNode, false);
            AddQueryTab((IDatabaseDAL)databaseNode.Tag, "");
        }

        /// <summary>
        /// Opens a query tab holding the script of the given type for the selected node.
        /// </summary>
        public void NewQueryGenerateScript(ScriptType scriptType)
        {
            TreeNode node = _mainForm.trvObjects.SelectedNode;
            IDatabaseDAL databaseDAL = (IDatabaseDAL)GetDatabaseNode(node).Tag;
            string script;
            switch (scriptType)
            {
                case ScriptType.NewView:
                    script = databaseDAL.GenerateScriptAddEditView(new ViewEntity { Name = "NewView" }, true);
                    break;
                case ScriptType.EditView:
                    script = databaseDAL.GenerateScriptAddEditView((ViewEntity)node.Tag, false);
                    break;
                case ScriptType.SelectView:
                    script = databaseDAL.GenerateScriptSelectView((ViewEntity)node.Tag);
                    break;
                case ScriptType.NewStoredProcedure:
                    script = databaseDAL.GenerateScriptAddEditStoredProcedure(new StoredProcedureEntity { Name = "NewStoredProcedure" }, true);
                    break;
                case ScriptType.EditStoredProcedure:
                    script = databaseDAL.GenerateScriptAddEditStoredProcedure((StoredProcedureEntity)node.Tag, false);
                    break;
                case ScriptType.ExecuteStoredProcedure:
                    script = databaseDAL.GenerateScriptExecuteStoredProcedure((StoredProcedureEntity)node.Tag);
                    break;
                default:
                    script = databaseDAL.GenerateScriptTable(scriptType, (TableEntity)node.Tag);
                    break;
            }
            AddQueryTab(databaseDAL, script);
        }

        /// <summary>
        /// Shows the script in the preview, where it is run; once it has run, the database's
        /// loaded folders are listed again. Returns the preview, whose Closed tells the caller
        /// whether the script ran.
        /// </summary>
        public PreviewQueryForm ExecuteQuery(IDatabaseDAL databaseDAL, string query)
        {
            PreviewQueryForm previewQueryForm = new PreviewQueryForm(databaseDAL, query);
            previewQueryForm.Closed += new EventHandler(previewQueryForm_Closed);
            previewQueryForm.ShowDialog(_mainForm);
            return previewQueryForm;
        }

        public void RenameTable(IDatabaseDAL databaseDAL, string oldName, string newName)
        {
            ExecuteQuery(databaseDAL, databaseDAL.RenameTable(oldName, newName));
        }

        public void RenameView(IDatabaseDAL databaseDAL, string oldName, string newName)
        {
            ExecuteQuery(databaseDAL, databaseDAL.RenameView(oldName, newName));
        }

        public void RenameStoredProcedure(IDatabaseDAL databaseDAL, string oldName, string newName)
        {
            ExecuteQuery(databaseDAL, databaseDAL.RenameStoredProcedure(oldName, newName));
        }

        public void DeleteTable(IDatabaseDAL databaseDAL, TableEntity table)
        {
            ExecuteQuery(databaseDAL, databaseDAL.DeleteTable(table));
        }

        public void DeleteView(IDatabaseDAL databaseDAL, ViewEntity view)
        {
            ExecuteQuery(databaseDAL, databaseDAL.DeleteView(view));
        }

        public void DeleteStoredProcedure(IDatabaseDAL databaseDAL, StoredProcedureEntity storedProcedure)
        {
            ExecuteQuery(databaseDAL, databaseDAL.DeleteStoredProcedure(storedProcedure));
        }

        #endregion

        #region Private Methods

        private void previewQueryForm_Closed(object sender, EventArgs e)
        {
            PreviewQueryForm previewQueryForm = (PreviewQueryForm)sender;
            if (previewQueryForm.DialogResult != DialogResult.OK)
                return;
            foreach (TreeNode databaseNode in _mainForm.trvObjects.Nodes[0].Nodes)
            {
                if (databaseNode.Tag != previewQueryForm.DatabaseDAL)
                    continue;
                foreach (TreeNode folderNode in databaseNode.Nodes)
                {
                    if (folderNode.Loaded)
                        FillFolderNode(folderNode);
                }
            }
        }

        /// <summary>
        /// The database node of a node: the node itself or the one above it whose Tag is the
        /// IDatabaseDAL; null for the root.
        /// </summary>
        private static TreeNode GetDatabaseNode(TreeNode node)
        {
            while (node != null && !(node.Tag is IDatabaseDAL))
                node = (TreeNode)node.Parent;
            return node;
        }

        private static void AddFolderNode(TreeNode databaseNode, string text, string folder)
        {
            TreeNode folderNode = new TreeNode(text) { Tag = folder };
            folderNode.HasNodes = true;
            folderNode.Loaded = false;
            databaseNode.Nodes.Add(folderNode);
        }

        private static void FillFolderNode(TreeNode folderNode)
        {
            IDatabaseDAL databaseDAL = (IDatabaseDAL)folderNode.Parent.Tag;
            folderNode.Nodes.Clear();
            switch ((string)folderNode.Tag)
            {
                case TablesFolder:
                    foreach (TableEntity table in databaseDAL.GetTables())
                        folderNode.Nodes.Add(new TreeNode(table.Name) { Tag = table });
                    break;
                case ViewsFolder:
                    foreach (ViewEntity view in databaseDAL.GetViews())
                        folderNode.Nodes.Add(new TreeNode(view.Name) { Tag = view });
                    break;
                case StoredProceduresFolder:
                    foreach (StoredProcedureEntity storedProcedure in databaseDAL.GetStoredProcedures())
                        folderNode.Nodes.Add(new TreeNode(storedProcedure.Name) { Tag = storedProcedure });
                    break;
            }
            folderNode.Loaded = true;
        }

        private void AddQueryTab(IDatabaseDAL databaseDAL, string query)
        {
            TabPage tabPage = new TabPage(string.Format("Query '{0}'", databaseDAL.DatabaseEntity.DatabaseName));
            QueryUC queryUC = new QueryUC(databaseDAL, query);
            queryUC.Dock = DockStyle.Fill;
            tabPage.Controls.Add(queryUC);
            _mainForm.tabControl.SelectedIndex = _mainForm.tabControl.TabPages.Add(tabPage);
        }

        #endregion
    }
}
