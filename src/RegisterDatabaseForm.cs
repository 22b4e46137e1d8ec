/*
 * Dialog that gathers a database type, server and credentials, lists that server's databases and
 * hands back an opened data access object. Refresh builds a DatabaseEntity from the controls, gets
 * an IDatabaseDAL from DALFactory and binds its database list to the database combo. OK copies the
 * chosen database name into that DAL's own entity, opens it and closes with DialogResult.OK, after
 * which the caller reads DatabaseDAL. Refresh must run before OK, because OK returns without
 * closing while no DAL or selection exists. Changing the type clears every input and shows or
 * hides the authentication choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Gizmox.WebGUI.Forms;
using VisualDB.DAL;
using VisualDB.Entities;

namespace VisualDB
{
	/// <summary>
	/// Dialog for connecting to a database.
	/// </summary>
	public class RegisterDatabaseForm : Gizmox.WebGUI.Forms.Form
	{
		/// <summary>
		/// Replaced on every Refresh and null before the first one.
		/// </summary>
		private IDatabaseDAL _databaseDAL;
		private DatabaseEntity _databaseEntity;

		private Gizmox.WebGUI.Forms.ComboBox cboDatabaseType;
		private Gizmox.WebGUI.Forms.Label label1;
		private Gizmox.WebGUI.Forms.Label label2;
		private Gizmox.WebGUI.Forms.TextBox txtServerName;
		private Gizmox.WebGUI.Forms.GroupBox grbAuthentication;
		private Gizmox.WebGUI.Forms.RadioButton rdbSQLServerAuthentication;
		private Gizmox.WebGUI.Forms.RadioButton rdbWindowsAuthentication;
		private Gizmox.WebGUI.Forms.TextBox txtPassword;
		private Gizmox.WebGUI.Forms.TextBox txtUsername;
		private Gizmox.WebGUI.Forms.Label label4;
		private Gizmox.WebGUI.Forms.Label label3;
		private Gizmox.WebGUI.Forms.Label label5;
		private Gizmox.WebGUI.Forms.ComboBox cboDatabase;
		private Gizmox.WebGUI.Forms.Button btnOk;
		private Gizmox.WebGUI.Forms.Button btnCancel;
		private Gizmox.WebGUI.Forms.Button btnRefreshDatabases;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RegisterDatabaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		#region Events

		private void RegisterDatabaseForm_Load(object sender, System.EventArgs e)
		{
			//set the focus to the first control on load of the form
			txtServerName.Focus();
			FillDatabaseTypes();
			// Disables the credential boxes to match the Windows option that InitializeComponent
			// checks by default.
			WindowsAuthentication();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Supplies the connected databaseDAL
		/// </summary>
		public IDatabaseDAL DatabaseDAL
		{
			// Null until Refresh has run; after OK it is open on the chosen database.
			get { return _databaseDAL; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Fills the database types combobox
		/// </summary>
		private void FillDatabaseTypes()
		{
			// The combo shows each type's Text and keeps its Name as value, per DisplayMember and
			// ValueMember in InitializeComponent.
			cboDatabaseType.DataSource = DatabaseType.GetDatabaseTypes();
		}


		#endregion

		#region Button Events

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Null when the list is empty or nothing is picked, and then the dialog stays open.
			DatabaseEntity selectedDatabaseEntity = (DatabaseEntity)cboDatabase.SelectedItem;

			if (selectedDatabaseEntity == null || _databaseDAL == null)
				return;

			_databaseEntity = selectedDatabaseEntity;

			// The DAL was built by Refresh without a database name, so the selected entry supplies
			// it before Open.
			_databaseDAL.DatabaseEntity.DatabaseName = selectedDatabaseEntity.DatabaseName;

			_databaseDAL.Open();

			// Set before Close so the caller can tell OK from Cancel.
			this.DialogResult = DialogResult.OK;

			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion

		#region Control Events

		private void rdbWindowsAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			WindowsAuthentication();
		}

		private void WindowsAuthentication()
		{
			txtUsername.Enabled = false;
			txtPassword.Enabled = false;
		}

		private void rdbSQLServerAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			SQLServerAuthentication();
		}

		private void SQLServerAuthentication()
		{
			txtUsername.Enabled = true;
			txtPassword.Enabled = true;
		}

		private void btnRefreshDatabases_Click(object sender, System.EventArgs e)
		{
			// Username and password are copied even when Windows authentication has their boxes
			// disabled.
			DatabaseEntity databaseEntity = new DatabaseEntity();
			databaseEntity.DatabaseType = (DatabaseType)cboDatabaseType.SelectedItem;
			databaseEntity.UseWindowsAuthentication = rdbWindowsAuthentication.Checked;
			databaseEntity.ServerName = txtServerName.Text;
			databaseEntity.Username = txtUsername.Text;
			databaseEntity.Password = txtPassword.Text;

			// Each refresh builds a new DAL, so OK opens the one made from the latest settings.
			_databaseDAL = DALFactory.GetDatabaseDAL(databaseEntity);

			string errorMessage;
			List<DatabaseEntity> databases = _databaseDAL.GetDatabases(out errorMessage);
			// The list always belongs to the DAL just made: on error it is empty, so OK does not
			// open the new server with a database of the last one. An empty message means success.
			cboDatabase.DataSource = databases;
			if (!String.IsNullOrEmpty(errorMessage))
				MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void cboDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//clear controls
			txtServerName.Text = "";
			txtUsername.Text = "";
			txtPassword.Text = "";
			// Emptying the fields and the database list means the old list cannot be used with the
			// new type; a new Refresh is needed.
			cboDatabase.Items.Clear();

			//if no selection then return
			if (cboDatabaseType.SelectedItem == null)
				return;

			DatabaseType databaseType = (DatabaseType)cboDatabaseType.SelectedItem;
			// Any type other than the two named leaves the authentication controls as they were.
			switch (databaseType.Name)
			{
				case DatabaseType.MySQL:
					// MySQL hides both radio buttons and enables username and password.
					rdbSQLServerAuthentication.Visible = false;
					rdbWindowsAuthentication.Visible = false;
					SQLServerAuthentication();
					break;
				case DatabaseType.SQLServer:
					rdbSQLServerAuthentication.Visible = true;
					rdbWindowsAuthentication.Visible = true;
					// the credential boxes follow the authentication that stays checked
					if (rdbWindowsAuthentication.Checked)
						WindowsAuthentication();
					else
						SQLServerAuthentication();
					break;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when called from Dispose rather than a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires the event handlers used above.
		/// </summary>
		private void InitializeComponent()
		{
			Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle1 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
			Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle2 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
			Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle3 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
			this.cboDatabaseType = new Gizmox.WebGUI.Forms.ComboBox();
			this.label1 = new Gizmox.WebGUI.Forms.Label();
			this.label2 = new Gizmox.WebGUI.Forms.Label();
			this.txtServerName = new Gizmox.WebGUI.Forms.TextBox();
			this.grbAuthentication = new Gizmox.WebGUI.Forms.GroupBox();
			this.txtPassword = new Gizmox.WebGUI.Forms.TextBox();
			this.txtUsername = new Gizmox.WebGUI.Forms.TextBox();
			this.label4 = new Gizmox.WebGUI.Forms.Label();
			this.label3 = new Gizmox.WebGUI.Forms.Label();
			this.rdbSQLServerAuthentication = new Gizmox.WebGUI.Forms.RadioButton();
			this.rdbWindowsAuthentication = new Gizmox.WebGUI.Forms.RadioButton();
			this.label5 = new Gizmox.WebGUI.Forms.Label();
			this.cboDatabase = new Gizmox.WebGUI.Forms.ComboBox();
			this.btnOk = new Gizmox.WebGUI.Forms.Button();
			this.btnCancel = new Gizmox.WebGUI.Forms.Button();
			this.btnRefreshDatabases = new Gizmox.WebGUI.Forms.Button();
			this.SuspendLayout();
			// 
			// cboDatabaseType
			// 
			this.cboDatabaseType.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
			this.cboDatabaseType.DisplayMember = "Text";
			this.cboDatabaseType.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
			this.cboDatabaseType.DropDownStyle = Gizmox.WebGUI.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabaseType.DropDownWidth = 287;
			this.cboDatabaseType.Location = new System.Drawing.Point(91, 9);
			this.cboDatabaseType.Name = "cboDatabaseType";
			this.cboDatabaseType.Size = new System.Drawing.Size(287, 21);
			this.cboDatabaseType.TabIndex = 0;
			this.cboDatabaseType.ValueMember = "Name";
			this.cboDatabaseType.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseType_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(81, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "Database Type";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "Server Name";
			// 
			// txtServerName
			// 
			this.txtServerName.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
			this.txtServerName.Location = new System.Drawing.Point(91, 45);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(286, 20);
			this.txtServerName.TabIndex = 3;
			// 
			// grbAuthentication
			// 
			this.grbAuthentication.Controls.Add(this.txtPassword);
			this.grbAuthentication.Controls.Add(this.txtUsername);
			this.grbAuthentication.Controls.Add(this.label4);
			this.grbAuthentication.Controls.Add(this.label3);
			this.grbAuthentication.Controls.Add(this.rdbSQLServerAuthentication);
			this.grbAuthentication.Controls.Add(this.rdbWindowsAuthentication);
			this.grbAuthentication.FlatStyle = Gizmox.WebGUI.Forms.FlatStyle.Flat;
			this.grbAuthentication.Location = new System.Drawing.Point(3, 81);
			this.grbAuthentication.Name = "grbAuthentication";
			this.grbAuthentication.Size = new System.Drawing.Size(375, 118);
			this.grbAuthentication.TabIndex = 4;
			this.grbAuthentication.Text = "Authentication";
			// 
			// txtPassword
			// 
			this.txtPassword.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
			this.txtPassword.Location = new System.Drawing.Point(259, 83);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(105, 20);
			this.txtPassword.TabIndex = 5;
			// 
			// txtUsername
			// 
			this.txtUsername.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
			this.txtUsername.Location = new System.Drawing.Point(70, 83);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(105, 20);
			this.txtUsername.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(197, 83);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 20);
			this.label4.TabIndex = 3;
			this.label4.Text = "Password";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 83);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(58, 20);
			this.label3.TabIndex = 2;
			this.label3.Text = "Username";
			// 
			// rdbSQLServerAuthentication
			// 
			this.rdbSQLServerAuthentication.Location = new System.Drawing.Point(25, 51);
			this.rdbSQLServerAuthentication.Name = "rdbSQLServerAuthentication";
			this.rdbSQLServerAuthentication.Size = new System.Drawing.Size(184, 24);
			this.rdbSQLServerAuthentication.TabIndex = 1;
			this.rdbSQLServerAuthentication.Text = "Use SQL Server Authentication";
			this.rdbSQLServerAuthentication.CheckedChanged += new System.EventHandler(this.rdbSQLServerAuthentication_CheckedChanged);
			// 
			// rdbWindowsAuthentication
			// 
			this.rdbWindowsAuthentication.Checked = true;
			this.rdbWindowsAuthentication.Location = new System.Drawing.Point(25, 20);
			this.rdbWindowsAuthentication.Name = "rdbWindowsAuthentication";
			this.rdbWindowsAuthentication.Size = new System.Drawing.Size(184, 24);
			this.rdbWindowsAuthentication.TabIndex = 0;
			this.rdbWindowsAuthentication.Text = "Use Windows Authentication";
			this.rdbWindowsAuthentication.CheckedChanged += new System.EventHandler(this.rdbWindowsAuthentication_CheckedChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(91, 210);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(66, 20);
			this.label5.TabIndex = 5;
			this.label5.Text = "Database";
			// 
			// cboDatabase
			// 
			this.cboDatabase.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
			this.cboDatabase.DisplayMember = "DatabaseName";
			this.cboDatabase.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
			this.cboDatabase.DropDownStyle = Gizmox.WebGUI.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabase.DropDownWidth = 286;
			this.cboDatabase.Location = new System.Drawing.Point(163, 207);
			this.cboDatabase.Name = "cboDatabase";
			this.cboDatabase.Size = new System.Drawing.Size(214, 21);
			this.cboDatabase.TabIndex = 6;
			this.cboDatabase.ValueMember = "DatabaseName";
			// 
			// btnOk
			// 
			imageResourceHandle1.File = "Ok.gif";
			this.btnOk.Image = imageResourceHandle1;
			this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOk.Location = new System.Drawing.Point(82, 249);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.TextImageRelation = Gizmox.WebGUI.Forms.TextImageRelation.TextBeforeImage;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			imageResourceHandle2.File = "Cancel.gif";
			this.btnCancel.Image = imageResourceHandle2;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.Location = new System.Drawing.Point(234, 249);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextImageRelation = Gizmox.WebGUI.Forms.TextImageRelation.TextBeforeImage;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnRefreshDatabases
			// 
			imageResourceHandle3.File = "Refresh.gif";
			this.btnRefreshDatabases.Image = imageResourceHandle3;
			this.btnRefreshDatabases.Location = new System.Drawing.Point(4, 207);
			this.btnRefreshDatabases.Name = "btnRefreshDatabases";
			this.btnRefreshDatabases.Size = new System.Drawing.Size(81, 23);
			this.btnRefreshDatabases.TabIndex = 7;
			this.btnRefreshDatabases.Text = "Refresh";
			this.btnRefreshDatabases.TextImageRelation = Gizmox.WebGUI.Forms.TextImageRelation.TextBeforeImage;
			this.btnRefreshDatabases.Click += new System.EventHandler(this.btnRefreshDatabases_Click);
			// 
			// RegisterDatabaseForm
			// 
			this.Controls.Add(this.btnRefreshDatabases);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cboDatabase);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.grbAuthentication);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboDatabaseType);
			this.FormBorderStyle = Gizmox.WebGUI.Forms.FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(15, 15);
			this.Size = new System.Drawing.Size(390, 284);
			this.Text = "Connect Database";
			this.Load += new System.EventHandler(this.RegisterDatabaseForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
