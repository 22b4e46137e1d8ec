/*
 * A fixed-size dialog with one label and an Ok button; the button closes the dialog with
 * DialogResult.OK.
 */
using System;
using Gizmox.WebGUI.Forms;

namespace VisualDB
{
	/// <summary>
	/// Shows the name of the program.
	/// </summary>
	public class AboutForm : Form
	{
		private Label lblName;
		private Button btnOk;

		public AboutForm()
		{
			InitializeComponent();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.btnOk = new Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(12, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(260, 40);
			this.lblName.Text = "VisualDB - a manager for MySQL and SQL Server databases";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(105, 60);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// AboutForm
			// 
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Size = new System.Drawing.Size(290, 125);
			this.Text = "About VisualDB";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
