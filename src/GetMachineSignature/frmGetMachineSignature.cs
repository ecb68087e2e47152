/*
 * Runs as its own small program that shows MachineSignature.Get in a read-only box, so the text
 * can be selected and copied but not edited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFToEXEConverter
{
    // GetMachineSignature.exe: shows this machine's signature, to be copied into the Machine
    // Signatures box of the View Restrictions tab.
    public class frmGetMachineSignature : Form
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmGetMachineSignature());
        }

        public frmGetMachineSignature()
        {
            Text = "Machine Signature";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            // The client area fits the 276-pixel-wide box with 12-pixel margins: 12 + 276 + 12 =
            // 300 and 12 + 20 + 12 = 44.
            ClientSize = new Size(300, 44);
            TextBox txtSignature = new TextBox();
            txtSignature.ReadOnly = true;
            // The signature is computed once, when the form is built.
            txtSignature.Text = MachineSignature.Get();
            txtSignature.SetBounds(12, 12, 276, 20);
            Controls.Add(txtSignature);
        }
    }
}
