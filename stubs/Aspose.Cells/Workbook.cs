// Stands in for Aspose.Cells (a paid library, not served here): the Workbook members the site's exports use. The
// workbook keeps its sheets' cells in memory and hands them on to NPOI when it is saved, so the file the browser
// gets is a real Excel workbook.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public enum FileFormatType
    {
        /// <summary>An Excel 97-2003 .xls file.</summary>
        Excel2003
    }

    public enum SaveType
    {
        /// <summary>The browser is told to open the file in Excel (sent as an attachment).</summary>
        OpenInExcel
    }

    public class Workbook
    {
        private Style _defaultStyle = new Style();

        /// <summary>A new workbook has one empty worksheet, "Sheet1".</summary>
        public Workbook()
        {
            Worksheets = new WorksheetCollection();
            Worksheets.Add(new Worksheet("Sheet1"));
        }

        public WorksheetCollection Worksheets { get; private set; }

        /// <summary>The style of every cell; a copy is handed out, so a change counts once it is assigned back.</summary>
        public Style DefaultStyle
        {
            get { return _defaultStyle.Clone(); }
            set { _defaultStyle = value.Clone(); }
        }

        /// <summary>Sends the workbook to the browser as the response (the page's own output is dropped) and ends the response.</summary>
        public void Save(string fileName, FileFormatType fileFormatType, SaveType saveType, HttpResponse response)
        {
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                Write(ms, fileFormatType);
                bytes = ms.ToArray();
            }
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName));
            response.BinaryWrite(bytes);
            response.End();
        }

        private void Write(Stream stream, FileFormatType fileFormatType)
        {
            IWorkbook book = new HSSFWorkbook();
            IFont font = book.GetFontAt(0);
            if (!string.IsNullOrEmpty(_defaultStyle.Font.Name)) font.FontName = _defaultStyle.Font.Name;
            foreach (Worksheet ws in Worksheets)
            {
                ISheet sheet = book.CreateSheet(ws.Name);
                foreach (KeyValuePair<KeyValuePair<int, int>, object> c in ws.Cells.Values)
                {
                    IRow row = sheet.GetRow(c.Key.Key) ?? sheet.CreateRow(c.Key.Key);
                    SetValue(book, row.CreateCell(c.Key.Value), c.Value);
                }
            }
            book.Write(stream);
        }

        private static void SetValue(IWorkbook book, ICell cell, object value)
        {
            if (value == null || value is DBNull) return;
            if (value is string) cell.SetCellValue((string)value);
            else if (value is bool) cell.SetCellValue((bool)value);
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
                ICellStyle style = book.CreateCellStyle();
                style.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
                cell.CellStyle = style;
            }
            else if (value is IConvertible && !(value is char)) cell.SetCellValue(Convert.ToDouble(value));
            else cell.SetCellValue(value.ToString());
        }
    }

    public class WorksheetCollection : System.Collections.ObjectModel.Collection<Worksheet>
    {
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
            Cells = new Cells();
        }

        public string Name { get; set; }

        public Cells Cells { get; private set; }
    }

    public class Cells
    {
        private readonly SortedDictionary<KeyValuePair<int, int>, object> _values =
            new SortedDictionary<KeyValuePair<int, int>, object>(Comparer<KeyValuePair<int, int>>.Create(
                (a, b) => a.Key != b.Key ? a.Key.CompareTo(b.Key) : a.Value.CompareTo(b.Value)));

        /// <summary>The cell values by (row, column).</summary>
        internal IEnumerable<KeyValuePair<KeyValuePair<int, int>, object>> Values { get { return _values; } }

        /// <summary>Copies the table into the cells from (firstRow, firstColumn): the column names first when
        /// isFieldNameShown, then one row per data row, each value as it is typed.</summary>
        public int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn)
        {
            int r = firstRow;
            if (isFieldNameShown)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                    _values[new KeyValuePair<int, int>(r, firstColumn + c)] = dataTable.Columns[c].ColumnName;
                r++;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                    _values[new KeyValuePair<int, int>(r, firstColumn + c)] = row[c];
                r++;
            }
            return r - firstRow;
        }
    }

    public class Style
    {
        public Style()
        {
            Font = new Font();
        }

        public Font Font { get; private set; }

        internal Style Clone()
        {
            Style s = new Style();
            s.Font.Name = Font.Name;
            return s;
        }
    }

    public class Font
    {
        public string Name { get; set; }
    }
}
