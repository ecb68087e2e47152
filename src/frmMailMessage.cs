/*
 * Dialog with public From, To, Subject and message boxes, closed by OK or Cancel.
 */
namespace PDFToEXEConverter
{
    public partial class frmMailMessage : CustomForm
    {
        public frmMailMessage()
        {
            InitializeComponent();
        }
    }
}
