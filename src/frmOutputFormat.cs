/*
 * Dialog for the page image format and DPI. On load it selects JPG only when the setting is
 * exactly "JPG", otherwise PNG, and it shows the stored DPI. OK writes both values back and saves
 * the settings.
 */
using System;

namespace PDFToEXEConverter
{
    public partial class frmOutputFormat : CustomForm
    {
        public frmOutputFormat()
        {
            InitializeComponent();
        }

        private void frmOutputFormat_Load(object sender, EventArgs e)
        {
            cmbImageFormat.SelectedItem = Properties.Settings.Default.ImageFormat == "JPG" ? "JPG" : "PNG";
            // The designer limits nudDPI to 36..1200, and NumericUpDown throws on a stored value
            // outside that range.
            nudDPI.Value = Properties.Settings.Default.ImageDPI;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ImageFormat = cmbImageFormat.SelectedItem.ToString();
            Properties.Settings.Default.ImageDPI = (int)nudDPI.Value;
            Properties.Settings.Default.Save();
        }
    }
}
