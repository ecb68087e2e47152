namespace PDFToEXEConverter
{
    public partial class frmOutputFormat : CustomForm
    {
    }
}
