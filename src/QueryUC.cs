/*
 * Lets a user type SQL, runs it through the database layer given at construction, and shows each
 * result table in its own grid, or shows the error text in the messages tab. The toolbar's
 * ExecuteQuery button and direct calls to ExecuteCurrentQuery take the same path.
 */
using System;
using System.Data;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Common;
using VisualDB.Entities;
using VisualDB.DAL;

namespace VisualDB
{
    public partial class QueryUC : UserControl
    {
        IDatabaseDAL _databaseDAL;
        
        public QueryUC(IDatabaseDAL databaseDAL, string query)
        {
            InitializeComponent();
            _databaseDAL = databaseDAL;
            txtQuery.Text = query;
        }

        public void ExecuteCurrentQuery()
        {
            string q;
            // When text is selected, only the selection is run, so one part of a longer script can
            // be executed.
            if (txtQuery.SelectionLength > 0)
                q = txtQuery.SelectedText;
            else
                q = txtQuery.Text;

            string errors;
            DataSet ds = _databaseDAL.ExecuteQuery(q, out errors);

            // Grids are rebuilt only when there is no error; on an error the DataSet is not read,
            // and the previous results stay in place.
            if (String.IsNullOrEmpty(errors))
            {
                flowLayoutPanel.Controls.Clear();
                foreach (DataTable table in ds.Tables)
                {
                    DataGridView dgw = new DataGridView();
                    dgw.AllowUserToAddRows = false;
                    dgw.AllowUserToDeleteRows = false;
                    dgw.AllowUserToOrderColumns = false;
                    dgw.AutoSizeColumnsMode = Gizmox.WebGUI.Forms.DataGridViewAutoSizeColumnsMode.AllCells;                   
                    dgw.Dock = Gizmox.WebGUI.Forms.DockStyle.Top;
                    flowLayoutPanel.Controls.Add(dgw);
                    dgw.DataMember = table.TableName;
                    dgw.DataSource = table;
                }
            }
            txtMessages.Text = errors;
            // Tab index 1 is Messages and 0 is Results, following the order in which the designer
            // adds the pages.
            if (errors != "")
            {
                tabControlResults.SelectedIndex = 1;
            }
            else
            {
                tabControlResults.SelectedIndex = 0;
            }
        }
       
        #region Events

        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons are told apart by their Tag string.
            switch (e.Button.Tag.ToString())
            {
                case "ExecuteQuery":
                    {
                        ExecuteCurrentQuery();
                        break;
                    }
            }
        }

        private void QueryUC_Load(object sender, EventArgs e)
        {
            txtQuery.Focus();
        }

        #endregion

    }
}
