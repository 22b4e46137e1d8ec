/*
 * Shows a generated SQL script in an editable box and runs it on request through the IDatabaseDAL
 * it was given. Execute sends the box's current text to ExecuteCommand and closes with OK when no
 * error comes back, or shows the message and stays open so the script can be corrected; Cancel
 * closes without running anything.
 */
using System;
using Gizmox.WebGUI.Forms;
using VisualDB.DAL;
using VisualDB.Entities;

namespace VisualDB
{
    public partial class PreviewQueryForm : Form
    {
        private IDatabaseDAL _databaseDAL;

        public PreviewQueryForm(IDatabaseDAL databaseDAL, string query)
        {
            InitializeComponent();
            txtQuery.Text = query;
            _databaseDAL = databaseDAL;
        }

        /// <summary>
        /// Reads the text box on each access, so the user's edits are what gets executed.
        /// </summary>
        public string Query
        {
            get { return txtQuery.Text; }
        }

        public IDatabaseDAL DatabaseDAL
        {
            get { return _databaseDAL; } 
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            string errors;
            _databaseDAL.ExecuteCommand(Query, out errors);
            // ExecuteCommand reports failure only through errors, so an empty string is the
            // success signal.
            if (errors == "")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                txtErrors.Text = errors;
                return;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
