namespace PDFToEXEConverter
{
    partial class frmOutputFormat
    {
        private System.Windows.Forms.Label lblImageFormat;
        private System.Windows.Forms.ComboBox cmbImageFormat;
        private System.Windows.Forms.Label lblDPI;
        private System.Windows.Forms.NumericUpDown nudDPI;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblImageFormat = new System.Windows.Forms.Label();
            this.cmbImageFormat = new System.Windows.Forms.ComboBox();
            this.lblDPI = new System.Windows.Forms.Label();
            this.nudDPI = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudDPI)).BeginInit();
            this.SuspendLayout();
            this.lblImageFormat.AutoSize = true;
            this.lblImageFormat.Location = new System.Drawing.Point(12, 15);
            this.lblImageFormat.Text = "Image Format :";
            this.cmbImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageFormat.Items.AddRange(new object[] { "PNG", "JPG" });
            this.cmbImageFormat.Location = new System.Drawing.Point(130, 12);
            this.cmbImageFormat.Size = new System.Drawing.Size(100, 21);
            this.lblDPI.AutoSize = true;
            this.lblDPI.Location = new System.Drawing.Point(12, 45);
            this.lblDPI.Text = "Resolution (DPI) :";
            this.nudDPI.Location = new System.Drawing.Point(130, 42);
            this.nudDPI.Maximum = new decimal(new int[] { 1200, 0, 0, 0 });
            this.nudDPI.Minimum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nudDPI.Size = new System.Drawing.Size(100, 20);
            this.nudDPI.Value = new decimal(new int[] { 96, 0, 0, 0 });
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(74, 80);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(155, 80);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 115);
            this.Controls.Add(this.lblImageFormat);
            this.Controls.Add(this.cmbImageFormat);
            this.Controls.Add(this.lblDPI);
            this.Controls.Add(this.nudDPI);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Output Format";
            this.Load += new System.EventHandler(this.frmOutputFormat_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudDPI)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
