using System;
using System.Drawing;

namespace PDFToEXEConverter
{
    public partial class frmOptions : CustomForm
    {
        public frmOptions()
        {
            InitializeComponent();
            txtEXEFilename.Text = frmMain.Instance.txtEXEFilename.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.EXEFilename = txtEXEFilename.Text;
            frmMain.Instance.txtEXEFilename.Text = txtEXEFilename.Text;
        }

        public static void SaveImageForRotateEXIF(string filepath, Image image)
        {
        }
    }
}
