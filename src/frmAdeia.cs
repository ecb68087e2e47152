using System;

namespace PDFToEXEConverter
{
    // Buy > Enter License Key. The key check is not among these sources, so every key is refused.
    public partial class frmAdeia : CustomForm
    {
        public frmAdeia()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Module.ShowMessage("Invalid License Key");
        }
    }
}
