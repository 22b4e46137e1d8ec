using System;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;

namespace VisualDB
{
	/// <summary>
	/// Class RenameForm.
	/// </summary>
	public class RenameForm : Form
	{
		/// <summary>
		/// The btn ok
		/// </summary>
		private Button btnOk;
		/// <summary>
		/// The btn cancel
		/// </summary>
		private Button btnCancel;
		/// <summary>
		/// The label1
		/// </summary>
		private Label label1;
		/// <summary>
		/// The TXT name
		/// </summary>
		private TextBox txtName;
		/// <summary>
		/// The _rename type
		/// </summary>
		private RenameType _renameType;
		/// <summary>
		/// The _old name
		/// </summary>
		private string _oldName;

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// components is never filled in this form, so it stays null and only the base dispose
			// runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.label1 = new Label();
			this.txtName = new TextBox();
			base.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.DragTargets = new Component[0];
			this.btnOk.Location = new System.Drawing.Point(74, 49);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Ok";
			this.btnOk.TextImageRelation = TextImageRelation.Overlay;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DragTargets = new Component[0];
			this.btnCancel.Location = new System.Drawing.Point(181, 49);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextImageRelation = TextImageRelation.Overlay;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.DragTargets = new Component[0];
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.DragTargets = new Component[0];
			this.txtName.Location = new System.Drawing.Point(73, 9);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(253, 20);
			this.txtName.TabIndex = 3;
			this.txtName.KeyDown += new KeyEventHandler(this.txtName_KeyDown);
			// 
			// RenameForm
			// 
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Size = new System.Drawing.Size(330, 80);
			this.Load += new EventHandler(this.RenameForm_Load);
			base.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="RenameForm" /> class.
		/// </summary>
		public RenameForm(string title, RenameType renameType, string name)
		{
			// Controls must exist before the title, rename type and old name are applied below.
			InitializeComponent();
			
			this.Text = title;
			this._renameType = renameType;
			this._oldName = name;
			// Prefilled with the current name so that Ok with no edit triggers the must-differ
			// message.
			this.txtName.Text = name;
		}

		/// <summary>
		/// Gets the type of the rename.
		/// </summary>
		/// <value>The type of the rename.</value>
		public RenameType RenameType
		{
			get
			{
				return _renameType;
			}
		}

		/// <summary>
		/// Gets the new name.
		/// </summary>
		/// <value>The new name.</value>
		public string NewName
		{
			get
			{
				return this.txtName.Text;
			}
		}

		/// <summary>
		/// Gets the old name.
		/// </summary>
		/// <value>The old name.</value>
		public string OldName
		{
			get
			{
				return _oldName;
			}
		}

		/// <summary>
		/// Handles the Click event of the btnOk control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Comparison ignores case, so renaming "Orders" to "orders" is rejected; the new name
			// is not trimmed or checked for being empty.
			if (this.txtName.Text.ToLower() != OldName.ToLower())
			{
				// Setting DialogResult before Close lets the caller read NewName and RenameType
				// after the dialog returns OK.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBox.Show("New name must be different!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Handles the Click event of the btnCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Handles the Load event of the RenameForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void RenameForm_Load(object sender, EventArgs e)
		{
			// Selecting the whole prefilled name lets typing replace it at once.
			txtName.Focus();
			txtName.SelectAll();
		}

		/// <summary>
		/// Handles the KeyDown event of the txtName control.
		/// </summary>
		/// <param name="objSender">The obj sender.</param>
		/// <param name="objArgs">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
		private void txtName_KeyDown(object objSender, KeyEventArgs objArgs)
		{
			// Enter and Escape go through the same handlers as the buttons, so the must-differ
			// check also applies from the keyboard.
			if (objArgs.KeyCode == Keys.Enter)
				btnOk_Click(objSender, EventArgs.Empty);
			else if (objArgs.KeyCode == Keys.Escape)
				btnCancel_Click(objSender, EventArgs.Empty);
		}
	}
}
