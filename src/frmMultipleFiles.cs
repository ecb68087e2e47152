/*
 * Shows the given file list in a text box, read-only when readOnly is true.
 */
namespace PDFToEXEConverter
{
    public partial class frmMultipleFiles : CustomForm
    {
        public frmMultipleFiles(bool readOnly, string files)
        {
            InitializeComponent();
            txtFiles.Text = files;
            txtFiles.ReadOnly = readOnly;
        }
    }
}
