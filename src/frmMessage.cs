using System;

namespace PDFToEXEConverter
{
    public partial class frmMessage : CustomForm
    {
        public frmMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the command-line usage (Help > Command Line Arguments).
        /// </summary>
        public frmMessage(bool commandline) : this()
        {
            Text = "Command Line Arguments";
            lblMsg.Text = "Usage :";
            txtMsg.Text = "PDFToEXEConverter.exe /cmd <PDF file or folder> [<PDF file or folder> ...]\r\n"
                + "    Converts the documents to EXE with the saved options, without showing the window.\r\n"
                + "    Messages and errors go to the console; the exit code is 1 when a document failed.\r\n\r\n"
                + "PDFToEXEConverter.exe <PDF file or folder> [<PDF file or folder> ...]\r\n"
                + "    Starts the program with the documents added to the list.";
        }

        // The usage is shown without ShowDialog, where the OK button alone would not close it.
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
