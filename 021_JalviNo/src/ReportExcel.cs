using System;
using System.Data;
using System.IO;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using NPOI.XSSF.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using EVMETOR.Common;



public partial class ReportExcel
{

    /// <summary>
    /// 数据表转换为List
    /// </summary>
    /// <typeparam name="T">泛型类</typeparam>
    /// <param name="dt">数据模型</param>
    /// <param name="func">委托方法，实体</param>
    /// <returns></returns>
    public static IList<T> DataTableToList<T>(DataTable dt, Func<DataRow, T> func) where T : class, new()
    {
        // Returns null, not an empty list, when the table is null or has no rows, so callers must
        // check for null before iterating.
        if (dt == null || dt.Rows.Count == 0)
        {
            return null;
        }

        IList<T> ts = new List<T>(dt.Rows.Count);
        foreach (DataRow dr in dt.Rows)
        {
            // func maps each row to one item, in the table's row order.
            ts.Add(func(dr));
        }
        return ts;
    }

    /// <summary>
    /// 获取Excel数据表
    /// </summary>
    /// <param name="path">Excel路径</param>
    /// <param name="hasColumnHeader">列标题</param>
    /// <param name="sheetName">工作表名称</param>
    /// <returns></returns>
    public static DataTable GetDataTable(string path, bool hasColumnHeader, string sheetName)
    {
        DataTable dt = null;

        string extension = Path.GetExtension(path);
        // A path with no extension yields null rather than an exception; CreateWorkBookByFilePath
        // repeats the same check.
        if (string.IsNullOrEmpty(extension)) { return dt; }

        IWorkbook workbook = null;
        workbook = CreateWorkBookByFilePath(path);
        // Extensions other than .xls and .xlsx also give a null workbook, so the caller gets null
        // here, not an empty table.
        if (workbook == null) return dt;

        //工作薄
        ISheet sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);

