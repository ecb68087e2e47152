using System;
using System.Reflection;

namespace PDFToEXEConverter
{
    public partial class frmAbout : CustomForm
    {
        // The licence data text; empty while the program is unlicensed.
        public static string LDT = "";

        public frmAbout()
        {
            InitializeComponent();
            lblTitle.Text = Module.ApplicationTitle;
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lblLicense.Text = LDT == string.Empty ? "Unlicensed" : LDT;
        }
    }
}
