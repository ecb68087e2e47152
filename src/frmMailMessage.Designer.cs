namespace PDFToEXEConverter
{
    partial class frmMailMessage
    {
        private void InitializeComponent()
        {
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblBody = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 15);
            this.lblFrom.Text = "From :";
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 41);
            this.lblTo.Text = "To :";
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(12, 67);
            this.lblSubject.Text = "Subject :";
            this.lblBody.AutoSize = true;
            this.lblBody.Location = new System.Drawing.Point(12, 93);
            this.lblBody.Text = "Message :";
            this.txtFrom.Location = new System.Drawing.Point(80, 12);
            this.txtFrom.Size = new System.Drawing.Size(342, 20);
            this.txtTo.Location = new System.Drawing.Point(80, 38);
            this.txtTo.Size = new System.Drawing.Size(342, 20);
            this.txtSubject.Location = new System.Drawing.Point(80, 64);
            this.txtSubject.Size = new System.Drawing.Size(342, 20);
            this.txtBody.AcceptsReturn = true;
            this.txtBody.Location = new System.Drawing.Point(80, 90);
            this.txtBody.Multiline = true;
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBody.Size = new System.Drawing.Size(342, 150);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(266, 250);
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 250);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 287);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E-mail Slideshow";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.Label lblBody;
        public System.Windows.Forms.TextBox txtFrom;
        public System.Windows.Forms.TextBox txtTo;
        public System.Windows.Forms.TextBox txtSubject;
        public System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
