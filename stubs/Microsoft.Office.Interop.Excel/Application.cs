// Stands in for Microsoft.Office.Interop.Excel, the COM interface of Excel (a host program, absent here):
// only the members ExcelImporter calls. The workbook (.xlsx or .xls) is read with ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks = new Workbooks();

        /// <summary>
        /// Does nothing in this stub, unlike Excel's Quit, which ends the Excel application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            Workbook wb = new Workbook();
            using (FileStream fs = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(fs))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        rows.Add(values);
                    }
                    wb.Worksheets.List.Add(new Worksheet(rows));
                }
                while (reader.NextResult());
            }
            return wb;
        }
    }

    public class Workbook
    {
        public Sheets Worksheets = new Sheets();

        /// <summary>
        /// Does nothing in this stub, and SaveChanges is ignored, unlike Excel, which closes the
        /// workbook.
        /// </summary>
        public void Close(bool SaveChanges)
        {
        }
    }

    public class Sheets
    {
        internal List<Worksheet> List = new List<Worksheet>();

        public object this[object Index]
        {
            // Only numbers work here; Excel's Sheets also takes a sheet name, which
            // Convert.ToInt32 rejects with an exception.
            get { return List[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Worksheet
    {
        private List<object[]> rows;

        internal Worksheet(List<object[]> rows)
        {
            this.rows = rows;
        }

        // The used range starts at A1, as ExcelDataReader reads the sheet from its first row.
        public Range UsedRange
        {
            get { return new Range(rows, 1, 1, rows.Count); }
        }

        public Range Cells
        {
            get { return new Range(rows, 1, 1, rows.Count); }
        }
    }

    public class Range
    {
        private List<object[]> rows;
        private int row;
        private int column;
        private int rowCount;

        internal Range(List<object[]> rows, int row, int column, int rowCount)
        {
            this.rows = rows;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
        }

        public Range Rows
        {
            get { return this; }
        }

        // Counts rows only: the importer reads nothing but UsedRange.Rows.Count.
        public int Count
        {
            get { return rowCount; }
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(rows, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1); }
        }

        public object Value2
        {
            get
            {
                if (row > rows.Count || column > rows[row - 1].Length) return null;
                return rows[row - 1][column - 1];
            }
        }
    }
}
