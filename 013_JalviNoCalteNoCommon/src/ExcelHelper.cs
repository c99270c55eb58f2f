/*
 * Reads Excel workbooks into DataTables and writes DataTables, entity lists, template-based
 * master/detail forms and two-level horizontal reports to .xls (HSSF) or .xlsx (XSSF) through
 * NPOI. Most exports follow one pattern: a private GenerateExcelData or GenerateExcelDataXLSX
 * builds a workbook in memory, and a public GenerateExcel* wrapper writes it with File.Create or
 * returns its bytes. Template exports load a workbook from a Template folder beside the output
 * path. They replace each cell whose text equals a key of the master dictionary, then append
 * detail rows below the template's content. Cell values pass through a repeated type switch:
 * numeric CLR types become doubles, DateTime values count as missing when they parse to
 * DateTime.MinValue, and anything else is written as text. The Zip exports split a list or table
 * into fixed-size chunks, write each chunk to a numbered file, compress the chunks into one
 * archive beside the output path and then delete the chunk files.
 */
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System.Diagnostics;

namespace JalviNo.CalteNo.Common
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Maps each DataRow through func in table order into a list whose capacity is set to the
        /// row count up front. A null table or one with no rows yields null, not an empty list, so
        /// callers must check for null before iterating.
        /// </summary>
        public static IList<T> DataTableToList<T>(DataTable dt, Func<DataRow, T> func) where T : class, new()
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return (null);
            }
            IList<T> list = new List<T>(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                // func is called once per row and its result is added as returned, so a func that
                // returns null puts null entries into the list.
                list.Add(func(row));
            }
            return (list);
        }

        /// <summary>
        /// Opens a workbook by extension, picks a sheet and passes it to the ISheet overload of
        /// GetDataTable, with hasColumnHeader and isU8 unchanged. Returns null when the path has no
        /// extension or the extension is neither .xls nor .xlsx. Throws when a named sheet is
        /// absent.
        /// </summary>
        public static DataTable GetDataTable(string path, bool hasColumnHeader  = true, string sheetName = null, bool isU8 = false)
        {
            DataTable dt = null;

            string ext = Path.GetExtension(path);
            // A path such as "report" with no extension stops here with null before any file is
            // opened.
            if (string.IsNullOrEmpty(ext))
            {
                return (dt);
            }

            IWorkbook workbook = null;
            // CreateWorkBookByFilePath applies its own extension check, so an unsupported
            // extension such as .csv also comes back as null here.
            workbook = CreateWorkBookByFilePath(path);
            if (workbook == null)
            {
                return (dt);
            }

            // A null or empty sheetName selects the first sheet by position. Otherwise the lookup
            // uses the exact sheet name, and a name that matches no sheet gives null, which leads
            // to the throw below.
            ISheet sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);

            if (sheet != null)
            {
                dt = GetDataTable(sheet, hasColumnHeader, isU8);
            }
            else
            {
                // The message embeds the requested sheet name, or an empty string when sheetName
                // is null.
                throw new Exception(string.Format("工作表{0}不存在!", sheetName ?? ""));
            }

            return (dt);
        }

        /// <summary>
        /// Chooses the NPOI workbook class from the file extension: .xlsx loads an XSSFWorkbook and
        /// .xls an HSSFWorkbook. Any other extension, or none, returns null without opening the
        /// file. The stream is opened read-only and disposed as soon as the constructor returns, so
        /// the file is closed before the caller uses the workbook.
        /// </summary>
        protected static IWorkbook CreateWorkBookByFilePath(string filePath)
        {
            IWorkbook workbook = null;

            string ext = Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext))
            {
                return (workbook);
            }

            // ToLower lets "Report.XLSX" match the .xlsx case, because Path.GetExtension keeps the
            // original letter case.
            switch (ext.ToLower())
            {
                case ".xlsx":
                    {
                        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            workbook = new XSSFWorkbook(fs);
                        }
                    }
                    break;
                case ".xls":
                    {
                        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            workbook = new HSSFWorkbook(fs);
                        }
                    }
                    break;
            }
            return (workbook);
        }

        /// <summary>
        /// Converts one NPOI cell into a value for a DataTable column. Missing cells, blank cells
        /// and cells whose text is NULL in any letter case become DBNull.Value. Otherwise the
        /// result type follows the cell type: bool, decimal or date text for numbers, trimmed
        /// string, error code, or formula text.
        /// </summary>
        private static object GetCellValue(ICell cell, Type colType)
        {
            // The text test runs before the blank test, so a cell holding the word null or Null
            // counts the same as an empty cell.
            if (cell == null || cell.ToString().ToUpper().Equals("NULL") || cell.CellType == CellType.Blank)
            {
                return (System.DBNull.Value);
            }
            object retVal = null;
            switch (cell.CellType)
            {
                case CellType.Boolean:
                    retVal = cell.BooleanCellValue;
                    break;
                case CellType.Numeric:
                    // The numeric case inspects the cell's text rather than NumericCellValue, so a
                    // numeric cell with a date format can show up here as date text.
                    string cellVal = cell.ToString().Trim();

                    // Text that contains a dash or slash is first tried as a date, and when it
                    // parses the original string is kept. A negative number such as -5 also
                    // contains a dash, but "-5" fails DateTime.TryParse, leaves date at MinValue
                    // and falls through to the decimal branch.
                    if (cellVal.IndexOf('-') >= 0 || cellVal.IndexOf('/') >= 0)
                    {
                        DateTime date = DateTime.MinValue;
                        DateTime.TryParse(cellVal, out date);
                        if (!date.Equals(DateTime.MinValue))
                        {
                            retVal = cellVal;
                        }
                    }

                    // Any numeric cell not taken as a date becomes a decimal. Text that
                    // decimal.TryParse rejects yields 0 instead of raising an error.
                    if (retVal == null)
                    {
                        decimal dec = 0;
                        decimal.TryParse(cellVal, out dec);
                        retVal = dec;
                    }
                    break;
                case CellType.String:
                    // String cells are trimmed, so leading and trailing spaces never reach the
                    // table.
                    retVal = cell.StringCellValue.Trim();
                    break;
                case CellType.Error:
                    // Error cells return NPOI's raw error code byte, not the error text shown in
                    // Excel.
                    retVal = cell.ErrorCellValue;
                    break;
                default:
                    // Formula cells and any remaining cell types come back as the formula text
                    // with a leading equals sign, not as the calculated result.
                    retVal = "=" + cell.CellFormula;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// 判断一行是否为空行
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="colCount"></param>
        /// <returns></returns>
        private static bool IsEmptyRow(DataRow dr, int colCount)
        {
            // Only the first colCount columns are checked. The row is empty when every one of them
            // is null or DBNull, so an empty string still counts as content. A colCount of 0
            // reports the row as empty.
            bool isEmpty = true;
            for (int i = 0; i < colCount; i++)
            {
                if (dr[i] != null && !dr[i].Equals(DBNull.Value))
                {
                    isEmpty = false;
                    break;
                }
            }
            return (isEmpty);
        }

        /// <summary>
        /// 判断一行是否为空行
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static bool IsEmptyRow(IRow row)
        {
            bool isEmpty = true;
            // Emptiness is judged on trimmed display text, so a cell holding only spaces counts as
            // empty. A row with no cells reports LastCellNum as -1, so the loop body never runs
            // and the row is empty.
            for (int i = 0; i < row.LastCellNum; i++)
            {
                if (row.GetCell(i) != null && !string.IsNullOrEmpty(row.GetCell(i).ToString().Trim()))
                {
                    isEmpty = false;
                    break;
                }
            }
            return (isEmpty);
        }

        /// <summary>
        /// Reads an uploaded workbook from a stream and picks the format from the MIME type: the
        /// legacy Excel type gives .xls and the OpenXML spreadsheet type gives .xlsx. This overload
        /// always treats the first row as a header and passes false for isU8. A named sheet that
        /// does not exist throws, as in the path overload.
        /// </summary>
        public static DataTable GetDataTable(Stream file, string contentType, string sheetName = null)
        {
            IWorkbook workbook = null;
            if (contentType == "application/vnd.ms-excel")
            {
                // The known-type branches read straight from the caller's stream with no copy, so
                // that stream must be positioned at the start of the workbook.
                workbook = new HSSFWorkbook(file); //xls
            }
            else if (contentType == "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")
            {
                workbook = new XSSFWorkbook(file); //xlsx
            }
            else
            {
                // With an unknown content type, .xls is tried first and then .xlsx. Each attempt
                // reads its own copy of the uploaded bytes from the start.
                MemoryStream buffer = new MemoryStream();
                file.CopyTo(buffer);
                byte[] content = buffer.ToArray();
                try
                {
                    workbook = new HSSFWorkbook(new MemoryStream(content));
                }
                catch
                {
                    try
                    {
                        workbook = new XSSFWorkbook(new MemoryStream(content));
                    }
                    catch
                    {
                        // This error is raised only when both parsers reject the bytes. The
                        // parsers' own exceptions are dropped, so their detail does not reach the
                        // caller.
                        throw new Exception("文件格式不被支持!");
                    }
                }
            }

            ISheet sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);

            if (sheet != null)
            {
                return GetDataTable(sheet, true, false);
            }
            else
            {
                throw new Exception(string.Format("工作表{0}不存在!", sheetName ?? ""));
            }
        }

        public static void GenerateExcel(DataTable data, string path)
        {
            // The workbook is always built as HSSF, so path receives .xls content whatever
            // extension it carries.
            IWorkbook workbook = GenerateExcelData(data);
            // File.Create truncates any existing file, so no old trailing bytes remain.
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }

        public static void GenerateExcel<TEntity>(List<TEntity> data, List<ExcelColumn> columns, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, string path, bool isDynamic = false)
        {
            // isDynamic is passed on to choose dictionary-style field lookup instead of reflection
            // when reading each item.
            IWorkbook workbook = GenerateExcelData<TEntity>(data, columns, formatters, styles, isDynamic);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }

        public static void GenerateExcel(Dictionary<string, string> dataMaster, DataTable dateDetails, List<ExcelColumn> columns, Dictionary<string, string> styles, string path)
        {
            // path is used twice: as the output file and as the base directory in which the
            // Template folder is looked up.
            IWorkbook workbook = GenerateExcelData(dataMaster, dateDetails, columns, styles, path);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }

        /// <summary>
        /// 一条主档，多条多行明细
        /// </summary>
        /// <param name="dataMaster"></param>
        /// <param name="dataDetail"></param>
        /// <param name="columns"></param>
        /// <param name="styles"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        static IWorkbook GenerateExcelData(Dictionary<string, string> dataMaster, DataTable dataDetail, List<ExcelColumn> columns, Dictionary<string, string> styles, string path)
        {
            // sheet_no is required and must have at least two characters. Its first two characters
            // name the template, so for example AB12345 picks AB.xls.
            string sheetNo = dataMaster["sheet_no"].ToString();
            string templatePrefix = sheetNo.Substring(0, 2);
            string templatePath = dataMaster.ContainsKey("ex_template") ? dataMaster["ex_template"] : "";
            // Status 3 or 5 switches to the ByStop variant of the template, so prefix AB becomes
            // ABByStop.
            if (dataMaster.ContainsKey("order_status"))
            {
                if (dataMaster["order_status"].ToString() == "3" || dataMaster["order_status"].ToString() == "5")
                {
                    templatePrefix += "ByStop";
                }
            }

            // This check sees the prefix after the status step. An OO sheet with status 3 is
            // already OOByStop and never reaches the ByJiCi variant. Only OO with another status
            // and a reason_no starting with 99 gives OOByJiCi.
            if (templatePrefix == "OO" && dataMaster.ContainsKey("reason_no") && dataMaster["reason_no"].StartsWith("99"))
            {
                templatePrefix += "ByJiCi"; //集次
            }
            // Example: path C:\out\r.xls with sheet_no OO01 and reason_no 9901 resolves to
            // C:\out\Template\OOByJiCi.xls. The backslash separator is written literally, not
            // through Path.Combine.
            string templateFile = Path.GetDirectoryName(path) + "\\Template\\" + templatePrefix + ".xls";

            // A non-blank ex_template replaces the whole prefix-based name, so neither the ByStop
            // nor the ByJiCi suffix is added to it.
            if (!string.IsNullOrWhiteSpace(templatePath))
                templateFile = Path.GetDirectoryName(path) + "\\Template\\" + templatePath + ".xls";

            // The template must exist, or File.OpenRead throws before any output is produced.
            using (FileStream fileTempl = File.OpenRead(templateFile))
            {
                HSSFWorkbook workbook = new HSSFWorkbook(fileTempl);
                // The summary property sets are replaced on the loaded template, so the output
                // carries this class's company and author values instead of the template's own.
                GenerateSummaryInformation(workbook);
                var sheet = workbook.GetSheetAt(0);

                //处理自定义数据及打印数据
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    // Each existing cell is checked against two kinds of marker. The literal
                    // approval text 已审核 is rewritten from status fields. Any text equal to a
                    // dataMaster key is replaced by that key's value. Null rows are skipped.
                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        var lastCellNum = (int)row.LastCellNum;
                        for (int j = 0; j < lastCellNum; j++)
                        {
                            var cell = row.GetCell(j);
                            // Precedence for the approval marker: isStop True wins and writes 已终止.
                            // Otherwise other_appr_flag 1 or 4 writes 同意 or 不同意. Otherwise a
                            // non-empty isApproved writes 已审核 only for the exact text True after
                            // trimming, and 未审核 for anything else. Without any of these keys the
                            // marker stays as written.
                            if (cell != null && cell.ToString() == "已审核")
                            {
                                // Trace output records the row and column of each rewritten cell,
                                // for diagnostics only.
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                if (dataMaster.ContainsKey("isStop") && dataMaster["isStop"] == "True")
                                {
                                    row.GetCell(j).SetCellValue("已终止");
                                }
                                else {
                                    if (dataMaster.ContainsKey("other_appr_flag") && !string.IsNullOrEmpty(dataMaster["other_appr_flag"])
                                        && ("1".Equals(dataMaster["other_appr_flag"]) || "4".Equals(dataMaster["other_appr_flag"])))
                                    {
                                        if (dataMaster["other_appr_flag"] == "1") {
                                            row.GetCell(j).SetCellValue("同意");
                                        }
                                        else if (dataMaster["other_appr_flag"] == "4") {
                                            row.GetCell(j).SetCellValue("不同意");
                                        }
                                    } else if (dataMaster.ContainsKey("isApproved") && !string.IsNullOrEmpty(dataMaster["isApproved"]))
                                    {
                                        row.GetCell(j).SetCellValue(dataMaster["isApproved"].Trim().Equals("True") ? "已审核" : "未审核");
                                    }
                                }
                            }
                            else if (dataMaster.ContainsKey(cell==null?"":cell.ToString()))
                            {
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                // Matching uses the full cell text, so a placeholder must fill its
                                // cell alone. A cell reading "Date: order_date" is left untouched
                                // even if order_date is a key.
                                row.GetCell(j).SetCellValue(dataMaster[row.GetCell(j).ToString()].ToString());
                            }
                        }
                    }
                }

                //从此开始循环写入表格明细
                var rowStartIndex = sheet.LastRowNum;

                #region 处理明细
                // The detail header row is created at the index of the template's last row, and
                // data rows follow from the next index. For example, a template ending at row 12
                // gets its header at 12 and the first data row at 13. Column widths start at a
                // flat 2500 units and are recalculated at the end.
                if (dataDetail != null && dataDetail.Columns.Count > 0)
                {
                    var columnHeaderRow = sheet.CreateRow(rowStartIndex);

                    for (int i = 0; i < dataDetail.Columns.Count; i++)
                    {
                        sheet.SetColumnWidth(i, 2500);
                        var newCell = columnHeaderRow.CreateCell(i);
                        newCell.SetCellValue(dataDetail.Columns[i].ColumnName);
                    }
                }

                // The styles map links a formatter name to a number format string. Cells whose
                // column formatter matches a key get that bordered, formatted style.
                Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                if (dataDetail != null && dataDetail.Rows.Count > 0)
                {
                    // j starts at 1 so that DataTable row j-1 lands one sheet row below the
                    // header.
                    for (int j = 1; j <= dataDetail.Rows.Count; j++)
                    {
                        var newRow = sheet.CreateRow(rowStartIndex + j);

                        for (int i = 0; i < dataDetail.Columns.Count; i++)
                        {
                            var cell = newRow.CreateCell(i);
                            var cellVal = dataDetail.Rows[j - 1][i];
                            // Dispatch uses the column's CLR type name. Numeric types are written
                            // as doubles after a round trip through text, so a decimal 12.50
                            // becomes 12.5. DBNull leaves the cell empty. DateTime values that
                            // fail to parse or equal MinValue are also left empty. Any other type
                            // is written as its ToString text.
                            switch (dataDetail.Columns[i].DataType.Name)
                            {
                                case "Byte":
                                case "Int16":
                                case "Int32":
                                case "Int64":
                                case "Decimal":
                                case "Single":
                                case "Double":
                                    double dbValue = 0;
                                    if (cellVal == null || cellVal.Equals(DBNull.Value)) break;
                                    double.TryParse(cellVal.ToString(), out dbValue);
                                    cell.SetCellValue(dbValue);
                                    break;
                                case "DateTime":
                                    DateTime dtValue = DateTime.MinValue;
                                    if (cellVal == null || cellVal.Equals(DBNull.Value)) break;
                                    DateTime.TryParse(cellVal.ToString(), out dtValue);
                                    if (dtValue == DateTime.MinValue) break;
                                    cell.SetCellValue(dtValue);
                                    break;
                                default:
                                    if (cellVal != null && !cellVal.Equals(DBNull.Value))
                                    {
                                        cell.SetCellValue(cellVal.ToString());
                                    }
                                    break;
                            }

                            // The style lookup needs a column whose lowercased title equals the
                            // DataTable column name exactly. Table column names must therefore be
                            // lowercase to match: title Qty matches column qty but not Qty.
                            var currentCol = columns.Where(t => t.title.ToLower() == dataDetail.Columns[i].ColumnName).FirstOrDefault();
                            if (currentCol != null && styleDic.ContainsKey(currentCol.formatter))
                            {
                                var format = styleDic[currentCol.formatter];
                                cell.CellStyle = format;
                            }
                        }
                    }
                }
                #endregion
                // Auto-width pass. Row 0 must exist, because its LastCellNum sets how many columns
                // are measured. Widths are handled in whole characters: NPOI stores width in 1/256
                // of a character, hence the division here and the multiplication by 256
                // afterwards.
                var temp = sheet.GetRow(0);

                for (int i = 0; i <= temp.LastCellNum; i++)
                {
                    var orginalWidth = sheet.GetColumnWidth(i) / 256;
                    // Row 0 is not measured. Missing rows between 1 and LastRowNum are created
                    // empty so that every index has a row, and they add nothing to the width.
                    for (int j = 1; j <= sheet.LastRowNum; j++)
                    {
                        IRow currentRow;
                        if (sheet.GetRow(j) == null)
                        {
                            currentRow = sheet.CreateRow(j);
                        }
                        else
                        {
                            currentRow = sheet.GetRow(j);
                        }

                        if (currentRow.GetCell(i) != null)
                        {
                            ICell currentCell = currentRow.GetCell(i);
                            // Length is counted in bytes under Encoding.Default, so characters
                            // that take more than one byte in that encoding widen the column more
                            // than single-byte ones. Example: a width of 2500 gives 9 characters,
                            // a 12-byte value raises it to 13, and 3328 is stored.
                            int length = Encoding.Default.GetBytes(currentCell.ToString().Trim()).Length;
                            if (orginalWidth < length)
                            {
                                orginalWidth = length + 1;
                            }
                            // The cap stops one long value from stretching a column beyond 200
                            // characters.
                            if (orginalWidth > 200)//200是你自己定义的宽度
                            {
                                orginalWidth = 200;
                            }
                        }
                    }
                    sheet.SetColumnWidth(i, orginalWidth * 256);
                }

                return (workbook);
            }
        }

        //用于打印的统一方法
        static IWorkbook GenerateExcelData(Dictionary<string, string> dataMaster, DataSet dataDetail, List<ExcelColumn> columns, Dictionary<string, string> styles, string path)
        {
            // Print variant of the master/detail export. The template is named by plan_no alone,
            // so plan_no P1 opens Template\P1.xls beside path. Each DataTable in the DataSet is
            // stacked below the one before it.
            string xlsName = dataMaster["plan_no"].ToString();
            string templateFile = Path.GetDirectoryName(path) + "\\Template\\" + xlsName + ".xls";

            using (FileStream fileTempl = File.OpenRead(templateFile))
            {
                HSSFWorkbook workbook = new HSSFWorkbook(fileTempl);
                GenerateSummaryInformation(workbook);
                var sheet = workbook.GetSheetAt(0);
                                
                //处理自定义数据及打印数据
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    // Marker and placeholder replacement follows the same precedence as the
                    // single-table master/detail export.
                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        var lastCellNum = (int)row.LastCellNum;
                        for (int j = 0; j < lastCellNum; j++)
                        {
                            var cell = row.GetCell(j);
                            if (cell != null && cell.ToString() == "已审核")
                            {
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                if (dataMaster.ContainsKey("isStop") && dataMaster["isStop"] == "True")
                                {
                                    row.GetCell(j).SetCellValue("已终止");
                                }
                                else
                                {
                                    if (dataMaster.ContainsKey("other_appr_flag") && !string.IsNullOrEmpty(dataMaster["other_appr_flag"])
                                        && ("1".Equals(dataMaster["other_appr_flag"]) || "4".Equals(dataMaster["other_appr_flag"])))
                                    {
                                        if (dataMaster["other_appr_flag"] == "1")
                                        {
                                            row.GetCell(j).SetCellValue("同意");
                                        }
                                        else if (dataMaster["other_appr_flag"] == "4")
                                        {
                                            row.GetCell(j).SetCellValue("不同意");
                                        }
                                    }
                                    else if (dataMaster.ContainsKey("isApproved") && !string.IsNullOrEmpty(dataMaster["isApproved"]))
                                    {
                                        row.GetCell(j).SetCellValue(dataMaster["isApproved"].Trim().Equals("True") ? "已审核" : "未审核");
                                    }
                                }
                            }
                            else if (dataMaster.ContainsKey(cell == null ? "" : cell.ToString()))
                            {
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                row.GetCell(j).SetCellValue(dataMaster[row.GetCell(j).ToString()].ToString());
                            }
                        }
                    }
                }
                
                //从此开始循环写入表格明细
                var rowStartIndex = sheet.LastRowNum;
                // newRowStartIndex is a column offset added to every created cell. At 0, each
                // table starts in the first column.
                var newRowStartIndex = 0;

                #region 处理明细
                if (dataDetail != null && dataDetail.Tables.Count > 0)
                {
                    // Each table gets its own header row at rowStartIndex with its rows directly
                    // below, and rowStartIndex then moves past them. Example: a template whose
                    // last row is 5 and a 3-row first table give header 5, data 6 to 8, and the
                    // next table's header at 9.
                    for (int i = 0; i < dataDetail.Tables.Count; i++)
                    {
                        DataTable dtd = dataDetail.Tables[i];

                        var columnHeaderRow = sheet.CreateRow(rowStartIndex);

                        for (int c = 0; c < dtd.Columns.Count; c++)
                        {
                            sheet.SetColumnWidth(c, 2500);
                            var newCell = columnHeaderRow.CreateCell(c + newRowStartIndex);
                            newCell.SetCellValue(dtd.Columns[c].ColumnName);

                            //表头：单元格线
                            var cellStyleHeader = workbook.CreateCellStyle();
                            cellStyleHeader.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                            cellStyleHeader.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                            cellStyleHeader.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                            cellStyleHeader.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                            newCell.CellStyle = cellStyleHeader;
                        }

                        // The formatted styles are rebuilt for each table, which adds a new set of
                        // style objects from the same styles map every time.
                        Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                        // This plain bordered style is shared by every cell in the current table
                        // whose column has no usable formatter. Its borders are set again for each
                        // such cell.
                        var cellStyle = workbook.CreateCellStyle();

                        if (dataDetail != null && dtd.Rows.Count > 0)
                        {
                            for (int j = 1; j <= dtd.Rows.Count; j++)
                            {
                                var newRow = sheet.CreateRow(rowStartIndex + j);

                                for (int c = 0; c < dtd.Columns.Count; c++)
                                {
                                    var cell = newRow.CreateCell(c + newRowStartIndex);
                                    var cellVal = dtd.Rows[j - 1][c];
                                    switch (dtd.Columns[c].DataType.Name)
                                    {
                                        case "Byte":
                                        case "Int16":
                                        case "Int32":
                                        case "Int64":
                                        case "Decimal":
                                        case "Single":
                                        case "Double":
                                            double dbValue = 0;
                                            if (cellVal == null || cellVal.Equals(DBNull.Value)) break;
                                            double.TryParse(cellVal.ToString(), out dbValue);
                                            cell.SetCellValue(dbValue);
                                            break;
                                        case "DateTime":
                                            DateTime dtValue = DateTime.MinValue;
                                            if (cellVal == null || cellVal.Equals(DBNull.Value)) break;
                                            DateTime.TryParse(cellVal.ToString(), out dtValue);
                                            if (dtValue == DateTime.MinValue) break;
                                            cell.SetCellValue(dtValue);
                                            break;
                                        default:
                                            if (cellVal != null && !cellVal.Equals(DBNull.Value))
                                            {
                                                cell.SetCellValue(cellVal.ToString());
                                            }
                                            break;
                                    }

                                    // A cell whose column does not appear in columns at all gets
                                    // neither a formatted style nor the bordered style.
                                    var currentField = columns.Where(t => t.title.ToLower() == dtd.Columns[c].ColumnName).FirstOrDefault();
                                    if (currentField != null)
                                    {
                                        if (!string.IsNullOrEmpty(currentField.formatter) && styleDic.ContainsKey(currentField.formatter))
                                        {
                                            var format = styleDic[currentField.formatter];
                                            cell.CellStyle = format;
                                        }
                                        else
                                        {
                                            //表格边线样式
                                            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                                            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                                            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                                            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                                            cell.CellStyle = cellStyle;
                                        }
                                    }
                                }
                            }
                        }
                        rowStartIndex += dtd.Rows.Count + 1;
                    }
                }
                #endregion
                // Same width pass as the single-table export, measured across all stacked tables
                // at once.
                var temp = sheet.GetRow(0);

                for (int i = 0; i <= temp.LastCellNum; i++)
                {
                    var orginalWidth = sheet.GetColumnWidth(i) / 256;
                    for (int j = 1; j <= sheet.LastRowNum; j++)
                    {
                        IRow currentRow;
                        if (sheet.GetRow(j) == null)
                        {
                            currentRow = sheet.CreateRow(j);
                        }
                        else
                        {
                            currentRow = sheet.GetRow(j);
                        }
                        if (currentRow.GetCell(i) != null)
                        {
                            ICell currentCell = currentRow.GetCell(i);
                            int length = Encoding.Default.GetBytes(currentCell.ToString().Trim()).Length;
                            if (orginalWidth < length)//length + 1 比length要长1个单位，否则还是有可能出现被挤住变成######
                            {
                                orginalWidth = length + 1;
                            }
                            if (orginalWidth > 200)//200是你自己定义的宽度
                            {
                                orginalWidth = 200;
                            }
                        }
                    }
                    sheet.SetColumnWidth(i, orginalWidth * 256);
                }
                return (workbook);
            }
        }

        /// <summary>
        /// Builds the same workbook as the file overload and returns its .xls bytes from an
        /// in-memory stream instead of writing a file.
        /// </summary>
        public static byte[] GenerateExcel(DataTable data)
        {
            IWorkbook workbook = GenerateExcelData(data);
            using (MemoryStream ms = new MemoryStream())
            {
                workbook.Write(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 把数据导出到内存流
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static IWorkbook GenerateExcelData(DataTable data)
        {
            // Builds a plain single-sheet .xls. Row 0 holds captions and rows 1 to n hold data.
            // Every cell shares one bordered style, and columns are auto-sized at the end.
            IWorkbook workbook = new HSSFWorkbook();
            GenerateSummaryInformation((HSSFWorkbook)workbook);
            ISheet sheet = workbook.CreateSheet("Sheet1");

            // 文本单元格样式
            // 默认只生成一个样式
            Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, new Dictionary<string, string> {
                { 
                    string.Empty, 
                    string.Empty
                }
            });

            #region 表头
            if (data != null && data.Columns.Count > 0)
            {
                IRow columnHeaderRow = sheet.CreateRow(0);
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    ICell cell = columnHeaderRow.CreateCell(i);
                    cell.CellStyle = styleDic[string.Empty];
                    // Caption falls back to ColumnName when empty. A DataColumn's Caption defaults
                    // to its name, so the fallback only applies when the caption was set to empty.
                    string caption = data.Columns[i].Caption;
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = data.Columns[i].ColumnName;
                    }
                    cell.SetCellValue(caption);
                }
            }
            #endregion
            #region 表体

            if (data != null && data.Rows.Count > 0)
            {
                for (int j = 1; j <= data.Rows.Count; j++)
                {
                    // DataTable row j-1 goes to sheet row j, directly under the caption row.
                    IRow newRow = sheet.CreateRow(j);

                    for (int i = 0; i < data.Columns.Count; i++)
                    {
                        ICell cell = newRow.CreateCell(i);
                        cell.CellStyle = styleDic[string.Empty];
                        var cellVal = data.Rows[j - 1][i];

                        switch (data.Columns[i].DataType.Name)
                        {
                            case "Byte":
                            case "Int16":
                            case "Int32":
                            case "Int64":
                            case "Decimal":
                            case "Single":
                            case "Double":
                                double dbValue = 0;
                                // continue moves on to the next column, leaving the cell styled
                                // but without a value, so a numeric DBNull shows as an empty
                                // bordered cell.
                                if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                double.TryParse(cellVal.ToString(), out dbValue);
                                cell.SetCellValue(dbValue);
                                break;
                            case "DateTime":
                                DateTime dtValue = DateTime.MinValue;
                                if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                DateTime.TryParse(cellVal.ToString(), out dtValue);
                                if (dtValue == DateTime.MinValue) continue;
                                cell.SetCellValue(dtValue);
                                break;
                            default:
                                if (cellVal != null && !cellVal.Equals(DBNull.Value))
                                {
                                    cell.SetCellValue(cellVal.ToString());
                                }
                                break;
                        }
                    }
                }
            }
            #endregion

            // Row 0 exists only when data has columns, and the width pass depends on it.
            var temp = sheet.GetRow(0);

            for (int i = 0; i <= temp.LastCellNum; i++)
            {
                var orginalWidth = sheet.GetColumnWidth(i) / 256;
                for (int j = 1; j <= sheet.LastRowNum; j++)
                {
                    IRow currentRow;
                    if (sheet.GetRow(j) == null)
                    {
                        currentRow = sheet.CreateRow(j);
                    }
                    else
                    {
                        currentRow = sheet.GetRow(j);
                    }

                    if (currentRow.GetCell(i) != null)
                    {
                        ICell currentCell = currentRow.GetCell(i);
                        int length = Encoding.Default.GetBytes(currentCell.ToString().Trim()).Length;
                        if (orginalWidth < length)
                        {
                            orginalWidth = length + 1;
                        }
                        if (orginalWidth > 200)//200是你自己定义的宽度
                        {
                            orginalWidth = 200;
                        }
                    }
                }
                // The final width is stored back in 1/256-character units, for example 13
                // characters as 3328.
                sheet.SetColumnWidth(i, orginalWidth * 256);
            }
            return (workbook);
        }

        /// <summary>
        /// Writes a list of entities with one column per ExcelColumn. Each value is read by field
        /// name and converted by GetPropertyValue or GetPropertyValueDynamic. It may then pass
        /// through the named formatter and is written with the SetCellValue overload chosen at run
        /// time. When data is null or columns is empty the sheet has no rows. An empty list still
        /// gets its header row.
        /// </summary>
        static IWorkbook GenerateExcelData<TEntity>(List<TEntity> data, List<ExcelColumn> columns, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, bool isDynamic = false)
        {
            //生成一个实例
            HSSFWorkbook workbook = new HSSFWorkbook();
            GenerateSummaryInformation(workbook);
            //生成一个子表
            ISheet sheet = workbook.CreateSheet("Sheet1");

            if (data != null && columns != null && columns.Count > 0)
            {
                // Sorting means orderIndex, not list position, decides each column's place, and
                // widths and cells follow that sorted order.
                var cols = columns.OrderBy(e => e.orderIndex).ToList();
                IRow columnHeaderRow = sheet.CreateRow(0);
                for (int i = 0; i < cols.Count; i++)
                {
                    ExcelColumn column = cols[i];
                    // width is in the caller's units, with 75 as the default. width*256*10/75 maps
                    // 75 to 2560, which is 10 characters, and 150 to 5120. The multiplication
                    // happens first, so integer division truncates only the final result.
                    int width = 75;
                    if (column.width.HasValue)
                    {
                        width = column.width.Value;
                    }
                    sheet.SetColumnWidth(i, width * 256 * 10 / 75);

                    ICell cell = columnHeaderRow.CreateCell(i);
                    cell.SetCellValue(column.title);
                }

                // Styles are created after the header, so header cells keep the workbook's default
                // style.
                Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                if (data != null && data.Count > 0)
                {
                    for (int j = 1; j <= data.Count; j++)
                    {
                        IRow newRow = sheet.CreateRow(j);
                        var item = data[j - 1];

                        for (int i = 0; i < cols.Count; i++)
                        {
                            ExcelColumn col = cols[i];
                            ICell cell = newRow.CreateCell(i);
                            // dynamic lets SetCellValue below bind to the double, DateTime or
                            // string overload that matches the value actually returned.
                            dynamic val;
                            if (isDynamic)
                            {
                                val = GetPropertyValueDynamic(col.field, item);
                            }
                            else
                            {
                                val = GetPropertyValue(col.field, item);
                            }

                            // A null value leaves the cell empty, but it still receives the style
                            // and alignment below.
                            if (val != null)
                            {
                                dynamic value = val;
                                // col.formatter is the key into both formatters and styleDic, so
                                // one name can transform the value and also pick the number
                                // format. The formatter receives the converted value and the whole
                                // item, and its return value is what the cell gets.
                                if (formatters.ContainsKey(col.formatter))
                                {
                                    ExcelColumnFormatter formatter = formatters[col.formatter];
                                    if (formatter != null)
                                    {
                                        value = formatter(val, item);
                                    }
                                }
                                cell.SetCellValue(value);
                            }

                            if (styleDic.ContainsKey(col.formatter))
                            {
                                ICellStyle format = styleDic[col.formatter];
                                cell.CellStyle = format;
                            }

                            // Alignment is written onto whatever style object the cell now
                            // carries, so all cells sharing that object end up with the alignment
                            // set last. center, left and right are matched without regard to case.
                            // Any other text gives General.
                            if (!string.IsNullOrEmpty(col.align))
                            {
                                if (col.align.ToLower() == "center")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Center;
                                }
                                else if (col.align.ToLower() == "left")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Left;
                                }
                                else if (col.align.ToLower() == "right")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Right;
                                }
                                else
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.General;
                                }
                            }
                            else
                            {
                                cell.CellStyle.Alignment = HorizontalAlignment.General;
                            }
                        }
                    }
                }
            }

            return (workbook);
        }

        /// <summary>
        /// Builds one style per entry of styles, under the same key. The value is a number format
        /// string registered through the workbook's data format table. Every style gets thin
        /// borders on all four sides. Each call adds new style objects to the workbook.
        /// </summary>
        private static Dictionary<string, ICellStyle> CreateStyleDic(IWorkbook wk, Dictionary<string, string> styles)
        {
            Dictionary<string, ICellStyle> styleDic = new Dictionary<string, ICellStyle>();
            IDataFormat format = wk.CreateDataFormat();

            ICellStyle cellStyle = null;

            foreach (var style in styles)
            {
                cellStyle = wk.CreateCellStyle();
                // styles[style.Key] is the same string as style.Value.
                cellStyle.DataFormat = format.GetFormat(styles[style.Key]);
                cellStyle.BorderLeft = BorderStyle.Thin;
                cellStyle.BorderRight = BorderStyle.Thin;
                cellStyle.BorderTop = BorderStyle.Thin;
                cellStyle.BorderBottom = BorderStyle.Thin;
                styleDic.Add(style.Key, cellStyle);
            }
            return (styleDic);
        }

        /// <summary>
        /// 从数据行获取单元格值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="row"></param>
        /// <param name="cols"></param>
        /// <returns></returns>
        static object GetDataCellValue(string fieldName, DataRow row, DataColumnCollection cols)
        {
            // Reads fieldName from a DataRow and converts it by the column's declared type. A
            // missing row, column collection or column yields null. A DBNull in a numeric column
            // becomes 0, because its empty text fails to parse and the parse default is returned.
            // In a DateTime column it becomes null. In other columns it becomes an empty string.
            if (row == null || cols == null)
            {
                return (null);
            }
            DataColumn col = cols[fieldName];
            if (col == null)
            {
                return (null);
            }

            Type pType = col.DataType;
            object pVal = row[fieldName];

            return ConvertObjectToDynamic(pVal, pType);
        }

        /// <summary>
        /// 使用反射从实体对象属性获取值
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        static object GetPropertyValue(string propertyName, object obj)
        {
            // Reads a public property by exact, case-sensitive name through reflection. A null
            // object or an unknown name yields null.
            if (obj == null)
            {
                return (null);
            }
            PropertyInfo pInfo = obj.GetType().GetProperty(propertyName);
            if (pInfo == null)
            {
                return (null);
            }

            Type pType = pInfo.PropertyType;
            // Nullable<T> is unwrapped so that an int? property is converted like an int, and a
            // null int? value comes back as null.
            if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                pType = pType.GetGenericArguments()[0];
            }
            object pVal = pInfo.GetValue(obj);

            return ConvertObjectToDynamic(pVal, pType);
        }

        /// <summary>
        /// Normalises a value for writing. The seven numeric type names become double through
        /// ToString and double.TryParse. DateTime stays a DateTime unless it parses to MinValue,
        /// which gives null. Any other type becomes its ToString text. A null input yields null in
        /// every branch. Numeric text that fails to parse returns 0, so Decimal 3.20 gives 3.2 and
        /// unparsable text gives 0.
        /// </summary>
        private static dynamic ConvertObjectToDynamic(object v, Type pType)
        {
            switch (pType.Name)
            {
                case "Byte":
                case "Int16":
                case "Int32":
                case "Int64":
                case "Decimal":
                case "Single":
                case "Double":
                    double dbValue = 0;
                    if (v != null)
                    {
                        double.TryParse(v.ToString(), out dbValue);
                        return (dbValue);
                    }
                    break;
                case "DateTime":
                    DateTime dtValue = DateTime.MinValue;
                    if (v != null)
                    {
                        DateTime.TryParse(v.ToString(), out dtValue);
                        if (dtValue != DateTime.MinValue)
                        {
                            return (dtValue);
                        }
                    }
                    break;
                default:
                    if (v != null)
                    {
                        return v.ToString();
                    }
                    break;
            }
            return (null);
        }

        /// <summary>
        /// 从动态对象获取属性值
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        static object GetPropertyValueDynamic(string propertyName, object obj)
        {
            // Looks the field up in an object that implements IDictionary<string, object>, as
            // ExpandoObject does. A null object, a missing key or a null value yields null. The
            // value's runtime type then drives the same conversions as ConvertObjectToDynamic.
            if (obj == null)
            {
                return (null);
            }
            var expandoDic = obj as IDictionary<string, object>;
            object val = null;
            if (!expandoDic.TryGetValue(propertyName, out val))
            {
                return (null);
            }

            if (val == null)
            {
                return (null);
            }

            Type pType = val.GetType();
            if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                pType = pType.GetGenericArguments()[0];
            }

            switch (pType.Name)
            {
                case "Byte":
                case "Int16":
                case "Int32":
                case "Int64":
                case "Decimal":
                case "Single":
                case "Double":
                    double dbValue = 0;
                    if (val != null)
                    {
                        double.TryParse(val.ToString(), out dbValue);
                        return (dbValue);
                    }
                    break;
                case "DateTime":
                    DateTime dtValue = DateTime.MinValue;
                    if (val != null)
                    {
                        DateTime.TryParse(val.ToString(), out dtValue);
                        if (dtValue != DateTime.MinValue)
                        {
                            return (dtValue);
                        }
                    }
                    break;
                default:
                    if (val != null)
                    {
                        return val.ToString();
                    }
                    break;
            }
            return (null);
        }

        private static void GenerateSummaryInformation(HSSFWorkbook workBook)
        {
            // Replaces the .xls document and summary property sets with new ones carrying fixed
            // company and author strings and an empty subject.
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            dsi.Company = "示例企业";
            //新建用来保存摘要性信息的对象SummaryInformation
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "";
            si.Author = "tdSystem";

            //将摘要封装到工作簿
            workBook.DocumentSummaryInformation = dsi;
            workBook.SummaryInformation = si;
        }

        /// <summary>
        /// Builds an .xls list of rejected item codes. When line numbers are supplied the sheet has
        /// two columns, the line number then colName. Without them it has colName alone. When
        /// lstInvalidNum is non-empty it must be at least as long as lstInvalidItemNo, because
        /// entries are paired by index. An empty item list leaves the sheet completely blank.
        /// </summary>
        private static IWorkbook GenerateExcelData(List<string> lstInvalidItemNo, List<int> lstInvalidNum, string colName = "货号")
        {
            IWorkbook workbook = new HSSFWorkbook();
            GenerateSummaryInformation((HSSFWorkbook)workbook);
            ISheet sheet = workbook.CreateSheet("Sheet1");
            Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, new Dictionary<string, string> {
                {
                    string.Empty,
                    string.Empty
                }
            });
            if (lstInvalidItemNo.Count() > 0)
            {
                IRow columnHeaderRow = sheet.CreateRow(0);
                if (lstInvalidNum.Count() > 0)
                {
                    ICell cell = columnHeaderRow.CreateCell(0);
                    cell.CellStyle = styleDic[string.Empty];
                    string caption = "行号";
                    cell.SetCellValue(caption);
                    ICell cellNo = columnHeaderRow.CreateCell(1);
                    cellNo.CellStyle = styleDic[string.Empty];
                    string captionNo = colName;
                    cellNo.SetCellValue(captionNo);
                }
                else
                {
                    ICell cellNo = columnHeaderRow.CreateCell(0);
                    cellNo.CellStyle = styleDic[string.Empty];
                    string captionNo = colName;
                    cellNo.SetCellValue(captionNo);
                }
            }
            if (lstInvalidItemNo.Count() > 0)
            {
                for (int j = 1; j <= lstInvalidItemNo.Count(); j++)
                {
                    IRow newRow = sheet.CreateRow(j);
                    if (lstInvalidNum.Count() > 0)
                    {
                        ICell cell = newRow.CreateCell(0);
                        cell.CellStyle = styleDic[string.Empty];
                        var cellVal = lstInvalidNum[j - 1];
                        // Line numbers are written as text, not as numeric cells.
                        cell.SetCellValue(cellVal.ToString());
                        ICell cellNo = newRow.CreateCell(1);
                        cellNo.CellStyle = styleDic[string.Empty];
                        var cellNoVal = lstInvalidItemNo[j - 1];
                        cellNo.SetCellValue(cellNoVal.ToString());
                    }
                    else 
                    {
                        ICell cellNo = newRow.CreateCell(0);
                        cellNo.CellStyle = styleDic[string.Empty];
                        var cellNoVal = lstInvalidItemNo[j - 1];
                        cellNo.SetCellValue(cellNoVal.ToString());
                    }
                }
            }
            return (workbook);
        }

        /// <summary>
        ///导出XLSX
        /// </summary>
        /// <param name="data"></param>
        /// <param name="path"></param>
        public static void GenerateExcelXLSX(DataTable data, string path)
        {
            // Same layout as the .xls DataTable export but without the auto-width pass, written as
            // OpenXML to path.
            IWorkbook workbook = GenerateExcelDataXLSX(data);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }


        /// <summary>
        /// 导出XLSX
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="data"></param>
        /// <param name="columns"></param>
        /// <param name="formatters"></param>
        /// <param name="styles"></param>
        /// <param name="path"></param>
        public static void GenerateExcelXLSX<TEntity>(List<TEntity> data, List<ExcelColumn> columns, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, string path)
        {
            // Entity-list export as .xlsx. Fields are always read by reflection here, because this
            // path has no dynamic option.
            IWorkbook workbook = GenerateExcelDataXLSX<TEntity>(data, columns, formatters, styles);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }

        public static void GenerateExcelXLSX(Dictionary<string, string> dataMaster, DataTable dateDetails, string path)
        {
            // Master/detail .xlsx export. The template is Template\<prefix>.xlsx in the directory
            // of path.
            IWorkbook workbook = GenerateExcelDataXLSX(dataMaster, dateDetails, path);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }

        /// <summary>
        ///  一条主档，多条多行明细
        /// </summary>
        /// <param name="dataMaster"></param>
        /// <param name="dataDetail"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        static IWorkbook GenerateExcelDataXLSX(Dictionary<string, string> dataMaster, DataTable dataDetail, string path)
        {
            // Template choice here uses only the two-character sheet_no prefix and the ByStop
            // suffix for status 3 or 5. ex_template and the ByJiCi variant are not read in this
            // variant.
            string sheetNo = dataMaster["sheet_no"].ToString();
            string templatePrefix = sheetNo.Substring(0, 2);

            if (dataMaster.ContainsKey("order_status"))
            {
                if (dataMaster["order_status"].ToString() == "3" || dataMaster["order_status"].ToString() == "5")
                {
                    templatePrefix += "ByStop";
                }
            }
            string templateFile = Path.GetDirectoryName(path) + "\\Template\\" + templatePrefix + ".xlsx";

            using (FileStream fileTempl = File.OpenRead(templateFile))
            {
                XSSFWorkbook workbook = new XSSFWorkbook(fileTempl);
                GenerateSummaryInformationXLSX(workbook);
                var sheet = workbook.GetSheetAt(0);

                //处理自定义数据及打印数据
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        var lastCellNum = (int)row.LastCellNum;
                        for (int j = 0; j < lastCellNum; j++)
                        {
                            var cell = row.GetCell(j);
                            if (cell != null && cell.ToString() == "已审核")
                            {
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                // The stop check and the approval-flag check are separate ifs
                                // here, so isStop True with other_appr_flag 1 ends as 同意. Flags
                                // other than 1 or 4 leave whatever the stop check wrote.
                                // isApproved is not read in this variant.
                                if (dataMaster.ContainsKey("isStop") && dataMaster["isStop"] == "True")
                                {
                                    row.GetCell(j).SetCellValue("已终止");
                                }
                                if (dataMaster.ContainsKey("other_appr_flag") && !string.IsNullOrEmpty(dataMaster["other_appr_flag"]))
                                {
                                    if (dataMaster["other_appr_flag"] == "1")
                                    {
                                        row.GetCell(j).SetCellValue("同意");
                                    }
                                    else if (dataMaster["other_appr_flag"] == "4")
                                    {
                                        row.GetCell(j).SetCellValue("不同意");
                                    }
                                }
                            }
                            else if (dataMaster.ContainsKey(cell == null ? "" : cell.ToString()))
                            {
                                Trace.WriteLine("rowIndex:" + i + ",cellIndex:" + j);
                                row.GetCell(j).SetCellValue(dataMaster[row.GetCell(j).ToString()].ToString());
                            }
                        }
                    }
                }

                //从此开始循环写入表格明细
                var rowStartIndex = sheet.LastRowNum;

                #region 处理明细
                // Detail header and rows are placed as in the .xls version, starting at the
                // template's last row index. No formatter styles and no width recalculation are
                // applied.
                if (dataDetail != null && dataDetail.Columns.Count > 0)
                {
                    var columnHeaderRow = sheet.CreateRow(rowStartIndex);

                    for (int i = 0; i < dataDetail.Columns.Count; i++)
                    {
                        sheet.SetColumnWidth(i, 2500);
                        var newCell = columnHeaderRow.CreateCell(i);
                        newCell.SetCellValue(dataDetail.Columns[i].ColumnName);
                    }
                }

                if (dataDetail != null && dataDetail.Rows.Count > 0)
                {
                    for (int j = 1; j <= dataDetail.Rows.Count; j++)
                    {
                        var newRow = sheet.CreateRow(rowStartIndex + j);

                        for (int i = 0; i < dataDetail.Columns.Count; i++)
                        {
                            var cell = newRow.CreateCell(i);
                            var cellVal = dataDetail.Rows[j - 1][i];
                            switch (dataDetail.Columns[i].DataType.Name)
                            {
                                case "Byte":
                                case "Int16":
                                case "Int32":
                                case "Int64":
                                case "Decimal":
                                case "Single":
                                case "Double":
                                    double dbValue = 0;
                                    // continue moves on to the next column and leaves this cell
                                    // without a value.
                                    if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                    double.TryParse(cellVal.ToString(), out dbValue);
                                    cell.SetCellValue(dbValue);
                                    break;
                                case "DateTime":
                                    DateTime dtValue = DateTime.MinValue;
                                    if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                    DateTime.TryParse(cellVal.ToString(), out dtValue);
                                    if (dtValue == DateTime.MinValue) continue;
                                    cell.SetCellValue(dtValue);
                                    break;
                                default:
                                    if (cellVal != null && !cellVal.Equals(DBNull.Value))
                                    {
                                        cell.SetCellValue(cellVal.ToString());
                                    }
                                    break;
                            }
                        }
                    }
                }
                #endregion

                return (workbook);
            }
        }

        /// <summary>
        /// 把数据导出到内存流XLSX
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] GenerateExcelXLSX(DataTable data)
        {
            // Returns .xlsx bytes from an in-memory stream instead of writing a file.
            IWorkbook workbook = GenerateExcelDataXLSX(data);
            using (MemoryStream ms = new MemoryStream())
            {
                workbook.Write(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 把数据导出到内存流XLSX
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static IWorkbook GenerateExcelDataXLSX(DataTable data)
        {
            // Same header and body layout, with one shared bordered style, as the .xls DataTable
            // builder, but without the auto-width pass.
            XSSFWorkbook workbook = new XSSFWorkbook();
            GenerateSummaryInformationXLSX(workbook);
            ISheet sheet = workbook.CreateSheet("Sheet1");

            // 文本单元格样式
            // 默认只生成一个样式
            Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, new Dictionary<string, string> {
                {
                    string.Empty,
                    string.Empty
                }
            });

            #region 表头
            if (data != null && data.Columns.Count > 0)
            {
                IRow columnHeaderRow = sheet.CreateRow(0);
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    ICell cell = columnHeaderRow.CreateCell(i);
                    cell.CellStyle = styleDic[string.Empty];
                    string caption = data.Columns[i].Caption;
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = data.Columns[i].ColumnName;
                    }
                    cell.SetCellValue(caption);
                }
            }
            #endregion
            #region 表体

            if (data != null && data.Rows.Count > 0)
            {
                for (int j = 1; j <= data.Rows.Count; j++)
                {
                    IRow newRow = sheet.CreateRow(j);

                    for (int i = 0; i < data.Columns.Count; i++)
                    {
                        ICell cell = newRow.CreateCell(i);
                        cell.CellStyle = styleDic[string.Empty];
                        var cellVal = data.Rows[j - 1][i];

                        switch (data.Columns[i].DataType.Name)
                        {
                            case "Byte":
                            case "Int16":
                            case "Int32":
                            case "Int64":
                            case "Decimal":
                            case "Single":
                            case "Double":
                                double dbValue = 0;
                                if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                double.TryParse(cellVal.ToString(), out dbValue);
                                cell.SetCellValue(dbValue);
                                break;
                            case "DateTime":
                                DateTime dtValue = DateTime.MinValue;
                                if (cellVal == null || cellVal.Equals(DBNull.Value)) continue;
                                DateTime.TryParse(cellVal.ToString(), out dtValue);
                                if (dtValue == DateTime.MinValue) continue;
                                cell.SetCellValue(dtValue);
                                break;
                            default:
                                if (cellVal != null && !cellVal.Equals(DBNull.Value))
                                {
                                    cell.SetCellValue(cellVal.ToString());
                                }
                                break;
                        }
                    }
                }
            }
            #endregion

            return (workbook);
        }

        /// <summary>
        /// XLSX
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="data"></param>
        /// <param name="columns"></param>
        /// <param name="formatters"></param>
        /// <param name="styles"></param>
        /// <returns></returns>
        private static IWorkbook GenerateExcelDataXLSX<TEntity>(List<TEntity> data, List<ExcelColumn> columns, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles)
        {
            //生成一个实例
            XSSFWorkbook workbook = new XSSFWorkbook();
            GenerateSummaryInformationXLSX(workbook);
            //生成一个子表
            ISheet sheet = workbook.CreateSheet("Sheet1");

            if (data != null && columns != null && columns.Count > 0)
            {
                var cols = columns.OrderBy(e => e.orderIndex).ToList();
                IRow columnHeaderRow = sheet.CreateRow(0);
                for (int i = 0; i < cols.Count; i++)
                {
                    ExcelColumn column = cols[i];
                    int width = 75;
                    if (column.width.HasValue)
                    {
                        width = column.width.Value;
                    }
                    sheet.SetColumnWidth(i, width * 256 * 10 / 75);

                    ICell cell = columnHeaderRow.CreateCell(i);
                    cell.SetCellValue(column.title);
                }

                Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                if (data != null && data.Count > 0)
                {
                    for (int j = 1; j <= data.Count; j++)
                    {
                        IRow newRow = sheet.CreateRow(j);
                        var item = data[j - 1];

                        for (int i = 0; i < cols.Count; i++)
                        {
                            ExcelColumn col = cols[i];
                            ICell cell = newRow.CreateCell(i);
                            // Values always come through reflection in this builder. Formatter,
                            // style and alignment handling match the .xls entity builder.
                            var val = GetPropertyValue(col.field, item);

                            if (val != null)
                            {
                                dynamic value = val;
                                if (formatters.ContainsKey(col.formatter))
                                {
                                    ExcelColumnFormatter formatter = formatters[col.formatter];
                                    if (formatter != null)
                                    {
                                        value = formatter(val, item);
                                    }
                                }
                                cell.SetCellValue(value);
                            }

                            if (styleDic.ContainsKey(col.formatter))
                            {
                                ICellStyle format = styleDic[col.formatter];
                                cell.CellStyle = format;
                            }

                            if (!string.IsNullOrEmpty(col.align))
                            {
                                if (col.align.ToLower() == "center")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Center;
                                }
                                else if (col.align.ToLower() == "left")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Left;
                                }
                                else if (col.align.ToLower() == "right")
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.Right;
                                }
                                else
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.General;
                                }
                            }
                            else
                            {
                                cell.CellStyle.Alignment = HorizontalAlignment.General;
                            }
                        }
                    }
                }
            }

            return (workbook);
        }

        private static void GenerateSummaryInformationXLSX(XSSFWorkbook workBook)
        {
        }

        private static IWorkbook GenerateExcelDataXLSX(List<string> lstInvalidItemNo, List<int> lstInvalidNum)
        {
            // .xlsx counterpart of the invalid-item list. No cell styles are applied, and the item
            // column header is fixed text, not taken from a parameter.
            XSSFWorkbook workbook = new XSSFWorkbook();
            GenerateSummaryInformationXLSX(workbook);
            ISheet sheet = workbook.CreateSheet("Sheet1");
            if (lstInvalidItemNo.Count() > 0)
            {
                IRow columnHeaderRow = sheet.CreateRow(0);
                if (lstInvalidNum.Count() > 0)
                {
                    ICell cell = columnHeaderRow.CreateCell(0);
                    string caption = "行号";
                    cell.SetCellValue(caption);
                    ICell cellNo = columnHeaderRow.CreateCell(1);
                    string captionNo = "货号";
                    cellNo.SetCellValue(captionNo);
                }
                else
                {
                    ICell cellNo = columnHeaderRow.CreateCell(0);
                    string captionNo = "货号";
                    cellNo.SetCellValue(captionNo);

                }
            }
            if (lstInvalidItemNo.Count() > 0)
            {
                for (int j = 1; j <= lstInvalidItemNo.Count(); j++)
                {
                    IRow newRow = sheet.CreateRow(j);
                    if (lstInvalidNum.Count() > 0)
                    {
                        ICell cell = newRow.CreateCell(0);
                        int cellVal = lstInvalidNum[j - 1];
                        cell.SetCellValue(cellVal.ToString());
                        ICell cellNo = newRow.CreateCell(1);
                        var cellNoVal = lstInvalidItemNo[j - 1];
                        cellNo.SetCellValue(cellNoVal.ToString());
                    }
                    else
                    {
                        ICell cellNo = newRow.CreateCell(0);
                        var cellNoVal = lstInvalidItemNo[j - 1];
                        cellNo.SetCellValue(cellNoVal.ToString());
                    }

                }
            }
            return (workbook);
        }
        /// <summary>
        /// 导出条码错误到xls
        /// </summary>
        /// <param name="lstInvalidItemNo"></param>
        /// <param name="path"></param>
        public static void GenerateExcel(List<string> lstInvalidItemNo, List<int> lstInvalidNum, string path, string colName = "货号")
        {
            // Writes the invalid-item list as .xls, with colName as the title of the item column.
            IWorkbook workbook = GenerateExcelData(lstInvalidItemNo, lstInvalidNum, colName);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }
        /// <summary>
        /// 导出一个对象的错误到xls
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lstInvalidItemNo"></param>
        /// <param name="path"></param>
        public static void GenerateExcel<T>(List<T> lstInvalidItemNo, string path)
        {
            // Exports any list of objects through their attribute-marked properties, as .xls
            // content written to path.
            IWorkbook workbook = GenerateExcelData<T>(lstInvalidItemNo);
            using (FileStream fs = File.Create(path))
            {
                workbook.Write(fs);
            }
        }
        /// <summary>
        /// 获取Excel的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lstInvalidItemNo"></param>
        /// <returns></returns>
        private static IWorkbook GenerateExcelData<T>(List<T> lstInvalidItemNo)
        {
            //生成一个实例
            HSSFWorkbook workbook = new HSSFWorkbook();
            GenerateSummaryInformation(workbook);
            //生成一个子表
            ISheet sheet = workbook.CreateSheet("Sheet1");
            // Columns come from the public properties of T that carry ColumnNameAttribute, whose
            // Name is the header text. ColumnOrderAttribute.OrderNum, when present, fixes the
            // column index. Otherwise the index is the count of marked properties seen so far.
            // Example: A without order, B with order 5 and C without order land in columns 0, 5
            // and 2.
            var type = typeof(T);
            //按有ColumnName属性获取要显示的列
            var propertys = type.GetProperties().Where(pi => Attribute.IsDefined(pi, typeof(ColumnNameAttribute))).ToList();
            // Nothing is written, not even the header, when the list is empty or T has no marked
            // property.
            if (lstInvalidItemNo.Count() > 0 && propertys.Count() > 0)
            {

                IRow columnHeaderRow = sheet.CreateRow(0);
                int i = 0;
                int j = 0;
                foreach (var item in propertys)
                {
                    var attributeName = item.GetCustomAttribute(typeof(ColumnNameAttribute)) as ColumnNameAttribute;
                    var attributeOrderNum = item.GetCustomAttribute(typeof(ColumnOrderAttribute)) as ColumnOrderAttribute;
                    if (attributeName != null)
                    {
                        j = i;
                        if (attributeOrderNum != null)
                        {
                            j = attributeOrderNum.OrderNum;
                        }
                        ICell cell = columnHeaderRow.CreateCell(j);
                        string caption = attributeName.Name;

                        cell.SetCellValue(caption);

                        i++;
                    }
                }
                int k = 1;
                foreach (var m in lstInvalidItemNo)
                {
                    // Rows start at 1 under the header, one per list element in list order. Column
                    // positions are worked out again for each row with the same rule as the
                    // header.
                    IRow newRow = sheet.CreateRow(k);
                    int x = 0;
                    int y = 0;
                    foreach (var item in propertys)
                    {

                        var attributeName = item.GetCustomAttribute(typeof(ColumnNameAttribute)) as ColumnNameAttribute;
                        var attributeOrderNum = item.GetCustomAttribute(typeof(ColumnOrderAttribute)) as ColumnOrderAttribute;
                        if (attributeName != null)
                        {
                            y = x;
                            if (attributeOrderNum != null)
                            {
                                y = attributeOrderNum.OrderNum;
                            }
                            ICell cell = newRow.CreateCell(y);
                            // Each value is turned into text by SIConverter.TryStr with an empty
                            // fallback and then trimmed, so numbers and dates are written as
                            // strings.
                            string cellVal = SIConverter.TryStr(item.GetValue(m, null), "").Trim();
                            cell.SetCellValue(cellVal);

                            x++;
                        }
                    }
                    k++;
                }
            }
            return (workbook);
        }

        /// <summary>
        /// 导出ZIPXLSX
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="data"></param>
        /// <param name="columns"></param>
        /// <param name="formatters"></param>
        /// <param name="styles"></param>
        /// <param name="path"></param>
        public static void GenerateExcelXLSXZip<TEntity>(List<TEntity> data, List<ExcelColumn> columns
            , Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, string path, ref string zipFileName, int limitSize = 0)
        {
            //限制大小
            int dataSize = 10000;
            // Splits data into chunks of dataSize rows, writes each chunk as its own .xlsx, zips
            // them into path-without-extension.zip and deletes the chunk files. Default chunk size
            // is 10000, and limitSize above 0 replaces it. zipFileName only has its extension
            // rewritten; the archive's location comes from path.
            if (limitSize > 0)
            {
                dataSize = limitSize;
            }

            //规定列进行分块
            int totalCount = data.Count;
            // Example: 25000 rows with a size of 10000 give blockCount 2 and left 5000. The chunks
            // are written as r_1_10000, r_10001_20000 and r_20001_25000, each with path's
            // extension.
            int blockCount = totalCount / dataSize;
            int startIndex = 0;
            int blockSize = 0;
            int left = 0;
            if (totalCount % dataSize > 0)
            {
                left = totalCount % dataSize;
            }
            //写入新增数据文件      
            List<string> fileNames = new List<string>();
            // path must contain a dot. The text before the last dot is the base for chunk names
            // and for the archive, and the rest is reused as each chunk's extension.
            int dotIndex = path.LastIndexOf(".");
            string path1 = path.Substring(0, dotIndex);
            string path2 = path.Substring(dotIndex, path.Length - dotIndex);
            for (int j = 0; j < blockCount; j++)
            {
                if (j == 0)
                {
                    startIndex = 0;
                    blockSize = dataSize;
                }
                else
                {
                    startIndex += dataSize;
                    blockSize = dataSize;
                }
                // GetRange copies the chunk's element references into a new list and leaves the
                // source list unchanged.
                var text = data.GetRange(startIndex, blockSize);
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                // Each chunk goes through the public .xlsx entity export, so formatters and styles
                // apply to every chunk exactly as in a single-file export.
                GenerateExcelXLSX<TEntity>(text, columns, formatters, styles, writeFileName);
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }
            //小于blockSize文件
            if (left > 0)
            {
                //去掉原来的参数
                startIndex = startIndex + blockSize;
                // The remainder chunk starts where the last full chunk ended. With no full chunks,
                // startIndex and blockSize are both 0, so 300 rows become a single file r_1_300.
                blockSize = left;
                //写入新增数据文件      
                var text = data.GetRange(startIndex, blockSize);
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                GenerateExcelXLSX<TEntity>(text, columns, formatters, styles, writeFileName);
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }

            // Only the extension of the caller's zipFileName changes, so report.xlsx becomes
            // report.zip. The name must still contain a dot.
            zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf(".")) + ".zip";
            string path3 = path1 + ".zip";
            if (fileNames != null && fileNames.Count > 0)
            {
                // Compression and deletion are handed to FileOper. The delete call runs even when
                // no chunk was written.
                FileOper.Compress(fileNames, path3);
            }
            //删除中间文件
            FileOper.DeleteFiles(fileNames);
        }

        /// <summary>
        /// Same chunking for a DataTable, with a default of 100000 rows. Each chunk is written
        /// through the IExcel service's GenerateExcelXLSX into a sheet named Sheet1. A supplied
        /// limitSize is converted with SIConverter.TryInt and used as the chunk size.
        /// </summary>
        public static void GenerateExcelXLSXZip(DataTable data, string file, int? limitSize, ref string zipFileName)
        {

            IExcel excel = new EPPlusService();
            //限制大小
            int dataSize = 100000;
            if (limitSize.HasValue)
            {
                dataSize = SIConverter.TryInt(limitSize);
            }

            //规定列进行分块
            int totalCount = data.Rows.Count;
            int blockCount = totalCount / dataSize;
            int startIndex = 0;
            int blockSize = 0;
            int left = 0;
            if (totalCount % dataSize > 0)
            {
                left = totalCount % dataSize;
            }
            //写入新增数据文件      
            List<string> fileNames = new List<string>();
            int dotIndex = file.LastIndexOf(".");
            string path1 = file.Substring(0, dotIndex);
            string path2 = file.Substring(dotIndex, file.Length - dotIndex);
            for (int j = 0; j < blockCount; j++)
            {
                if (j == 0)
                {
                    startIndex = 0;
                    blockSize = dataSize;
                }
                else
                {
                    startIndex += dataSize;
                    blockSize = dataSize;
                }
                // Skip and Take copy the chunk's rows into a new DataTable with the same schema.
                // Every chunk here holds at least one row, which CopyToDataTable requires.
                var text = data.AsEnumerable().Skip(startIndex).Take(blockSize).CopyToDataTable();
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                excel.GenerateExcelXLSX(text, writeFileName, "Sheet1");
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }
            //小于blockSize文件
            if (left > 0)
            {
                //去掉原来的参数
                startIndex = startIndex + blockSize;
                blockSize = left;
                //写入新增数据文件      
                var text = data.AsEnumerable().Skip(startIndex).Take(blockSize).CopyToDataTable();
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                excel.GenerateExcelXLSX(text, writeFileName, "Sheet1");

                //插入新文件名列表
                fileNames.Add(writeFileName);
            }

            zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf(".")) + ".zip";
            string path3 = path1 + ".zip";
            if (fileNames != null && fileNames.Count > 0)
            {
                FileOper.Compress(fileNames, path3);
            }

            //删除中间文件
            FileOper.DeleteFiles(fileNames);
        }
        /// <summary>
        /// Fills the base report template with a footer, master placeholders and an optional group
        /// header row, then the entity table, and writes the result to path. The template is
        /// Template\baseReport.xlt next to path, or baseReport.xlsx when path ends in .xlsx. For
        /// any other extension the .xlt file is loaded as an .xls workbook.
        /// </summary>
        public static void GenerateExcelXLSXByParams<TEntity>(Dictionary<string, string> dataMaster
            , List<TEntity> data, List<ExcelColumn> columns
            , Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, string path, List<ExcelColumn> r1 = null)
        {
            string templateFile = Path.GetDirectoryName(path) + "\\Template\\baseReport.xlt";
            string ext = Path.GetExtension(path);
            // The comparison is case-sensitive, so a path ending in .XLSX takes the .xls branch.
            if (ext == ".xlsx")
            {
                templateFile = Path.ChangeExtension(templateFile, ".xlsx");
            }


            // OperName is optional. Without it, the footer shows an empty operator name.
            var operName = dataMaster.ContainsKey("OperName") ? dataMaster["OperName"] : "";

            using (FileStream fileTempl = File.OpenRead(templateFile))
            {
                IWorkbook workbook;
                if (ext == ".xlsx")
                {
                    workbook = new XSSFWorkbook(fileTempl);
                }
                else
                {
                    workbook = new HSSFWorkbook(fileTempl);
                    GenerateSummaryInformation(workbook as HSSFWorkbook);
                }
                var sheet = workbook.GetSheetAt(0);
                // The footer uses Excel header/footer codes: &L and &R select the left and right
                // sections, &'font' and &10 set font and size, and &B toggles bold. It carries the
                // current local time and the operator name.
                string footer = string.Format("&L&'宋体'&10 &B打印时间:&B {0} &R&'宋体'&10 &B打印人:&B {1}", DateTime.Now.ToString(), operName);

                var sheetFooter = sheet.Footer;
                sheetFooter.Right = footer;

                //处理自定义数据及打印数据
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        // Unlike the earlier template exports, this loop walks row.Cells, the
                        // cells that physically exist. It replaces any cell whose full text equals
                        // a dataMaster key.
                        for (int j = 0; j < row.Cells.Count; j++)
                        {
                            if (row.Cells[j] != null && dataMaster.ContainsKey(row.Cells[j].ToString()))
                                row.Cells[j].SetCellValue(dataMaster[row.Cells[j].ToString()].ToString());
                        }
                    }
                }

                //从此开始循环写入表格明细
                var rowStartIndex = sheet.LastRowNum + 1;

                #region 处理明细
                // Details start on the first row after the template's content. A group header row,
                // when present, takes that row and moves the column header down by one.
                if (data != null && columns != null && columns.Count > 0)
                {
                    var cols = columns.OrderBy(e => e.orderIndex).ToList();

                    if (r1 != null && r1.Count > 0)
                    {
                        // r2 walks columns in list order, not the orderIndex order used for cols.
                        // A column with groupId -1 adds a blank one-cell entry. A grouped column
                        // adds its r1 entry only when its position is not already covered by the
                        // spans collected so far. Example: groupIds -1, 7, 7, -1, with group 7
                        // spanning 2, give blank, group 7 over columns 1 to 2, then blank.
                        List<ExcelColumn> r2 = new List<ExcelColumn>();
                        for (var i = 0; i < columns.Count; i++)
                        {
                            if (columns[i].groupId == -1)
                            {
                                r2.Add(new ExcelColumn { title = "", field = "", colspan = 1 });
                            }
                            else {
                                if (i >= r2.Sum(t => t.colspan))
                                {
                                    var r = r1.FirstOrDefault(e => e.groupId == columns[i].groupId);
                                    r2.Add(r);
                                }
                            }
                        }

                        IRow r1Row = sheet.CreateRow(rowStartIndex);

                        // cellIndx advances by each entry's colspan, and spans wider than one cell
                        // are merged across this single row.
                        var cellIndx = 0;
                        for (var i = 0; i < r2.Count; i++)
                        {
                            var temp = r2[i];
                            ICell cell = r1Row.CreateCell(cellIndx);
                            cell.SetCellValue(temp.title);
                            if (r2[i].colspan > 1)
                            {
                                SetCellRangeAddress(sheet, rowStartIndex, rowStartIndex, cellIndx, cellIndx + r2[i].colspan - 1);
                                cellIndx += r2[i].colspan;
                            }
                            else
                            {
                                cellIndx += 1;
                            }
                        }

                        rowStartIndex++;
                    }

                    IRow columnHeaderRow = sheet.CreateRow(rowStartIndex);
                    for (int i = 0; i < cols.Count; i++)
                    {
                        ExcelColumn column = cols[i];
                        int width = 75;
                        if (column.width.HasValue)
                        {
                            width = column.width.Value;
                        }
                        // Same width mapping as the entity export: 75 maps to 2560 units, which is
                        // 10 characters.
                        sheet.SetColumnWidth(i, width * 256 * 10 / 75);

                        ICell cell = columnHeaderRow.CreateCell(i);
                        cell.SetCellValue(column.title);
                    }

                    Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                    if (data != null && data.Count > 0)
                    {
                        for (int j = 1; j <= data.Count; j++)
                        {
                            // Data rows sit directly under the column header, at rowStartIndex
                            // plus 1 to n.
                            IRow newRow = sheet.CreateRow(rowStartIndex + j);
                            var item = data[j - 1];

                            for (int i = 0; i < cols.Count; i++)
                            {
                                ExcelColumn col = cols[i];
                                ICell cell = newRow.CreateCell(i);
                                // Values are read by reflection only. Formatter, style and
                                // alignment handling match the entity export.
                                var val = GetPropertyValue(col.field, item);

                                if (val != null)
                                {
                                    dynamic value = val;
                                    if (formatters.ContainsKey(col.formatter))
                                    {
                                        ExcelColumnFormatter formatter = formatters[col.formatter];
                                        if (formatter != null)
                                        {
                                            value = formatter(val, item);
                                        }
                                    }
                                    cell.SetCellValue(value);
                                }

                                if (styleDic.ContainsKey(col.formatter))
                                {
                                    ICellStyle format = styleDic[col.formatter];
                                    cell.CellStyle = format;
                                }

                                if (!string.IsNullOrEmpty(col.align))
                                {
                                    if (col.align.ToLower() == "center")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                                    }
                                    else if (col.align.ToLower() == "left")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Left;
                                    }
                                    else if (col.align.ToLower() == "right")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Right;
                                    }
                                    else
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.General;
                                    }
                                }
                                else
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.General;
                                }
                            }
                        }
                    }
                }
                #endregion
                // Output goes to path itself, which also located the Template folder, so the
                // report is written beside that folder.
                using (FileStream fs = File.Create(path))
                {
                    workbook.Write(fs);
                }
            }
        }

        /// <summary>
        /// 合并列表头或行表头
        /// </summary>
        /// <param name="sheet">要合并单元格所在的sheet</param>
        /// <param name="rowstart">开始行</param>
        /// <param name="rowend">结束行</param>
        /// <param name="colstart">开始列</param>
        /// <param name="colend">结束列</param>
        public static void SetCellRangeAddress(ISheet sheet, int rowstart, int rowend, int colstart, int colend)
        {
            // Merges the rectangle given by zero-based, inclusive row and column bounds. For
            // example, 3, 3, 1, 2 joins columns 1 and 2 of row 3. After merging, only the top-left
            // cell's value is displayed.
            CellRangeAddress c = new CellRangeAddress(rowstart, rowend, colstart, colend);
            sheet.AddMergedRegion(c);
        }

        /// <summary>
        /// DataTable counterpart of the entity ByParams export, without group header rows. Values
        /// come from GetDataCellValue by column name, and formatters receive the DataRow as the
        /// item. Unlike the entity version, the column header row is only written when the table
        /// has rows.
        /// </summary>
        public static void GenerateExcelXLSXByParams(Dictionary<string, string> dataMaster, DataTable data, List<ExcelColumn> columns, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles
            , string path)
        {
            string templateFile = Path.GetDirectoryName(path) + "\\Template\\baseReport.xlt";
            string ext = Path.GetExtension(path);
            if (ext == ".xlsx")
            {
                templateFile = Path.ChangeExtension(templateFile, ".xlsx");
            }


            var operName = dataMaster.ContainsKey("OperName") ? dataMaster["OperName"] : "";

            using (FileStream fileTempl = File.OpenRead(templateFile))
            {
                IWorkbook workbook;
                if (ext == ".xlsx")
                {
                    workbook = new XSSFWorkbook(fileTempl);
                }
                else
                {
                    workbook = new HSSFWorkbook(fileTempl);
                    GenerateSummaryInformation(workbook as HSSFWorkbook);
                }
                var sheet = workbook.GetSheetAt(0);
                string footer = string.Format("&L&'宋体'&10 &B打印时间:&B {0} &R&'宋体'&10 &B打印人:&B {1}", DateTime.Now.ToString(), operName);

                var sheetFooter = sheet.Footer;
                sheetFooter.Right = footer;

                //处理自定义数据及打印数据
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        for (int j = 0; j < row.Cells.Count; j++)
                        {
                            if (row.Cells[j] != null && dataMaster.ContainsKey(row.Cells[j].ToString()))
                                row.Cells[j].SetCellValue(dataMaster[row.Cells[j].ToString()].ToString());
                        }
                    }
                }

                //从此开始循环写入表格明细
                var rowStartIndex = sheet.LastRowNum + 1;

                #region 处理明细
                if (data != null && data.Rows != null && data.Rows.Count > 0 && columns != null && columns.Count > 0)
                {
                    var cols = columns.OrderBy(e => e.orderIndex).ToList();

                    IRow columnHeaderRow = sheet.CreateRow(rowStartIndex);
                    for (int i = 0; i < cols.Count; i++)
                    {
                        ExcelColumn column = cols[i];
                        int width = 75;
                        if (column.width.HasValue)
                        {
                            width = column.width.Value;
                        }
                        sheet.SetColumnWidth(i, width * 256 * 10 / 75);

                        ICell cell = columnHeaderRow.CreateCell(i);
                        cell.SetCellValue(column.title);
                    }

                    Dictionary<string, ICellStyle> styleDic = CreateStyleDic(workbook, styles);

                    if (data != null && data.Rows != null && data.Rows.Count > 0)
                    {
                        // cols2 is the table's column collection, used to look up each field's
                        // declared type during conversion.
                        var cols2 = data.Columns;
                        for (int j = 1; j <= data.Rows.Count; j++)
                        {
                            IRow newRow = sheet.CreateRow(rowStartIndex + j);
                            var item = data.Rows[j - 1];

                            for (int i = 0; i < cols.Count; i++)
                            {
                                ExcelColumn col = cols[i];
                                ICell cell = newRow.CreateCell(i);
                                dynamic val = GetDataCellValue(col.field, item, cols2);

                                if (val != null)
                                {
                                    dynamic value = val;
                                    if (formatters.ContainsKey(col.formatter))
                                    {
                                        ExcelColumnFormatter formatter = formatters[col.formatter];
                                        if (formatter != null)
                                        {
                                            value = formatter(val, item);
                                        }
                                    }
                                    cell.SetCellValue(value);
                                }

                                if (styleDic.ContainsKey(col.formatter))
                                {
                                    ICellStyle format = styleDic[col.formatter];
                                    cell.CellStyle = format;
                                }

                                if (!string.IsNullOrEmpty(col.align))
                                {
                                    if (col.align.ToLower() == "center")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Center;
                                    }
                                    else if (col.align.ToLower() == "left")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Left;
                                    }
                                    else if (col.align.ToLower() == "right")
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.Right;
                                    }
                                    else
                                    {
                                        cell.CellStyle.Alignment = HorizontalAlignment.General;
                                    }
                                }
                                else
                                {
                                    cell.CellStyle.Alignment = HorizontalAlignment.General;
                                }
                            }
                        }
                    }
                }
                #endregion
                using (FileStream fs = File.Create(path))
                {
                    workbook.Write(fs);
                }
            }
        }



        public static void GenerateExcelXLSXZipByParams<TEntity>(Dictionary<string, string> dataMaster, List<TEntity> data, List<ExcelColumn> columns
    , Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, int limit
    , string path, ref string zipFileName, List<ExcelColumn> r1 = null)
        {

            // Chunks the entity list like GenerateExcelXLSXZip, but each chunk is a full templated
            // report with footer, master values and optional group header. A limit of 0 or less
            // falls back to 10000.
            limit = limit <= 0 ? 10000 : limit;
            //规定列进行分块
            int totalCount = data.Count;
            int blockCount = totalCount / limit;
            int startIndex = 0;
            int blockSize = 0;
            int left = 0;
            if (totalCount % limit > 0)
            {
                left = totalCount % limit;
            }
            //写入新增数据文件      
            List<string> fileNames = new List<string>();
            int dotIndex = path.LastIndexOf(".");
            string path1 = path.Substring(0, dotIndex);
            string path2 = path.Substring(dotIndex, path.Length - dotIndex);
            for (int j = 0; j < blockCount; j++)
            {
                if (j == 0)
                {
                    startIndex = 0;
                    blockSize = limit;
                }
                else
                {
                    startIndex += limit;
                    blockSize = limit;
                }
                var text = data.GetRange(startIndex, blockSize);
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                // Every chunk receives the same dataMaster, so placeholders and footer repeat in
                // each chunk file.
                GenerateExcelXLSXByParams<TEntity>(dataMaster, text, columns, formatters, styles, writeFileName, r1);
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }
            //小于blockSize文件
            if (left > 0)
            {
                //去掉原来的参数
                startIndex = startIndex + blockSize;
                blockSize = left;
                //写入新增数据文件      
                var text = data.GetRange(startIndex, blockSize);
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                GenerateExcelXLSXByParams<TEntity>(dataMaster, text, columns, formatters, styles, writeFileName, r1);
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }

            zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf(".")) + ".zip";
            string path3 = path1 + ".zip";
            if (fileNames != null && fileNames.Count > 0)
            {
                FileOper.Compress(fileNames, path3);
            }
            //删除中间文件
            FileOper.DeleteFiles(fileNames);
        }
        public static void GenerateExcelXLSXZipByParams(Dictionary<string, string> dataMaster, DataTable data, List<ExcelColumn> columns
, Dictionary<string, ExcelColumnFormatter> formatters, Dictionary<string, string> styles, int limit
, string path, ref string zipFileName)
        {

            // DataTable form. Chunks are copied into new tables, rendered by the DataTable
            // ByParams export, zipped next to path and then deleted, with a non-positive limit
            // falling back to 10000.
            limit = limit <= 0 ? 10000 : limit;
            //规定列进行分块
            int totalCount = data.Rows.Count;
            int blockCount = totalCount / limit;
            int startIndex = 0;
            int blockSize = 0;
            int left = 0;
            if (totalCount % limit > 0)
            {
                left = totalCount % limit;
            }
            //写入新增数据文件      
            List<string> fileNames = new List<string>();
            int dotIndex = path.LastIndexOf(".");
            string path1 = path.Substring(0, dotIndex);
            string path2 = path.Substring(dotIndex, path.Length - dotIndex);
            for (int j = 0; j < blockCount; j++)
            {
                if (j == 0)
                {
                    startIndex = 0;
                    blockSize = limit;
                }
                else
                {
                    startIndex += limit;
                    blockSize = limit;
                }
                var text = data.AsEnumerable().Skip(startIndex).Take(blockSize).CopyToDataTable();
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                GenerateExcelXLSXByParams(dataMaster, text, columns, formatters, styles, writeFileName);
                //插入新文件名列表
                fileNames.Add(writeFileName);
            }
            //小于blockSize文件
            if (left > 0)
            {
                //去掉原来的参数
                startIndex = startIndex + blockSize;
                blockSize = left;
                //写入新增数据文件      
                var text = data.AsEnumerable().Skip(startIndex).Take(blockSize).CopyToDataTable();
                //数据写入新增文件
                string writeFileName = path1 + "_" + (startIndex + 1) + "_" + (startIndex + blockSize) + path2;
                GenerateExcelXLSXByParams(dataMaster, text, columns, formatters, styles, writeFileName);

                //插入新文件名列表
                fileNames.Add(writeFileName);
            }
            zipFileName = zipFileName.Substring(0, zipFileName.LastIndexOf(".")) + ".zip";
            string path3 = path1 + ".zip";
            if (fileNames != null && fileNames.Count > 0)
            {
                FileOper.Compress(fileNames, path3);
            }
            //删除中间文件
            FileOper.DeleteFiles(fileNames);
        }

        /// <summary>
        /// Fills a fixed-layout .xls template. Listed cells in row 4 and rows 7 to 20 hold
        /// placeholder text that is replaced by the matching dic value. Each entry of tables is
        /// then appended from row 22 as a lettered title row followed by its rows. Each listed cell
        /// must exist and hold string text that is a key in dic, or the lookup throws.
        /// </summary>
        public static void GenerateExcel(
            string tempPath,
            string filePath,
            Dictionary<string, string> dic,
            Dictionary<string, bool> options,
            Dictionary<string, List<List<string>>> tables
            )
        {
            using (FileStream fsRead = File.OpenRead(tempPath))
            {
                HSSFWorkbook workbook = new HSSFWorkbook(fsRead);
                ISheet sheet = workbook.GetSheetAt(0);

                var row4 = sheet.GetRow(4);

                // Replace reads the cell's current text as the key and overwrites the cell with
                // dic's value, so a cell reading K becomes dic[K].
                Action<IRow, int> Replace = (r, i) => {
                    r.GetCell(i).SetCellValue(dic[r.GetCell(i).StringCellValue]);
                };
                Replace(row4, 5);

                var row7 = sheet.GetRow(7);
                Replace(row7, 1);
                Replace(row7, 4);

                var row8 = sheet.GetRow(8);
                Replace(row8, 1);
                Replace(row8, 4);

                var row9 = sheet.GetRow(9);
                Replace(row9, 1);
                Replace(row9, 4);

                var row10 = sheet.GetRow(10);
                Replace(row10, 1);
                Replace(row10, 4);

                var row11 = sheet.GetRow(11);
                Replace(row11, 1);

                var row12 = sheet.GetRow(12);
                Replace(row12, 1);
                Replace(row12, 4);

                var row13 = sheet.GetRow(13);
                Replace(row13, 1);
                Replace(row13, 4);

                var row14 = sheet.GetRow(14);
                Replace(row14, 1);

                var row17 = sheet.GetRow(17);
                Replace(row17, 1);

                var row18 = sheet.GetRow(18);
                Replace(row18, 1);

                var row19 = sheet.GetRow(19);
                Replace(row19, 1);

                var row20 = sheet.GetRow(20);
                Replace(row20, 1);

                // Appended sections begin at row 22, below the fixed part of the template.
                int startIndex = 22;

                // The title style adds a bold font and left alignment to the bordered style. Table
                // cells use a second, plain bordered style.
                var csTitle = GetBroderCellStyle(workbook);
                var titleFont = workbook.CreateFont();
                titleFont.IsBold = true;
                titleFont.FontName = "微软雅黑";
                csTitle.SetFont(titleFont);
                csTitle.Alignment = HorizontalAlignment.Left;

                var csContent = GetBroderCellStyle(workbook);

                // Titles are lettered from C onward because prefixIndex starts at 2. With 26
                // letters, at most 24 tables can be titled before the index passes Z.
                string[] arrPrefix = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToList().Select(s => s.ToString()).ToArray();
                int prefixIndex = 2;

                // For each table: the title goes at startIndex, the table rows follow from the
                // next row, and one row is left empty. Example: a first table of 3 rows gives
                // title row 22, rows 23 to 25, and the next title at 27.
                Action<string, List<List<string>>> renderTable = (title, array) =>
                {
                    RenderTitle(workbook, sheet, string.Format("{0}.{1}：", arrPrefix[prefixIndex], title), ref startIndex, csTitle);
                    prefixIndex++;
                    startIndex++;
                    RenderTable(workbook, sheet, array, ref startIndex, csContent);
                    startIndex++;
                };

                if (tables != null && tables.Count > 0)
                {
                    // Tables are rendered in the dictionary's enumeration order, each consuming
                    // prefixIndex and startIndex through the closure.
                    foreach (var item in tables)
                    {
                        renderTable(item.Key, item.Value);
                    }
                }

                using (FileStream fsWrite = File.Create(filePath))
                {
                    workbook.Write(fsWrite);
                }
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="sheet"></param>
        /// <param name="title"></param>
        /// <param name="startIndex"></param>
        /// <param name="cellStyle"></param>
        private static void RenderTitle(HSSFWorkbook workbook, ISheet sheet, string title, ref int startIndex, HSSFCellStyle cellStyle)
        {
            // Creates six bordered cells and merges them across columns 0 to 5 so the border
            // surrounds the whole title band, and puts the text in the first cell. startIndex is
            // passed by ref but not changed here; the caller advances it.
            var row = sheet.CreateRow(startIndex);

            for (int i = 0; i < 6; i++)
            {
                row.CreateCell(i).CellStyle = cellStyle;
            }

            CellRangeAddress mergeCellRange = new CellRangeAddress(startIndex, startIndex, 0, 5);
            sheet.AddMergedRegion(mergeCellRange);

            ICell cell = row.GetCell(0);
            cell.SetCellValue(title);
            cell.CellStyle = cellStyle;
        }

        /// <summary>
        /// 表格
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="sheet"></param>
        /// <param name="items"></param>
        /// <param name="startIndex"></param>
        /// <param name="cellStyle"></param>
        private static void RenderTable(HSSFWorkbook workbook, ISheet sheet, List<List<string>> items, ref int startIndex, HSSFCellStyle cellStyle)
        {
            // Writes each inner list as one row of bordered text cells from column 0. The caller's
            // startIndex advances by one per row, so on return it points at the first free row.
            // Rows may differ in length.
            for (int i = 0; i < items.Count; i++)
            {
                List<string> colContent = items[i];
                IRow row = sheet.CreateRow(startIndex);

                for (int j = 0; j < colContent.Count; j++)
                {
                    string item = colContent[j];
                    ICell cell = row.CreateCell(j);
                    cell.SetCellValue(item);
                    cell.CellStyle = cellStyle;
                }
                startIndex++;
            }
        }

        /// <summary>
        /// 单元格边线
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private static HSSFCellStyle GetBroderCellStyle(IWorkbook workbook)
        {
            // The cast to HSSFCellStyle means the workbook must be an HSSFWorkbook; an XSSF
            // workbook throws InvalidCastException here.
            HSSFCellStyle cellStyle = (HSSFCellStyle)workbook.CreateCellStyle();

            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            return (cellStyle);
        }


        /// <summary>
        /// 尺码横排
        /// </summary>
        /// <param name="is2007"></param>
        /// <param name="filePath"></param>
        /// <param name="fixedColumns"></param>
        /// <param name="data"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static bool SizeHorizontalExport(bool is2007, string filePath, string[] fixedColumns, DataTable data, ref string errMsg)
        {
            // Writes a table whose non-fixed columns are grouped under one merged header. Rows 0
            // and 1 form a two-level header and data starts at row 2. Returns false with errMsg
            // when no grouped column exists. Otherwise it writes filePath and returns true.
            IWorkbook workbook = CreateWorkBook(is2007);

            ISheet sheet = workbook.CreateSheet("Sheet1");

            ICellStyle columnStyle = sheet.Workbook.CreateCellStyle();
            ICellStyle numberStyle = sheet.Workbook.CreateCellStyle();

            // Numeric and date cells later switch to this right-aligned style. Headers use the
            // centred style with the bold font.
            numberStyle.Alignment = HorizontalAlignment.Right;
            numberStyle.VerticalAlignment = VerticalAlignment.Center;

            columnStyle.Alignment = HorizontalAlignment.Center;
            columnStyle.VerticalAlignment = VerticalAlignment.Center;

            IFont columnFont = sheet.Workbook.CreateFont();

            //表头加粗
            columnFont.Boldweight = short.MaxValue;
            columnStyle.SetFont(columnFont);

            // A column is grouped when its lowercased name is not in fixedColumns, so fixedColumns
            // must be given in lower case. The group is expected to run contiguously from the
            // first grouped column's ordinal for colors.Count columns.
            List<DataColumn> colors = data.Columns.OfType<DataColumn>().Where(c => !fixedColumns.Contains(c.ColumnName.ToLower())).ToList();
            if (colors == null || colors.Count < 1)
            {
                errMsg = "没有尺码列！";
                return (false);
            }
            int colorStartIndex = colors.FirstOrDefault().Ordinal;

            if (data == null || data.Columns.Count < 0)
            {
                errMsg = "没有要导出的数据！";
                return (false);
            }
            errMsg = string.Empty;

            //新建表头行、冻结行
            IRow headRow = sheet.CreateRow(0);
            IRow freezedHeadRow = sheet.CreateRow(1);

            for (int i = 0; i < data.Columns.Count; i++)
            {
                ICell cell = headRow.CreateCell(i);
                cell.CellStyle = columnStyle;

                // Non-grouped columns get their caption in row 0, and fixed ones are merged over
                // rows 0 and 1. Grouped columns after the first also receive their caption in row
                // 0, but it lies inside the merged group header and is not displayed.
                if (i != colorStartIndex)
                {
                    string caption = data.Columns[i].Caption;
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = data.Columns[i].ColumnName;
                    }
                    //除去颜色列其他列合并,以作为冻结行借用
                    if (fixedColumns.Contains(data.Columns[i].ColumnName.ToLower()))
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(0, 1, i, i));
                    }
                    cell.CellStyle = columnStyle;
                    cell.SetCellValue(caption);
                }
                else
                {
                    //颜色列及其对应的值
                    sheet.AddMergedRegion(new CellRangeAddress(0, 0, i, i + colors.Count - 1));

                    // The group title 销量/库存 spans the group's columns in row 0, and row 1 holds
                    // each grouped column's name. Grouped columns S, M and L starting at ordinal 3
                    // give a merge over columns 3 to 5 with sub-headers S, M and L.
                    cell.SetCellValue("销量/库存");

                    //颜色小标题
                    for (int j = 0; j < colors.Count; j++)
                    {
                        cell.SetCellValue("销量/库存");

                        ICell subColCell = freezedHeadRow.CreateCell(i + j);

                        subColCell.CellStyle = columnStyle;
                        subColCell.SetCellValue(colors[j].ColumnName);
                    }
                }
            }

            ICellStyle cellStyle = sheet.Workbook.CreateCellStyle();

            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;

            //内容行
            int fromIndex = 2;
            // Every column of every row is written in table order through WriteCellValue, starting
            // at sheet row 2 under the two header rows.
            foreach (DataRow row in data.Rows)
            {
                int cellIndex = 0;

                IRow tempRow = sheet.CreateRow(fromIndex); //冻结行之上，所以从第三行开始

                //String
                foreach (DataColumn dc in data.Columns)
                {
                    ICell tempCell = tempRow.CreateCell(cellIndex);
                    tempCell.CellStyle = cellStyle;
                    //根据类型写值
                    WriteCellValue(dc.DataType.Name, tempCell, row[dc], numberStyle);
                    cellIndex++;
                }
                fromIndex++;
            }

            // Returns true once the workbook is written. A write failure surfaces as an exception,
            // not as false.
            using (FileStream fileStream = File.Create(filePath))
            {
                workbook.Write(fileStream);
                return (true);
            }

        }

        /// <summary>
        /// 付款方式横排
        /// </summary>
        /// <param name="is2007"></param>
        /// <param name="filePath"></param>
        /// <param name="fixedColumns"></param>
        /// <param name="data"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public static bool PayHorizontalExport(bool is2007, string filePath, string[] fixedColumns, DataTable data, ref string errMsg)
        {
            // Same two-level layout as SizeHorizontalExport. The non-fixed columns are treated as
            // payment types under the title 付款方式, with matching error text when none exist.
            IWorkbook workbook = CreateWorkBook(is2007);

            ISheet sheet = workbook.CreateSheet("Sheet1");

            ICellStyle columnStyle = sheet.Workbook.CreateCellStyle();
            ICellStyle numberStyle = sheet.Workbook.CreateCellStyle();

            numberStyle.Alignment = HorizontalAlignment.Right;
            numberStyle.VerticalAlignment = VerticalAlignment.Center;

            columnStyle.Alignment = HorizontalAlignment.Center;
            columnStyle.VerticalAlignment = VerticalAlignment.Center;

            IFont columnFont = sheet.Workbook.CreateFont();

            //表头加粗
            columnFont.Boldweight = short.MaxValue;
            columnStyle.SetFont(columnFont);

            List<DataColumn> payTypes = data.Columns.OfType<DataColumn>().Where(c => !fixedColumns.Contains(c.ColumnName.ToLower())).ToList();
            if (payTypes == null || payTypes.Count < 1)
            {
                errMsg = "没有付款方式列！";
                return (false);
            }
            int payTypeStartIndex = payTypes.FirstOrDefault().Ordinal;

            if (data == null || data.Columns.Count < 0)
            {
                errMsg = "没有要导出的数据！";
                return (false);
            }
            errMsg = string.Empty;

            //新建表头行、冻结行
            IRow headRow = sheet.CreateRow(0);
            IRow freezedHeadRow = sheet.CreateRow(1);

            for (int i = 0; i < data.Columns.Count; i++)
            {
                ICell cell = headRow.CreateCell(i);
                cell.CellStyle = columnStyle;

                if (i != payTypeStartIndex)
                {
                    string caption = data.Columns[i].Caption;
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = data.Columns[i].ColumnName;
                    }
                    //除去付款方式列其他列合并,以作为冻结行借用
                    if (fixedColumns.Contains(data.Columns[i].ColumnName.ToLower()))
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(0, 1, i, i));
                    }
                    cell.CellStyle = columnStyle;
                    cell.SetCellValue(caption);
                }
                else
                {
                    //付款方式列及其对应的值
                    sheet.AddMergedRegion(new CellRangeAddress(0, 0, i, i + payTypes.Count - 1));

                    cell.SetCellValue("付款方式");

                    //付款方式小标题
                    for (int j = 0; j < payTypes.Count; j++)
                    {
                        cell.SetCellValue("付款方式");

                        ICell subColCell = freezedHeadRow.CreateCell(i + j);

                        subColCell.CellStyle = columnStyle;
                        subColCell.SetCellValue(payTypes[j].ColumnName);
                    }
                }
            }

            ICellStyle cellStyle = sheet.Workbook.CreateCellStyle();

            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;

            //内容行
            int fromIndex = 2;
            foreach (DataRow row in data.Rows)
            {
                int cellIndex = 0;

                IRow tempRow = sheet.CreateRow(fromIndex); //冻结行之上，所以从第三行开始

                //String
                foreach (DataColumn dc in data.Columns)
                {
                    ICell tempCell = tempRow.CreateCell(cellIndex);
                    tempCell.CellStyle = cellStyle;
                    //根据类型写值
                    WriteCellValue(dc.DataType.Name, tempCell, row[dc], numberStyle);
                    cellIndex++;
                }
                fromIndex++;
            }

            using (FileStream fileStream = File.Create(filePath))
            {
                workbook.Write(fileStream);
                return (true);
            }

        }

        public static bool MultSizeHorizontalExport(bool is2007, string filePath, string[] fixedColumns, DataTable data, DataTable branchNos, ref string errMsg)
        {
            // Two-level export where columns from the first non-fixed one onward are paired. Each
            // pair gets a merged store title in row 0 and two sub-headers in row 1. The sub-header
            // texts depend on which report name filePath contains. With neither name, those
            // columns get only an empty styled header cell.
            IWorkbook workbook = CreateWorkBook(is2007);

            ISheet sheet = workbook.CreateSheet("Sheet1");

            ICellStyle columnStyle = sheet.Workbook.CreateCellStyle();
            ICellStyle numberStyle = sheet.Workbook.CreateCellStyle();

            numberStyle.Alignment = HorizontalAlignment.Right;
            numberStyle.VerticalAlignment = VerticalAlignment.Center;

            columnStyle.Alignment = HorizontalAlignment.Center;
            columnStyle.VerticalAlignment = VerticalAlignment.Center;

            IFont columnFont = sheet.Workbook.CreateFont();

            //表头加粗
            columnFont.Boldweight = short.MaxValue;
            columnStyle.SetFont(columnFont);

            List<DataColumn> colors = data.Columns.OfType<DataColumn>().Where(c => !fixedColumns.Contains(c.ColumnName.ToLower())).ToList();
            if (colors == null || colors.Count < 1)
            {
                errMsg = "没有尺码列！";
                return (false);
            }
            int colorStartIndex = colors.FirstOrDefault().Ordinal;

            if (data == null || data.Columns.Count < 0)
            {
                errMsg = "没有要导出的数据！";
                return (false);
            }
            errMsg = string.Empty;

            var store_no = string.Empty;
            var store_name = string.Empty;
            //新建表头行、冻结行
            IRow headRow = sheet.CreateRow(0);
            IRow freezedHeadRow = sheet.CreateRow(1);

            for (int i = 0; i < data.Columns.Count; i++)
            {
                ICell cell = headRow.CreateCell(i);
                cell.CellStyle = columnStyle;

                // Every column before the first non-fixed one gets a caption, and the fixed
                // columns among them are merged over both header rows.
                if (i < colorStartIndex)
                {
                    string caption = data.Columns[i].Caption;
                    if (string.IsNullOrEmpty(caption))
                    {
                        caption = data.Columns[i].ColumnName;
                    }
                    //除去门店列其他列合并,以作为冻结行借用
                    if (fixedColumns.Contains(data.Columns[i].ColumnName.ToLower()))
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(0, 1, i, i));
                    }
                    cell.CellStyle = columnStyle;
                    cell.SetCellValue(caption);
                }
                else
                {
                    //采购订单汇总(按门店横排)
                    if (filePath.Contains("采购订单汇总(按门店横排)"))
                    {
                        //门店列及其对应的箱数数量
                        sheet.AddMergedRegion(new CellRangeAddress(0, 0, i, i + 2 - 1));

                        // A column whose name contains total is titled 合计. Otherwise the store
                        // number is the last four characters of a name containing qty, so qty_0012
                        // gives 0012, which is looked up in branchNos to form Name[0012].
                        if ((data.Columns[i] as DataColumn).ColumnName.Contains("total"))
                        {
                            cell.SetCellValue("合计");
                        }
                        else
                        {
                            // store_no and store_name carry over between pairs. A column without
                            // qty reuses the previous store number, and a failed lookup keeps the
                            // previous title. Single quotes are doubled for the Select filter,
                            // because that expression syntax delimits strings with quotes.
                            if ((data.Columns[i] as DataColumn).ColumnName.Contains("qty"))
                            {
                                //source列对应的门店编号
                                store_no = (data.Columns[i] as DataColumn).ColumnName.Substring((data.Columns[i] as DataColumn).ColumnName.Length - 4, 4).ToString();
                            }
                            //对应门店编号的门店名称
                            var rowBranch = branchNos.Select(string.Format(" branch_no='{0}' ", store_no.Replace("'", "''")));
                            if (rowBranch != null && rowBranch.Length > 0)
                            {
                                store_name = rowBranch[0]["branch_name"].ToString() + "[" + store_no + "]";
                            }
                            cell.SetCellValue(store_name);
                        }
                        for (int j = 0; j < 2; j++)
                        {
                            ICell subColCell = freezedHeadRow.CreateCell(i + j);
                            subColCell.CellStyle = columnStyle;
                            if (j == 0)
                            {
                                subColCell.SetCellValue("箱数");
                            }
                            else
                            {
                                subColCell.SetCellValue("数量");
                            }
                        }
                        // Moving past the second column of the pair keeps i on the next pair's
                        // first column, so pairs start at ordinals such as 3, 5 and 7.
                        i = i + 1;
                    }
                    // Same pairing for the second report name, with 库存数量 and 要货数量 as the
                    // sub-headers.
                    if (filePath.Contains("要货汇总(按门店横排)"))
                    {
                        //门店列及其对应的库存数量、要货数量
                        sheet.AddMergedRegion(new CellRangeAddress(0, 0, i, i + 2 - 1));

                        if ((data.Columns[i] as DataColumn).ColumnName.Contains("total"))
                        {
                            cell.SetCellValue("合计");
                        }
                        else
                        {
                            if ((data.Columns[i] as DataColumn).ColumnName.Contains("qty"))
                            {
                                store_no = (data.Columns[i] as DataColumn).ColumnName.Substring((data.Columns[i] as DataColumn).ColumnName.Length - 4, 4).ToString();
                            }

                            var rowBranch = branchNos.Select(string.Format(" branch_no='{0}' ", store_no.Replace("'", "''")));
                            if (rowBranch != null && rowBranch.Length > 0)
                            {
                                store_name = rowBranch[0]["branch_name"].ToString() + "[" + store_no + "]";
                            }
                            cell.SetCellValue(store_name);
                        }

                        for (int j = 0; j < 2; j++)
                        {
                            ICell subColCell = freezedHeadRow.CreateCell(i + j);

                            subColCell.CellStyle = columnStyle;
                            if (j == 0)
                            {
                                subColCell.SetCellValue("库存数量");//(已排除合计)库存欠数改名为库存总数
                            }
                            else
                            {
                                subColCell.SetCellValue("要货数量");
                            }
                        }
                        i = i + 1;
                    }
                }
            }

            ICellStyle cellStyle = sheet.Workbook.CreateCellStyle();

            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;

            //内容行
            int fromIndex = 2;
            // Body rows are written the same way as in the other horizontal exports: all columns
            // in table order from row 2.
            foreach (DataRow row in data.Rows)
            {
                int cellIndex = 0;

                IRow tempRow = sheet.CreateRow(fromIndex); //冻结行之上，所以从第三行开始

                //String
                foreach (DataColumn dc in data.Columns)
                {
                    ICell tempCell = tempRow.CreateCell(cellIndex);
                    tempCell.CellStyle = cellStyle;
                    //根据类型写值
                    WriteCellValue(dc.DataType.Name, tempCell, row[dc], numberStyle);
                    cellIndex++;
                }
                fromIndex++;
            }

            using (FileStream fileStream = File.Create(filePath))
            {
                workbook.Write(fileStream);
                return (true);
            }

        }

        private static IWorkbook CreateWorkBook(bool is2007)
        {
            // is2007 selects the OpenXML format and otherwise legacy .xls. The caller's file
            // extension is not checked against this choice.
            return (is2007 ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook());
        }

        /// <summary>
        /// 根据数据类型写入值
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="cell"></param>
        /// <param name="cellValue"></param>
        /// <param name="numberStyle"></param>
        private static void WriteCellValue(string dataType, ICell cell, object cellValue, ICellStyle numberStyle)
        {
            // Writes one value according to its CLR type name. Numeric values become doubles and
            // take numberStyle when one is given, even for DBNull. Dates are written as yyyy-MM-dd
            // text with numberStyle. A null, DBNull or unparsable date leaves both the cell and
            // its style untouched. Other types are written as text and keep the caller's style.
            double dbValue = 0;
            DateTime dtValue = DateTime.MinValue;
            switch (dataType)
            {
                case "Byte":
                case "Int16":
                case "Int32":
                case "Int64":
                case "Decimal":
                case "Single":
                case "Double":
                    if (cellValue != null && !cellValue.Equals(DBNull.Value))
                    {
                        double.TryParse(cellValue.ToString(), out dbValue);
                        cell.SetCellValue(dbValue);
                    }

                    if (numberStyle != null)
                    {
                        cell.CellStyle = numberStyle;
                    }
                    break;

                case "DateTime":
                    dtValue = DateTime.MinValue;
                    if (cellValue == null || cellValue.Equals(DBNull.Value)) break;
                    DateTime.TryParse(cellValue.ToString(), out dtValue);
                    if (dtValue == DateTime.MinValue) break;
                    // A date is written as formatted text, not as a date value, so Excel treats
                    // the cell as a string.
                    cell.SetCellValue(dtValue.ToString("yyyy-MM-dd"));
                    cell.CellStyle = numberStyle;
                    break;

                default:
                    if (cellValue != null && !cellValue.Equals(DBNull.Value))
                    {
                        cell.SetCellValue(cellValue.ToString());
                    }
                    break;
            }

        }
    }
}
