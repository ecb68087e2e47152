namespace PDFToEXEConverter
{
    public class ExcelImporter
    {
        public void ImportListExcel(string filepath)
        {
        }
    }
}
