namespace PDFToEXEConverter
{
    public partial class frmAbout : CustomForm
    {
        public static string LDT = "";
    }
}