        // An empty or null sheetName picks the first sheet; a name that matches no sheet reaches
        // the throw below, with that name in the message.
        if (sheet != null)
        {
            // The path overload lets the caller choose whether the first row holds headers, unlike
            // the stream overload.
            dt = GetDataTable(sheet, hasColumnHeader);
        }
        else
        {
            throw new Exception(string.Format("工作表{0}不存在!", sheetName ?? ""));
        }
        return dt;
    }
    /// <summary>
    /// 根据filePath转为IWorkbook对象
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    protected static IWorkbook CreateWorkBookByFilePath(string filePath)
    {
        IWorkbook workbook = null;
        string extension = Path.GetExtension(filePath);
        if (string.IsNullOrEmpty(extension)) { return workbook; }

        // Lowercasing makes the match case-insensitive, so "Book.XLSX" opens with the .xlsx
        // reader.
        switch (extension.ToLower())
        {
            case ".xlsx":
                // The file is opened read-only, and the stream is disposed as soon as the workbook
                // constructor returns.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    workbook = new XSSFWorkbook(fileStream);
                }
                break;
            case ".xls":
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(fileStream);
                }
                break;
        }
        return workbook;
    }

    /// <summary>
    /// 获取单元格数据
    /// </summary>
    /// <param name="cell"></param>
    /// <returns></returns>
    private static object GetCellValue(ICell cell, Type colType)
    {

        // Null cells, blank cells and any cell whose text is "NULL" in any letter case all become
        // DBNull, which IsEmptyRow(DataRow, int) later treats as empty.
        if (cell == null || cell.ToString().ToUpper().Equals("NULL") || (cell.CellType == CellType.Blank))
        {
            return System.DBNull.Value;
        }

        object objvalue = null;
        switch (cell.CellType)
        {
            case CellType.Boolean:
                objvalue = cell.BooleanCellValue;
                break;
            case CellType.Numeric:
                // Numeric cells are read through their displayed text rather than
                // NumericCellValue. Text containing '-' or '/' that parses as a date is kept as
                // that string, such as text shaped like yyyy/MM/dd; otherwise the text is parsed
                // as a decimal, and text that fails both parses becomes decimal 0.
                string value = cell.ToString().Trim();
                if (value.IndexOf('-') >= 0 || value.IndexOf('/') >= 0) //账本序时薄日期列是数值格式，但是可以是yyyy/MM/dd格式，需要转换
                {
                    DateTime time = DateTime.MinValue;
                    DateTime.TryParse(value, out time);
                    // A failed TryParse leaves DateTime.MinValue, so MinValue serves as the
                    // failure marker here.
                    if (!time.Equals(DateTime.MinValue))
                    {
                        objvalue = value;
                    }
                }
                if (objvalue == null)
                {
                    decimal number = 0;
                    decimal.TryParse(value, out number);
                    objvalue = number;
                }
                break;
            case CellType.String:
                objvalue = cell.StringCellValue;
                break;
            // Error cells store the raw error code value, not its display text.
            case CellType.Error:
                objvalue = cell.ErrorCellValue;
                break;
            // Formula cells return the formula text with a leading "=", such as "=SUM(A1:A3)", not
            // the calculated value; the default branch does the same for any other cell type.
            case CellType.Formula:
            default:
                objvalue = "=" + cell.CellFormula;
                break;
        }
        return objvalue;
    }

    /// <summary>
    /// DataRow是否为空
    /// </summary>
    /// <param name="dr"></param>
    /// <param name="colCount"></param>
    /// <returns></returns>
    private static bool IsEmptyRow(DataRow dr, int colCount)
    {
        // Checks only the first colCount fields. Any value that is neither null nor DBNull,
        // including an empty string or 0, makes the row non-empty.
        bool result = true;
        for (int i = 0; i < colCount; i++)
        {
            if (dr[i] != null && !dr[i].Equals(System.DBNull.Value))
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// isheet行是否为空
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    private static bool IsEmptyRow(IRow row)
    {
        bool result = true;
        // A row counts as empty only when it holds no cell objects at all. A formatted but blank
        // cell counts as content here, so such rows are caught later by the DataRow check.
        // LastCellNum is -1 for a row with no cells, which skips the loop.
        for (int j = 0; j < row.LastCellNum; j++)
        {
            ICell cell = row.GetCell(j);
            if (cell != null)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 工作表转为DataTable: 有列标题时首行为列名, 否则列名为 Column1, Column2...; 空行跳过
    /// </summary>
    private static DataTable GetDataTable(ISheet sheet, bool hasColumnHeader)
    {
        // All columns are typed object, and their count is fixed by the first physical row's
        // LastCellNum; cells to the right of that in later rows are not read.
        DataTable dt = new DataTable(sheet.SheetName);
        IRow first = sheet.GetRow(sheet.FirstRowNum);
        if (first == null) return dt;
        int colCount = first.LastCellNum;
        for (int i = 0; i < colCount; i++)
        {
            ICell cell = first.GetCell(i);
            // Blank or duplicate headers, and every header when hasColumnHeader is false, fall
            // back to "Column" plus the 1-based index; for example, headers "Qty", "", "Qty"
            // become Qty, Column2, Column3.
            string name = hasColumnHeader && cell != null ? cell.ToString().Trim() : "";
            if (name == "" || dt.Columns.Contains(name)) name = "Column" + (i + 1);
            dt.Columns.Add(name, typeof(object));
        }
        // With headers, reading starts one row below the first row. Missing rows and rows with no
        // cells are skipped, so the DataTable can have fewer rows than the sheet's row span.
        for (int r = hasColumnHeader ? sheet.FirstRowNum + 1 : sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
        {
            IRow row = sheet.GetRow(r);
            if (row == null || IsEmptyRow(row)) continue;
            DataRow dr = dt.NewRow();
            for (int i = 0; i < colCount; i++)
            {
                // GetCell returns null for a missing cell, which GetCellValue turns into DBNull.
                dr[i] = GetCellValue(row.GetCell(i), typeof(object));
            }
            // Rows holding only blank or "NULL" cells are dropped here, even though they passed
            // the IRow check above.
            if (!IsEmptyRow(dr, colCount)) dt.Rows.Add(dr);
        }
        return dt;
    }

    public static DataTable GetDataTable(Stream file, string contentType, string sheetName)
    {
        IWorkbook workbook = null;
        // The content type must match one of these two strings exactly, including letter case. The
        // two known types read the stream from its current position without buffering it.
        if (contentType == "application/vnd.ms-excel")
        {
            workbook = new HSSFWorkbook(file);
        }
        else if (contentType == "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")
        {
            workbook = new XSSFWorkbook(file);
        }
        else
        {
            // An unknown content type first tries the .xls reader and then the .xlsx reader, each
            // on its own copy of the uploaded bytes from the start.
            MemoryStream buffer = new MemoryStream();
            // Only the bytes from the stream's current position onward are copied, and both
            // readers work from that same array.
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
                    // The exceptions from both readers are discarded; only this message reaches
                    // the caller.
                    throw new Exception("文件格式不被支持!");
                }
            }
        }

        //工作薄
        ISheet sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);

        // Unlike the path overload, uploads always treat the first row as column headers.
        if (sheet != null)
        {
            return GetDataTable(sheet, true);
        }
        else
        {
            throw new Exception(string.Format("工作表{0}不存在!", sheetName ?? ""));
        }
    }


    public static void GenerateExcel(DataTable data, string path)
    {
        // The data is always written in the .xls (HSSF) format, whatever extension path carries.
        IWorkbook workBook = GenerateExcelData(data);

        // File.Create truncates any existing file, so no old trailing bytes remain.
        using (FileStream fs = File.Create(path))
        {
            workBook.Write(fs);
        }
    }

    private static void GenerateExcel(Dictionary<string, string> dataMaster, DataTable dateDetails, string path)
    {
        // The template is looked up in path's own directory, so path must name the output file;
        // the result then overwrites that file.
        IWorkbook workBook = GenerateExcelData(dataMaster, dateDetails, path);

        using (FileStream fs = File.Create(path))
        {
            workBook.Write(fs);
        }
    }

    /// <summary>
    /// 公共类：生成报表类:根据模板内容生成报表
    /// </summary>
    /// <param name="dataMaster"></param>
    /// <param name="dataDetail"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static IWorkbook GenerateExcelData(Dictionary<string, string> dataMaster, DataTable dataDetail, string path)
    {
        // sheet_no must be present, or the indexer throws, and must have at least two characters.
        // Its first two characters pick the template: sheet_no "PO0001" with path "out\r.xls"
        // opens "out\Template\PO.xls".
        string sheetNo = dataMaster["sheet_no"].ToString();
        string prefixSheetType = sheetNo.Substring(0, 2);
        string templatePath = Path.GetDirectoryName(path) + "\\Template\\" + prefixSheetType + ".xls";

        // The template stream is disposed on return, after HSSFWorkbook has read it, so the
        // returned workbook lives in memory.
        using (FileStream fs = File.OpenRead(templatePath))
        {
            HSSFWorkbook workBook = new HSSFWorkbook(fs);
            //文档属性
            GenerateSummaryInformation(workBook);

            // 获得模板Work Sheet
            ISheet sheet = workBook.GetSheetAt(0);
            //设置表头数据
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {

                IRow rowMaster = sheet.GetRow(i);
                if (rowMaster != null)
                {
                    // A template cell whose text equals a dataMaster key is replaced by that
                    // value. Every column index up to LastCellNum is checked, and missing cells
                    // are skipped.
                    for (int j = 0; j < rowMaster.LastCellNum; j++)
                    {
                        // Matching uses the cell's ToString text, so a placeholder must equal the
                        // key exactly. The replacement is always written as a string, which turns
                        // a numeric template cell into text.
                        if (rowMaster.GetCell(j) != null && dataMaster.ContainsKey(rowMaster.GetCell(j).ToString()))
                        {
                            rowMaster.GetCell(j).SetCellValue(dataMaster[rowMaster.GetCell(j).ToString()].ToString());
                        }
                    }
                }
            }

            // Details start on the row after the template's last row, so the template content is
            // kept.
            int iDetailRowStart = sheet.LastRowNum + 1;

            //设置报表明细数据:先写入标题
            if (dataDetail != null && dataDetail.Columns.Count > 0)
            {
                IRow dataRowDetail = sheet.CreateRow(iDetailRowStart);
                for (int i = 0; i < dataDetail.Columns.Count; i++)
                {
                    // 2500 is in 1/256ths of a character width, about 9.8 characters. It is
                    // applied to every detail column, overriding any template width in those
                    // columns.
                    sheet.SetColumnWidth(i, 2500);
                    ICell cell = dataRowDetail.CreateCell(i);
                    cell.SetCellValue(dataDetail.Columns[i].ColumnName);
                }
            }

            if (dataDetail != null && dataDetail.Rows.Count > 0)
            {
                // i is 1-based, so row iDetailRowStart + i lands below the header row while Rows[i
                // - 1] reads the matching data row. With a template ending at row 5, the header
                // goes to row 6 and the first data row to row 7.
                for (int i = 1; i <= dataDetail.Rows.Count; i++)
                {
                    IRow dataRowDetail = sheet.CreateRow(iDetailRowStart + i);

                    for (int j = 0; j < dataDetail.Columns.Count; j++)
                    {
                        ICell cell = dataRowDetail.CreateCell(j);
                        var objValue = dataDetail.Rows[i - 1][j];
                        //根据数据类型设置不同的样式
                        switch (dataDetail.Columns[j].DataType.Name)
                        {
                            // The switch keys on the CLR type name, so columns typed object or
                            // string fall to the default branch and are written as text even when
                            // they hold numbers.
                            case "Byte":
                            case "Int16":
                            case "Int32":
                            case "Int64":
                            case "Decimal":
                            case "Single":
                            case "Double":
                                double numValue = 0;
                                if (objValue == null || objValue.Equals(DBNull.Value)) break;
                                // Numbers go through ToString and double.TryParse, and text that
                                // does not parse is written as 0. Null or DBNull leaves the
                                // created cell without a value.
                                double.TryParse(objValue.ToString(), out numValue);
                                cell.SetCellValue(numValue);
                                break;
                            case "DateTime":
                                DateTime dateValue = DateTime.MinValue;
                                if (objValue == null || objValue.Equals(DBNull.Value)) break;
                                // A value that fails to parse, or equals DateTime.MinValue, is
                                // skipped like null. No date format style is set on the cell, so
                                // Excel displays the stored serial number.
                                DateTime.TryParse(objValue.ToString(), out dateValue);
                                if (dateValue == DateTime.MinValue) break;
                                cell.SetCellValue(dateValue);
                                break;
                            default:
                                if (objValue != null && !objValue.Equals(DBNull.Value))
                                    cell.SetCellValue(objValue.ToString());
                                break;
                        }
                    }

                }

            }
            return workBook;
        }

    }


    /// <summary>
    /// 生成Excel公共类(字体按照格式化显示的格式生成,适用于服饰单店系统)
    /// </summary>
    /// <param name="dataMaster"></param>
    /// <param name="printModel"></param>
    /// <returns></returns>
    public static IWorkbook GenerateExcelData(Dictionary<string, string> dataMaster, CommReport printModel)
    {
        // The template path is resolved with Server.MapPath, so this needs a live HttpContext and
        // throws outside a web request.
        string ReportDoxPath = System.Web.HttpContext.Current.Server.MapPath("~/ReportDoc");
        string strTemplatePath = ReportDoxPath + "\\baseReport.xlsx";//模板路径
        using (FileStream fs = new FileStream(strTemplatePath, FileMode.Open, FileAccess.Read))
        {
            // This workbook is .xlsx (XSSF), and no summary information is set, since
            // GenerateSummaryInformation accepts only HSSFWorkbook.
            XSSFWorkbook workBook = new XSSFWorkbook(fs);
            // 获得模板Work Sheet
            ISheet sheet = workBook.GetSheetAt(0);

            //设置表头数据
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                IRow rowMaster = sheet.GetRow(i);
                if (rowMaster != null)
                {
                    for (int j = 0; j < rowMaster.LastCellNum; j++)
                    {
                        if (rowMaster.GetCell(j) != null && dataMaster.ContainsKey(rowMaster.GetCell(j).ToString()))
                        {
                            // Same placeholder replacement as the template overload above, writing
                            // the dictionary value as a string.
                            rowMaster.GetCell(j).SetCellValue(dataMaster[rowMaster.GetCell(j).ToString()]);
                        }
                    }
                }
            }

            #region 操作明细
            bool isNeedTotalSum = false;//是否需要合计项;判断逻辑:页面中行头中包含结尾汇总项
            // The totals row is wanted if any IDataField in listDf has IsSum set. This is checked
            // before the permission step below hides any column.
            foreach (DataControlField dc in printModel.listDf)
            {
                IDataField df = dc as IDataField;
                if (df != null && df.IsSum == true)
                {
                    isNeedTotalSum = true;
                    break;
                }
            }
            //组建查询字段
            List<string> listFieldName = new List<string>();//查询字段的英文名集合
            // diColNameSql maps a field's index in listDf to its data column name; the detail loop
            // uses that index to find the field's format settings again.
            Dictionary<int, string> diColNameSql = new Dictionary<int, string>();//用作赋值的,key=当前列序号,value=当前列英文名
            // Layout below the template: column 0 stays empty, column 1 holds the row number, and
            // data columns start at column 2.
            int iDetailRowStart = sheet.LastRowNum + 1;
            //设置报表明细数据:先写入标题----------
            ICellStyle cellstyle = workBook.CreateCellStyle();
            // One thin-bordered style object is shared by every header, detail and total cell
            // created below, rather than one style per cell.
            cellstyle.BorderBottom = BorderStyle.Thin;
            cellstyle.BorderLeft = BorderStyle.Thin;
            cellstyle.BorderRight = BorderStyle.Thin;
            cellstyle.BorderTop = BorderStyle.Thin;
            if (printModel.dtdata != null && printModel.dtdata.Columns.Count > 0)
            {
                IRow dataRowDetail = sheet.CreateRow(iDetailRowStart);
                // tdnum is the next free column. It starts at 1 for the row-number header and
                // advances only when a field column is written.
                int tdnum = 1;//序号初始值
                ICell cell0 = dataRowDetail.CreateCell(tdnum);
                sheet.SetColumnWidth(tdnum, 1536);
                cell0.CellStyle = cellstyle;
                cell0.SetCellValue("行号");
                tdnum++;
                for (int i = 0; i < printModel.listDf.Count; i++)
                {
                    IDataField df = printModel.listDf[i] as IDataField;
                    // Fields that are not IDataField, have an empty ColName, or have ColFlag 1 get
                    // no column.
                    if (df != null && string.IsNullOrEmpty(df.ColName) == false && df.ColFlag != 1)
                    {
                        #region 权限设置
                        // Permission checks are skipped for operator id "1001". For any other
                        // operator, each PriceGrant kind reads one character of PriceRight, at
                        // positions 0 through 5, and any character other than "1" hides the
                        // column; for example, PriceRight "101111" hides unit-price columns only.
                        // PriceRight must reach the position read, or Substring throws.
                        if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                        {
                            switch (df.PriceGrant)
                            {
                                case PriceGrantType.AmountGrant://权限控制的列是金额类型
                                    if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                                    {
                                        // PrtVisible is set on the field object itself, so the
                                        // column stays hidden in printModel.listDf after this
                                        // method returns.
                                        df.PrtVisible = false;
                                    }
                                    break;
                                case PriceGrantType.UnitPriceGrant://权限控制的列是单价类型
                                    if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                                    {
                                        df.PrtVisible = false;
                                    }
                                    break;
                                case PriceGrantType.DiscountGrant://权限控制的列是折扣类型
                                    if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                                    {
                                        df.PrtVisible = false;
                                    }
                                    break;
                                case PriceGrantType.RateGrant://权限控制的列是利润类型
                                    if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                                    {
                                        df.PrtVisible = false;
                                    }
                                    break;
                                case PriceGrantType.PriceCostGrant://权限控制的列是成本价类型
                                    if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                                    {
                                        df.PrtVisible = false;
                                    }
                                    break;
                                case PriceGrantType.RateValueGrant:
                                    if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                                    {
                                        df.PrtVisible = false;
                                    }
                                    break;

                            }
                        }
                        #endregion

                        // Only a visible field that is not named "chkCol" or "行号", has a ColFlag
                        // other than 3, and is not a check-box field gets a header cell and a data
                        // column.
                        if (df.PrtVisible == true && df.ColName != "chkCol" && df.ColName != "行号" && df.ColFlag != 3 && !(df is CheckBoxFieldEx))
                        {
                            // For example, a header width of 130 gives 130 / 6.5 * 256 = 5120.
                            int iWidth = System.Convert.ToInt32(printModel.listDf[i].HeaderStyle.Width.Value / 6.5 * 256);//EA6的模型row的width是page的1/6.5,1px=256pt
                            sheet.SetColumnWidth(tdnum, iWidth);//iWidth不能超过65280px,char类型只能存储十六位

                            ICell cell = dataRowDetail.CreateCell(tdnum);
                            cell.CellStyle = cellstyle;

                            //此时,单价的列有可能是代码列,需要改变详细列名:
                            if (printModel.listDf[i] is EditClickReadonlyCellField)
                            {
                                // For a read-only click field bound to COLOR_CODE or SIZE_CODE, in
                                // any case, ColName is replaced by the field's DataTextField, so
                                // values come from the text column. The rename also stays on the
                                // field object.
                                if (df.ColName.ToUpper() == "COLOR_CODE" || df.ColName.ToUpper() == "SIZE_CODE")
                                {
                                    df.ColName = (printModel.listDf[i] as EditClickReadonlyCellField).DataTextField;
                                }

                            }
                            // The header cell shows the field's HeaderText, while the data is
                            // looked up by ColName.
                            cell.SetCellValue(printModel.listDf[i].HeaderText);
                            // A field named "行号" gets no header cell and is kept out of the
                            // data mapping, because the row number is written separately.
                            if (df.ColName != "行号")
                            {
                                listFieldName.Add(df.ColName);
                                diColNameSql.Add(i, df.ColName);
                            }
                            tdnum++;
                        }
                    }
                }
            }
            //-------------设置标题完成
            if (printModel.dtdata != null && printModel.dtdata.Rows.Count > 0)
            {
                // rownum counts written detail rows and ends one past the last one, which is where
                // the totals row goes.
                int rownum = 1;
                ICellStyle cellstyleDt = workBook.CreateCellStyle();
                // The date style copies the shared borders and adds a yyyy-MM-dd display format;
                // it is used only for date cells.
                cellstyleDt.CloneStyleFrom(cellstyle);
                cellstyleDt.DataFormat = workBook.CreateDataFormat().GetFormat("yyyy-MM-dd");
                for (int i = 1; i <= printModel.dtdata.Rows.Count; i++)
                {
                    IRow dataRowDetail = sheet.CreateRow(iDetailRowStart + i);

                    ICell cell0 = dataRowDetail.CreateCell(1);
                    cell0.CellStyle = cellstyle;
                    // Row numbers are written as text, not as numeric cells.
                    cell0.SetCellValue(rownum.ToString());
                    rownum++;

                    int colnum = 0;
                    foreach (KeyValuePair<int, string> s in diColNameSql)
                    {
                        // Each mapped field takes the next column from 2 onward. This lines up
                        // with the header row as long as the dictionary yields its entries in the
                        // order they were added.
                        ICell cell = dataRowDetail.CreateCell(colnum + 2);//加上序号列
                        cell.CellStyle = cellstyle;
                        // Values are read by column name, so every mapped ColName must exist in
                        // dtdata, or the DataRow indexer throws.
                        var objValue = printModel.dtdata.Rows[i - 1][s.Value];
                        IDataField df = printModel.listDf[s.Key] as IDataField;
                        colnum++;
                        //根据数据类型设置不同的样式
                        switch (printModel.dtdata.Columns[s.Value].DataType.Name)
                        {
                            case "Byte":
                            case "Int16":
                            case "Int32":
                            case "Int64":
                            case "Decimal":
                            case "Single":
                            case "Double":
                                decimal numValue = 0;
                                if (objValue == null || objValue.Equals(DBNull.Value)) break;
                                decimal.TryParse(objValue.ToString(), out numValue);

                                if (df != null && df.GlobalFormat == GlobalFormatType.RateValue)
                                {
                                    // RateValue fields are multiplied by 100 before formatting
                                    // with RateFormat, so 0.125 becomes 12.5. The formatted text
                                    // is parsed back to a double, so the cell holds the number at
                                    // the formatted precision.
                                    numValue = numValue * 100;
                                    cell.SetCellValue(Convert.ToDouble((numValue.ToString(BasePage.GVar.RateFormat))));//折扣100%
                                }
                                else if (df.GlobalFormat == GlobalFormatType.Number)//数量的格式化
                                {
                                    // Number, Amount, Price and RateFormat fields each format with
                                    // the matching GVar format string and convert back to a
                                    // double. Zero short-circuits to "0.00", or "0.0000" for
                                    // RateFormat.
                                    cell.SetCellValue(Convert.ToDouble(numValue == 0 ? "0.00" : numValue.ToString(BasePage.GVar.NumberFormat)));

                                }
                                else if (df.GlobalFormat == GlobalFormatType.Amount)
                                {
                                    cell.SetCellValue(Convert.ToDouble(numValue == 0 ? "0.00" : numValue.ToString(BasePage.GVar.AmountFormat)));//比较特殊的列,需要实时的格式化,showlowPoint
                                }
                                else if (df.GlobalFormat == GlobalFormatType.Price)
                                {
                                    cell.SetCellValue(Convert.ToDouble(numValue == 0 ? "0.00" : numValue.ToString(BasePage.GVar.PriceFormat)));//不能形成二次转换,ie的number的toString可能会形成科学计数法
                                }
                                else if (df.GlobalFormat == GlobalFormatType.RateFormat)
                                {
                                    cell.SetCellValue(Convert.ToDouble(numValue == 0 ? "0.0000" : numValue.ToString(BasePage.GVar.RateFormat)));
                                }
                                else
                                {
                                    // Fields with no recognised GlobalFormat are rounded to two
                                    // decimals through "N2" before conversion.
                                    cell.SetCellValue(Convert.ToDouble(numValue == 0 ? "0.00" : numValue.ToString("N2")));
                                }
                                break;
                            case "DateTime":
                                DateTime dateValue = DateTime.MinValue;
                                if (objValue == null || objValue.Equals(DBNull.Value)) break;
                                DateTime.TryParse(objValue.ToString(), out dateValue);
                                if (dateValue == DateTime.MinValue) break;
                                // Date cells switch to the yyyy-MM-dd style and drop the time of
                                // day.
                                cell.CellStyle = cellstyleDt;
                                cell.SetCellValue(dateValue.Date);
                                break;
                            default:
                                if (objValue != null && !objValue.Equals(DBNull.Value))
                                {
                                    cell.SetCellValue(objValue.ToString());
                                }
                                break;
                        }
                    }
                }
                //----------设置报表明细数据（数据列）完成
                if (isNeedTotalSum)
                {
                    int rowend = 1;
                    // With 3 detail rows, rownum is 4, so the totals row sits at iDetailRowStart +
                    // 4, directly after the last data row at iDetailRowStart + 3.
                    IRow dataRowDetail = sheet.CreateRow(iDetailRowStart + rownum);//缺少一个结尾合计列
                    ICell cell1 = dataRowDetail.CreateCell(rowend);//加上序号列
                    cell1.CellStyle = cellstyle;
                    // The total label takes column 1, the row-number column; field totals start at
                    // column 2.
                    cell1.SetCellValue("合计");
                    rowend++;
                    //遍历hd,取到IDataField,得到需要合计的项目,有对应的值,注意不用循环dt,取此时的hd中的Val值
                    foreach (System.Web.UI.WebControls.DataControlField dc in printModel.listDf)
                    {
                        IDataField df = dc as IDataField;
                        //包含在查询结果集中的集合
                        if (df != null && listFieldName.Contains(df.ColName))
                        {
                            if (df.IsSum)
                            {
                                ICell cell = dataRowDetail.CreateCell(rowend);//加上序号列
                                cell.CellStyle = cellstyle;
                                //此时需要判断当前sum列的类型||此时的precent由hd和Res中做除计算赋值,没有进行dt的赋值,上一段代码中未赋值,所以此时该列为null
                                #region 经营分析中的平均值列的赋值
                                if (printModel.menuId == "4309" && df.ColName == "avg_percent")//报表直接做输出试
                                {
                                    decimal yy = 0;
                                    decimal acc = 0;
                                    string str = "";
                                    foreach (DataRow row in printModel.dtdata.Rows)
                                    {
                                        yy += SIString.TryDec(row["profit_amt"].ToString());
                                        acc += SIString.TryDec(row["sale_money"]);
                                    }
                                    if (acc == 0) str = "0.00%"; else str = ((yy / acc).ToString(df.GlobalFormatString));
                                    cell.SetCellValue(str);
                                }
                                else if (printModel.menuId == "C204" && df.ColName == "avg_rate")
                                {
                                    // Same ratio as above, from avg_profit_amt over so_amt.
                                    decimal yy = 0;
                                    decimal acc = 0;
                                    string str = "";
                                    foreach (DataRow row in printModel.dtdata.Rows)
                                    {
                                        yy += SIString.TryDec(row["avg_profit_amt"].ToString());//毛利润
                                        acc += SIString.TryDec(row["so_amt"]);//销售额
                                    }
                                    if (acc == 0) str = "0.00%"; else str = ((yy / acc).ToString(df.GlobalFormatString));
                                    cell.SetCellValue(str);
                                }
                                else if (printModel.menuId == "C501" && df.ColName == "avg_rate")
                                {
                                    // Same ratio, from avg_profit_amt over sale_amt.
                                    decimal yy = 0;
                                    decimal acc = 0;
                                    string str = "";
                                    foreach (DataRow row in printModel.dtdata.Rows)
                                    {
                                        yy += SIString.TryDec(row["avg_profit_amt"].ToString());
                                        acc += SIString.TryDec(row["sale_amt"]);
                                    }
                                    if (acc == 0) str = "0.00%"; else str = ((yy / acc).ToString(df.GlobalFormatString));
                                    cell.SetCellValue(str);
                                }
                                else if (printModel.menuId == "C205" && df.ColName == "avg_rate")
                                {
                                    // Same ratio, from avg_profitamt (no underscore) over
                                    // sale_amt; the names must match dtdata's columns exactly.
                                    decimal yy = 0;
                                    decimal acc = 0;
                                    string str = "";
                                    foreach (DataRow row in printModel.dtdata.Rows)
                                    {
                                        yy += SIString.TryDec(row["avg_profitamt"].ToString());
                                        acc += SIString.TryDec(row["sale_amt"]);
                                    }
                                    if (acc == 0) str = "0.00%"; else str = ((yy / acc).ToString(df.GlobalFormatString));
                                    cell.SetCellValue(str);
                                }
                                else if (printModel.menuId == "C211" && df.ColName == "avg_rate")
                                {
                                    // Same ratio, from avg_profit_amt over sale_amt.
                                    decimal yy = 0;
                                    decimal acc = 0;
                                    string str = "";
                                    foreach (DataRow row in printModel.dtdata.Rows)
                                    {
                                        yy += SIString.TryDec(row["avg_profit_amt"].ToString());
                                        acc += SIString.TryDec(row["sale_amt"]);
                                    }
                                    if (acc == 0) str = "0.00%"; else str = ((yy / acc).ToString(df.GlobalFormatString));
                                    cell.SetCellValue(str);
                                }
                                else if (df.SumDec != null)
                                {
                                    // Other summed fields write the precomputed SumDec as text,
                                    // using GlobalFormatString, or "0.00" when none is set. Total
                                    // cells are strings, unlike the numeric data cells above.
                                    if (string.IsNullOrEmpty(df.GlobalFormatString))
                                    {
                                        cell.SetCellValue(Convert.ToDecimal(df.SumDec).ToString("0.00"));
                                    }
                                    else
                                    {
                                        cell.SetCellValue(Convert.ToDecimal(df.SumDec).ToString(df.GlobalFormatString));
                                    }
                                }
                                # endregion
                                else { cell.SetCellValue("0.00"); }
                            }
                            else
                            {
                                // Non-summed data columns still get an empty bordered cell, so the
                                // totals row's borders run across every data column.
                                ICell cell = dataRowDetail.CreateCell(rowend);//加上序号列
                                cell.CellStyle = cellstyle;
                                cell.SetCellValue("");
                            }
                            // rowend advances for every data column, summed or not, keeping totals
                            // aligned under their headers.
                            rowend++;
                        }
                    }
                }
            }
            #endregion
            return workBook;
        }
    }
    /// <summary>
    /// 生成字节流式的excel文件,用于excel的下载
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static byte[] GenerateExcel(DataTable data)
    {
        // Returns the .xls bytes for a download response. ToArray copies the content out before
        // the stream is disposed.
        IWorkbook workBook = GenerateExcelData(data);

        using (MemoryStream stream = new MemoryStream())
        {
            workBook.Write(stream);
            return stream.ToArray();
        }
    }

    private static IWorkbook GenerateExcelData(DataTable data)
    {
        // Builds a fresh .xls workbook with one sheet named Sheet1, using the same per-type cell
        // handling as the template overload.
        HSSFWorkbook workBook = new HSSFWorkbook();

        //文档属性
        GenerateSummaryInformation(workBook);

        // 创建新的Work Sheet
        ISheet sheet = workBook.CreateSheet("Sheet1");

        //设置表头数据
        if (data != null && data.Columns.Count > 0)
        {
            // Column names go in row 0, and only when the table has columns.
            IRow dataRowMaster = sheet.CreateRow(0);
            for (int i = 0; i < data.Columns.Count; i++)
            {
                ICell cell = dataRowMaster.CreateCell(i);
                cell.SetCellValue(data.Columns[i].ColumnName);
            }
        }

        //设置报表明细数据
        if (data != null && data.Rows.Count > 0)
        {
            for (int i = 1; i <= data.Rows.Count; i++)
            {
                // Sheet row i holds Rows[i - 1], so sheet row 1 is the first DataTable row.
                IRow dataRowDetail = sheet.CreateRow(i);

                for (int j = 0; j < data.Columns.Count; j++)
                {
                    ICell cell = dataRowDetail.CreateCell(j);
                    var objValue = data.Rows[i - 1][j];
                    //根据数据类型设置不同的样式
                    switch (data.Columns[j].DataType.Name)
                    {
                        case "Byte":
                        case "Int16":
                        case "Int32":
                        case "Int64":
                        case "Decimal":
                        case "Single":
                        case "Double":
                            double numValue = 0;
                            // As in the template overload, unparsable numbers become 0, and null
                            // or DBNull leaves the cell empty.
                            if (objValue == null || objValue.Equals(DBNull.Value)) break;
                            double.TryParse(objValue.ToString(), out numValue);
                            cell.SetCellValue(numValue);
                            break;
                        case "DateTime":
                            DateTime dateValue = DateTime.MinValue;
                            if (objValue == null || objValue.Equals(DBNull.Value)) break;
                            DateTime.TryParse(objValue.ToString(), out dateValue);
                            // Dates that fail to parse, or equal DateTime.MinValue, leave the cell
                            // empty; no date format style is applied.
                            if (dateValue == DateTime.MinValue) break;
                            cell.SetCellValue(dateValue);
                            break;
                        default:
                            if (objValue != null && !objValue.Equals(DBNull.Value))
                                cell.SetCellValue(objValue.ToString());
                            break;
                    }
                }

            }
        }

        return workBook;
    }

    /// <summary>
    /// 生成文档属性
    /// </summary>
    /// <param name="workBook"></param>
    private static void GenerateSummaryInformation(HSSFWorkbook workBook)
    {
        // 生成文档属性
        DocumentSummaryInformation info1 = PropertySetFactory.CreateDocumentSummaryInformation();
        // Fixed company and author values are stamped into the .xls document properties, and the
        // subject is left empty.
        info1.Company = "示例科技公司";

        SummaryInformation info = PropertySetFactory.CreateSummaryInformation();
        info.Subject = "";
        info.Author = "tdSystem";

        // Assigning both property sets stores them on the workbook, so Write includes them in the
        // saved file.
        workBook.DocumentSummaryInformation = info1;
        workBook.SummaryInformation = info;
    }
}
