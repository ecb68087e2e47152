/*
 * Trial notice dialog: Buy opens Module.BuyURL through Process.Start, and Close cancels the
 * dialog.
 */
using System;
using System.Diagnostics;

namespace PDFToEXEConverter
{
    public partial class frmPleaseBuy : CustomForm
    {
        public frmPleaseBuy()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            Process.Start(Module.BuyURL);
        }
    }
}
