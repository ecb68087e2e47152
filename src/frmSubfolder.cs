/*
 * Dialog asking for a subfolder name, with its title and label passed through TranslateHelper.
 */
namespace PDFToEXEConverter
{
    public partial class frmSubfolder : CustomForm
    {
        public frmSubfolder()
        {
            InitializeComponent();
            Text = TranslateHelper.Translate("Subfolder of Document");
            lblSubfolder.Text = TranslateHelper.Translate("Subfolder Name :");
        }
    }
}
