namespace VisualDB
{
    partial class PreviewQueryForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnExecute = new Gizmox.WebGUI.Forms.Button();
            this.btnCancel = new Gizmox.WebGUI.Forms.Button();
            this.txtQuery = new Gizmox.WebGUI.Forms.TextBox();
            this.txtErrors = new Gizmox.WebGUI.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnExecute
            // 
            this.btnExecute.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.Bottom;
            this.btnExecute.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.btnExecute.Location = new System.Drawing.Point(185, 297);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(75, 23);
            this.btnExecute.TabIndex = 0;
            this.btnExecute.Text = "Execute";
            this.btnExecute.TextImageRelation = Gizmox.WebGUI.Forms.TextImageRelation.Overlay;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.Bottom;
            this.btnCancel.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.btnCancel.Location = new System.Drawing.Point(292, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = Gizmox.WebGUI.Forms.TextImageRelation.Overlay;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtQuery
            // 
            this.txtQuery.Anchor = ((Gizmox.WebGUI.Forms.AnchorStyles)((((Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Bottom)
                        | Gizmox.WebGUI.Forms.AnchorStyles.Left)
                        | Gizmox.WebGUI.Forms.AnchorStyles.Right)));
            this.txtQuery.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.txtQuery.Location = new System.Drawing.Point(4, 5);
            this.txtQuery.Multiline = true;
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(545, 212);
            this.txtQuery.TabIndex = 3;
            // 
            // txtErrors
            // 
            this.txtErrors.Anchor = ((Gizmox.WebGUI.Forms.AnchorStyles)((((Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Bottom)
                        | Gizmox.WebGUI.Forms.AnchorStyles.Left)
                        | Gizmox.WebGUI.Forms.AnchorStyles.Right)));
            this.txtErrors.DragTargets = new Gizmox.WebGUI.Forms.Component[0];
            this.txtErrors.ForeColor = System.Drawing.Color.Red;
            this.txtErrors.Location = new System.Drawing.Point(4, 223);
            this.txtErrors.Multiline = true;
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.ReadOnly = true;
            this.txtErrors.Size = new System.Drawing.Size(545, 67);
            this.txtErrors.TabIndex = 3;
            // 
            // PreviewQueryForm
            // 
            this.Controls.Add(this.txtErrors);
            this.Controls.Add(this.txtQuery);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExecute);
            this.FormBorderStyle = Gizmox.WebGUI.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Size = new System.Drawing.Size(552, 328);
            this.Text = "Preview Execute Query";
            this.ResumeLayout(false);
        }

        private Gizmox.WebGUI.Forms.Button btnExecute;
        private Gizmox.WebGUI.Forms.Button btnCancel;
        private Gizmox.WebGUI.Forms.TextBox txtQuery;
        private Gizmox.WebGUI.Forms.TextBox txtErrors;
    }
}
