/*
 * Opens a workbook in Excel through COM interop, reads column A of the first sheet and hands each
 * path that names an existing file or folder to the main form. The workbook is recorded as a
 * recent import list only when the whole import finishes without throwing.
 */
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace PDFToEXEConverter
{
    public class ExcelImporter
    {
        public void ImportListExcel(string filepath)
        {
            Excel.Application xlApp = new Excel.Application();

            try
            {
                Excel.Workbook wb = xlApp.Workbooks.Open(filepath);
                Excel.Worksheet ws = (Excel.Worksheet)wb.Worksheets[1];
                int rowcount = ws.UsedRange.Rows.Count;

                // Column A holds one file or folder path a row; other rows are skipped.
                for (int r = 1; r <= rowcount; r++)
                {
                    object value = ((Excel.Range)ws.Cells[r, 1]).Value2;
                    if (value == null) continue;

                    string path = value.ToString().Trim();
                    if (File.Exists(path))
                    {
                        frmMain.Instance.AddFile(path);
                    }
                    else if (Directory.Exists(path))
                    {
                        frmMain.Instance.AddFolder(path);
                    }
                }

                // False closes without saving and without asking.
                wb.Close(false);
            }
            finally
            {
                // Quit runs even when opening or reading throws, so the Excel instance is asked to
                // close either way.
                xlApp.Quit();
            }

            RecentFilesHelper.AddRecentImportList(filepath);
        }
    }
}
