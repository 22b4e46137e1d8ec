// Stand-in for Visual WebGUI's data grid (Visual WebGUI is served by no registry), over
// System.Windows.Forms' DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SWF = System.Windows.Forms;

namespace Gizmox.WebGUI.Forms
{
    public class DataGridViewColumnHeaderCell : SWF.DataGridViewColumnHeaderCell
    {
    }

    /// <summary>A column of the grid: each column type below is one.</summary>
    public interface DataGridViewColumn
    {
    }

    public class DataGridViewTextBoxColumn : SWF.DataGridViewTextBoxColumn, DataGridViewColumn
    {
        /// <summary>The longest text a cell takes; -1 for no limit.</summary>
        public new int MaxInputLength
        {
            get { return base.MaxInputLength; }
            set { base.MaxInputLength = value < 0 ? int.MaxValue : value; }
        }

        public new DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return (DataGridViewAutoSizeColumnMode)base.AutoSizeMode; }
            set { base.AutoSizeMode = (SWF.DataGridViewAutoSizeColumnMode)value; }
        }

        public new DataGridViewTriState Resizable
        {
            get { return (DataGridViewTriState)base.Resizable; }
            set { base.Resizable = (SWF.DataGridViewTriState)value; }
        }

        public new DataGridViewColumnSortMode SortMode
        {
            get { return (DataGridViewColumnSortMode)base.SortMode; }
            set { base.SortMode = (SWF.DataGridViewColumnSortMode)value; }
        }
    }

    public class DataGridViewCheckBoxColumn : SWF.DataGridViewCheckBoxColumn, DataGridViewColumn
    {
        public new DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return (DataGridViewAutoSizeColumnMode)base.AutoSizeMode; }
            set { base.AutoSizeMode = (SWF.DataGridViewAutoSizeColumnMode)value; }
        }

        public new DataGridViewTriState Resizable
        {
            get { return (DataGridViewTriState)base.Resizable; }
            set { base.Resizable = (SWF.DataGridViewTriState)value; }
        }

        public new DataGridViewColumnSortMode SortMode
        {
            get { return (DataGridViewColumnSortMode)base.SortMode; }
            set { base.SortMode = (SWF.DataGridViewColumnSortMode)value; }
        }

        public new FlatStyle FlatStyle
        {
            get { return (FlatStyle)base.FlatStyle; }
            set { base.FlatStyle = (SWF.FlatStyle)value; }
        }
    }

    public class DataGridViewComboBoxColumn : SWF.DataGridViewComboBoxColumn, DataGridViewColumn
    {
        /// <summary>
        /// AutoComplete is only stored here and reaches no cell editor, unlike the public column,
        /// where it makes typed text match an item of the list.
        /// </summary>
        public new bool AutoComplete { get; set; }

        /// <summary>The width of the drop-down list; -1 for the column's width.</summary>
        public new int DropDownWidth
        {
            get { return base.DropDownWidth; }
            set { base.DropDownWidth = value < 1 ? 1 : value; }
        }

        public new DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return (DataGridViewAutoSizeColumnMode)base.AutoSizeMode; }
            set { base.AutoSizeMode = (SWF.DataGridViewAutoSizeColumnMode)value; }
        }

        public new DataGridViewTriState Resizable
        {
            get { return (DataGridViewTriState)base.Resizable; }
            set { base.Resizable = (SWF.DataGridViewTriState)value; }
        }

        public new DataGridViewColumnSortMode SortMode
        {
            get { return (DataGridViewColumnSortMode)base.SortMode; }
            set { base.SortMode = (SWF.DataGridViewColumnSortMode)value; }
        }

        public new FlatStyle FlatStyle
        {
            get { return (FlatStyle)base.FlatStyle; }
            set { base.FlatStyle = (SWF.FlatStyle)value; }
        }

        public new DataGridViewComboBoxDisplayStyle DisplayStyle
        {
            get { return (DataGridViewComboBoxDisplayStyle)base.DisplayStyle; }
            set { base.DisplayStyle = (SWF.DataGridViewComboBoxDisplayStyle)value; }
        }
    }

    /// <summary>A cell of the grid, as SelectedCells gives it.</summary>
    public class DataGridViewCell
    {
        /// <summary>
        /// Only the row index of the WinForms cell is kept, unlike the public cell, which also
        /// gives its value and its column.
        /// </summary>
        internal DataGridViewCell(SWF.DataGridViewCell cell)
        {
            RowIndex = cell.RowIndex;
        }

        public int RowIndex { get; private set; }
    }

    /// <summary>A row of the grid.</summary>
    public class DataGridViewRow
    {
        internal readonly SWF.DataGridViewRow Row;

        internal DataGridViewRow(SWF.DataGridViewRow row)
        {
            Row = row;
        }

        public SWF.DataGridViewCellCollection Cells
        {
            get { return Row.Cells; }
        }

        public override bool Equals(object obj)
        {
            DataGridViewRow other = obj as DataGridViewRow;
            return other != null && other.Row == Row;
        }

        public override int GetHashCode()
        {
            return Row.GetHashCode();
        }
    }

    public class DataGridView : SWF.DataGridView
    {
        /// <summary>
        /// DragTargets is only stored and changes nothing in this stub, unlike Visual WebGUI, where
        /// it names the controls that a drag may be dropped on.
        /// </summary>
        public Component[] DragTargets { get; set; }

        public int TotalItems { get; set; }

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

        public new DataGridViewSelectionMode SelectionMode
        {
            get { return (DataGridViewSelectionMode)base.SelectionMode; }
            set { base.SelectionMode = (SWF.DataGridViewSelectionMode)value; }
        }

        public new DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return (DataGridViewAutoSizeColumnsMode)base.AutoSizeColumnsMode; }
            set { base.AutoSizeColumnsMode = (SWF.DataGridViewAutoSizeColumnsMode)value; }
        }

        /// <summary>
        /// The grid's data. A DataTable given to a grid that shows only its own columns
        /// (AutoGenerateColumns false) fills the grid's own rows, each cell from the column named
        /// by its DataPropertyName, so that rows typed into the new row are kept and a removed
        /// row is the one the user selected.
        /// </summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                DataTable table = value as DataTable;
                if (table == null || AutoGenerateColumns)
                {
                    base.DataSource = value;
                    return;
                }
                base.Rows.Clear();
                foreach (DataRow dataRow in table.Rows)
                {
                    SWF.DataGridViewRow row = base.Rows[base.Rows.Add()];
                    foreach (SWF.DataGridViewColumn column in base.Columns)
                        if (table.Columns.Contains(column.DataPropertyName))
                            row.Cells[column.Index].Value = dataRow.IsNull(column.DataPropertyName) ? null : dataRow[column.DataPropertyName];
                }
            }
        }

        public new IEnumerable<DataGridViewCell> SelectedCells
        {
            get
            {
                foreach (SWF.DataGridViewCell cell in base.SelectedCells)
                    yield return new DataGridViewCell(cell);
            }
        }

        public new ColumnCollection Columns
        {
            get { return new ColumnCollection(this); }
        }

        /// <summary>
        /// Only AddRange is offered, unlike the public column collection, which also adds, removes
        /// and counts single columns.
        /// </summary>
        public class ColumnCollection
        {
            private readonly SWF.DataGridView _owner;

            internal ColumnCollection(SWF.DataGridView owner)
            {
                _owner = owner;
            }

            public void AddRange(DataGridViewColumn[] columns)
            {
                foreach (DataGridViewColumn column in columns)
                    _owner.Columns.Add((SWF.DataGridViewColumn)column);
            }
        }

        public new RowCollection Rows
        {
            get { return new RowCollection(this); }
        }

        public class RowCollection : IEnumerable
        {
            private readonly SWF.DataGridView _owner;

            internal RowCollection(SWF.DataGridView owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Each read wraps the WinForms row in a new DataGridViewRow, so two reads of one row
            /// are equal only by Equals, not by ==, unlike the public collection, which gives the
            /// same row object each time.
            /// </summary>
            public DataGridViewRow this[int index]
            {
                get { return new DataGridViewRow(_owner.Rows[index]); }
            }

            public void Remove(DataGridViewRow row)
            {
                _owner.Rows.Remove(row.Row);
            }

            public IEnumerator GetEnumerator()
            {
                foreach (SWF.DataGridViewRow row in _owner.Rows)
                    yield return new DataGridViewRow(row);
            }
        }
    }
}
