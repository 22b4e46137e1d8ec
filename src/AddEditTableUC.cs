/*
 * Lets the user edit a table's column list in a grid and turns the edits into a script that is run
 * against the database. When the control loads in Edit mode, it fetches the table's columns from
 * the DAL, keeps them as the original list and binds them to the grid. In Add mode the original
 * list starts empty. Saving reads the grid rows back into column entities and hands both lists to
 * the DAL, which builds the SQL. In Add mode a name dialog comes first. When the query form closes
 * with OK, the control switches to Edit mode and reloads, so the next save compares against what
 * was just saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Forms;
using VisualDB.DAL;
using VisualDB.Entities;
using VisualDB.Helpers;
using Component = Gizmox.WebGUI.Forms.Component;

namespace VisualDB
{
    public class AddEditTableUC : UserControl
    {
        private IDatabaseDAL _databaseDAL;
        private TableEntity _table;
        private AddEditMode _addEditMode;
        /// <summary>
        /// Baseline the DAL compares the grid against on save. It is empty in Add mode and is
        /// replaced on each load.
        /// </summary>
        private List<ColumnEntity> _originalColumns;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewCheckBoxColumn AllowNulls;
        private DataGridViewCheckBoxColumn PrimaryKey;
        private DataGridViewTextBoxColumn ColumnType;
        private ToolBar toolBar;
        private ToolBarButton btnSaveTable;
        private DataGridView grdColumns;
        private DataGridViewTextBoxColumn Id;
        private ToolBarButton btnDeleteColumn;
        private IContainer components = null;

        public AddEditTableUC(IDatabaseDAL databaseDAL, TableEntity table, AddEditMode addEditMode)
        {
            this.InitializeComponent();
            this._databaseDAL = databaseDAL;
            this._table = table;
            this._addEditMode = addEditMode;
        }

        /// <summary>
        /// Also called from preview_Closed to reload after a successful save. With
        /// AutoGenerateColumns off, only the designer's columns show, and they are filled through
        /// their DataPropertyName.
        /// </summary>
        private void AddEditTableUC_Load(object sender, EventArgs e)
        {
            this.grdColumns.AutoGenerateColumns = false;
            if (this._addEditMode == AddEditMode.Edit)
            {
                this._originalColumns = this._databaseDAL.GetColumns(this._table);
                DataTable dataTableFromArray = UtilityHelper.GetDataTableFromArray(this._originalColumns.ToArray());
                this.grdColumns.DataSource = dataTableFromArray;
            }
            else
                this._originalColumns = new List<ColumnEntity>();
        }

        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            switch (e.Button.Tag.ToString())
            {
                case "DeleteColumn":
                    // Rows are gathered first and removed after the loop, so a row with several
                    // selected cells is removed only once.
                    List<DataGridViewRow> tableRows = new List<DataGridViewRow>();
                    foreach (DataGridViewCell selectedCell in this.grdColumns.SelectedCells)
                    {
                        DataGridViewRow row = this.grdColumns.Rows[selectedCell.RowIndex];
                        if (!tableRows.Contains(row))
                            tableRows.Add(row);
                    }
                    foreach (DataGridViewRow current in tableRows)
                        this.grdColumns.Rows.Remove(current);
                    break;
                case "SaveTable":
                    // In Add mode the save is deferred to rename_Closed, which runs only after the
                    // user confirms a name.
                    if (this._addEditMode == AddEditMode.Add)
                    {
                        RenameForm renameForm = new RenameForm("Save Table", RenameType.Table, this._table.Name);
                        renameForm.Closed += new EventHandler(this.rename_Closed);
                        renameForm.ShowDialog(this.Form);
                        break;
                    }
                    this.SaveTable();
                    break;
            }
        }

        private void SaveTable()
        {
            bool isAdd = this._addEditMode == AddEditMode.Add;
            List<ColumnEntity> currentColumns = this.GetCurrentColumns();
            // In Add mode the original list is empty, so every grid row counts as a new column.
            string sql = this._databaseDAL.SaveTable(isAdd, this._table, this._originalColumns, currentColumns);
            PresentationLayer.Instance.ExecuteQuery(this._databaseDAL, sql).Closed += new EventHandler(this.preview_Closed);
        }

        private void preview_Closed(object sender, EventArgs e)
        {
            // Once the script has run, the table is edited as it now stands, so a second save
            // compares with the saved columns.
            if (((PreviewQueryForm)sender).DialogResult != DialogResult.OK)
                return;
            this._addEditMode = AddEditMode.Edit;
            this.AddEditTableUC_Load(this, EventArgs.Empty);
        }

        private void rename_Closed(object sender, EventArgs e)
        {
            RenameForm renameForm = (RenameForm)sender;
            // A cancelled dialog leaves the table name unchanged and saves nothing.
            if (renameForm.DialogResult != DialogResult.OK)
                return;
            this._table.Name = renameForm.NewName;
            this.SaveTable();
        }

        private List<ColumnEntity> GetCurrentColumns()
        {
            List<ColumnEntity> columnEntityList = new List<ColumnEntity>();
            foreach (DataGridViewRow row in this.grdColumns.Rows)
            {
                // A row with no column name, such as the grid's new-row placeholder, is skipped;
                // the named rows after it still count.
                if (row.Cells["ColumnName"].Value == null)
                    continue;
                ColumnEntity columnEntity = new ColumnEntity();
                // A row without an Id, such as one the user has just typed, gets a fresh GUID. A
                // loaded row keeps the Id it came with from _originalColumns.
                columnEntity.Id = string.IsNullOrEmpty(row.Cells["Id"].Value as string) ? Guid.NewGuid().ToString() : Convert.ToString(row.Cells["Id"].Value);
                columnEntity.Name = Convert.ToString(row.Cells["ColumnName"].Value);
                columnEntity.Type = Convert.ToString(row.Cells["ColumnType"].Value);
                // Checkbox cells may hold null or a non-bool value, so the values go through the
                // helper rather than a direct cast.
                columnEntity.AllowNulls = UtilityHelper.ConvertToBool(row.Cells["AllowNulls"].Value);
                columnEntity.PrimaryKey = UtilityHelper.ConvertToBool(row.Cells["PrimaryKey"].Value);
                columnEntityList.Add(columnEntity);
            }
            return columnEntityList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Name values given to the grid columns here are the keys that GetCurrentColumns reads
        /// cells by. The button Tags are the strings that toolBar_ButtonClick switches on.
        /// </summary>
        private void InitializeComponent()
        {
            ImageResourceHandle imageResourceHandle1 = new ImageResourceHandle();
            ImageResourceHandle imageResourceHandle2 = new ImageResourceHandle();
            this.grdColumns = new DataGridView();
            this.Id = new DataGridViewTextBoxColumn();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnType = new DataGridViewTextBoxColumn();
            this.AllowNulls = new DataGridViewCheckBoxColumn();
            this.PrimaryKey = new DataGridViewCheckBoxColumn();
            this.dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.toolBar = new ToolBar();
            this.btnSaveTable = new ToolBarButton();
            this.btnDeleteColumn = new ToolBarButton();
            ((ISupportInitialize)this.grdColumns).BeginInit();
            this.SuspendLayout();
            this.grdColumns.Anchor = AnchorStyles.None;
            this.grdColumns.Columns.AddRange(new DataGridViewColumn[] { this.Id, this.ColumnName, this.ColumnType, this.AllowNulls, this.PrimaryKey });
            this.grdColumns.Dock = DockStyle.Fill;
            this.grdColumns.DragTargets = new Component[0];
            this.grdColumns.Location = new Point(0, 0);
            this.grdColumns.Name = "grdColumns";
            this.grdColumns.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdColumns.Size = new Size(1013, 402);
            this.grdColumns.TabIndex = 2;
            this.grdColumns.TotalItems = 1;
            this.Id.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Id.DataPropertyName = "Id";
            this.Id.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.Id.HeaderText = " ";
            this.Id.MaxInputLength = -1;
            this.Id.Name = "Id";
            this.Id.Resizable = DataGridViewTriState.True;
            this.Id.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Id.Visible = false;
            this.Id.Width = 100;
            this.ColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnName.DataPropertyName = "Name";
            this.ColumnName.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.ColumnName.HeaderText = "Column Name";
            this.ColumnName.MaxInputLength = -1;
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.Resizable = DataGridViewTriState.True;
            this.ColumnName.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ColumnName.Width = 100;
            this.ColumnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnType.DataPropertyName = "Type";
            this.ColumnType.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.ColumnType.HeaderText = "Type";
            this.ColumnType.MaxInputLength = -1;
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.Resizable = DataGridViewTriState.True;
            this.ColumnType.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ColumnType.Width = 100;
            this.AllowNulls.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.AllowNulls.DataPropertyName = "AllowNulls";
            this.AllowNulls.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.AllowNulls.FlatStyle = FlatStyle.System;
            this.AllowNulls.HeaderText = "Allow Nulls";
            this.AllowNulls.Name = "AllowNulls";
            this.AllowNulls.Resizable = DataGridViewTriState.True;
            this.AllowNulls.SortMode = DataGridViewColumnSortMode.Automatic;
            this.AllowNulls.Width = 100;
            this.PrimaryKey.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.PrimaryKey.DataPropertyName = "PrimaryKey";
            this.PrimaryKey.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.PrimaryKey.FlatStyle = FlatStyle.System;
            this.PrimaryKey.HeaderText = "Primary Key";
            this.PrimaryKey.Name = "PrimaryKey";
            this.PrimaryKey.Resizable = DataGridViewTriState.True;
            this.PrimaryKey.SortMode = DataGridViewColumnSortMode.Automatic;
            this.PrimaryKey.Width = 100;
            this.dataGridViewComboBoxColumn1.AutoComplete = false;
            this.dataGridViewComboBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewComboBoxColumn1.DataPropertyName = "Type";
            this.dataGridViewComboBoxColumn1.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.dataGridViewComboBoxColumn1.DisplayMember = null;
            this.dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.dataGridViewComboBoxColumn1.DropDownWidth = -1;
            this.dataGridViewComboBoxColumn1.FlatStyle = FlatStyle.System;
            this.dataGridViewComboBoxColumn1.HeaderText = "ColumnType";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn1.Width = 100;
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "AllowNull";
            this.dataGridViewCheckBoxColumn1.DefaultHeaderCellType = typeof(DataGridViewColumnHeaderCell);
            this.dataGridViewCheckBoxColumn1.FlatStyle = FlatStyle.System;
            this.dataGridViewCheckBoxColumn1.HeaderText = "Allow Nulls";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn1.Width = 100;
            this.toolBar.Anchor = AnchorStyles.None;
            this.toolBar.Appearance = ToolBarAppearance.Normal;
            this.toolBar.Buttons.AddRange(new ToolBarButton[] { this.btnDeleteColumn, this.btnSaveTable });
            this.toolBar.Dock = DockStyle.Top;
            this.toolBar.DragHandle = true;
            this.toolBar.DragTargets = new Component[0];
            this.toolBar.DropDownArrows = false;
            this.toolBar.ImageList = null;
            this.toolBar.Location = new Point(0, 0);
            this.toolBar.MenuHandle = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.RightToLeft = false;
            this.toolBar.ShowToolTips = true;
            this.toolBar.TabIndex = 1;
            this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            this.btnSaveTable.CustomStyle = "";
            this.btnSaveTable.DragTargets = new Component[0];
            imageResourceHandle1.File = "Save.gif";
            this.btnSaveTable.Image = imageResourceHandle1;
            this.btnSaveTable.ImageKey = null;
            this.btnSaveTable.Name = "btnSaveTable";
            this.btnSaveTable.Pushed = true;
            this.btnSaveTable.Size = 24;
            this.btnSaveTable.Tag = "SaveTable";
            this.btnSaveTable.ToolTipText = "Save Table";
            this.btnDeleteColumn.CustomStyle = "";
            this.btnDeleteColumn.DragTargets = new Component[0];
            imageResourceHandle2.File = "Delete.gif";
            this.btnDeleteColumn.Image = imageResourceHandle2;
            this.btnDeleteColumn.ImageKey = null;
            this.btnDeleteColumn.Name = "btnDeleteColumn";
            this.btnDeleteColumn.Pushed = true;
            this.btnDeleteColumn.Size = 24;
            this.btnDeleteColumn.Tag = "DeleteColumn";
            this.btnDeleteColumn.ToolTipText = "Delete Column";
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.grdColumns);
            this.Location = new Point(15, 15);
            this.Size = new Size(1013, 402);
            this.Text = "AddEditUC";
            this.Load += new EventHandler(this.AddEditTableUC_Load);
            ((ISupportInitialize)this.grdColumns).EndInit();
            this.ResumeLayout(false);
        }
    }
}
