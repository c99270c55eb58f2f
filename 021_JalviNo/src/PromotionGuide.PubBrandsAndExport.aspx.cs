/*
 * Drives the class and brand selection grids of the promotion guide page, the Excel export of a
 * promotion plan, and the postbacks that filter items or add picked items and brands.
 * ResetPubCLSBrand rebuilds the class grid and loads the brand rows. gvPubBrand then shows only
 * the brands whose row_id matches the first class row, while gvPubBrandOther holds them all. For
 * PS or PQ plans with batch mode ticked it also fills Gridbatch. SetPubBrandOtherData and
 * DelgvPubBrandOtherData keep gvPubBrandOther in step with gvPubBrand, with row_id linking each
 * brand row to a class row. Export fills a template workbook from a JSON request and returns the
 * new file's path relative to the site root, and hidden text boxes carry dialog selections back
 * into server postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Enums;
using EVMETOR.ISHOP4.MODEL.Prc.Enum;
using EVMETOR.ISHOP4.MODEL.ResultModel;
using EVMETOR.WebControl;
using AjaxPro;
using EVMETOR.ISHOP4;
using System.IO;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.DAL.Pub.ResultModel;
using JalviNo.eShop.PosModel;
using Manager;
using JalviNo.CalteNo.Common.Interface.BLL.ProCode.Prc.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Newtonsoft.Json.Serialization;
using EVMETOR.eShop.PosModel.Enums;
using Newtonsoft.Json.Converters;
using EVMETOR.Data.Pub;
using SIString = EVMETOR.Common.SIString;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

public partial class ProCode_Prc_PromotionGuide : BasePage
{

    /// <summary>
    /// 重置选择条件类别品牌的信息
    /// </summary>
    /// <param name="planNo">单号</param>
    /// <param name="ruleNo">方案子类</param>
    public void ResetPubCLSBrand(string planNo, string ruleNo, string rangeFlag)
    {
        // Every step logs to the Promotion log; a failure is serialized, logged and rethrown, and
        // the finally block always writes an end marker and a dashed separator.
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "ResetPubCLSBrand begin");

            // <1> 设定类别列表 
            List<DataControlField> dcf = GetPubGridViewColumns("CLS");
            // These flags decide hidisCls below: the class flag turns on when the loaded table has
            // a cls_no column, even with no rows, and the brand flag when the brand table has at
            // least one row after the first optional blank row.
            bool IsHaveDataByCLS = false;
            bool IsHaveDataByBrand = false;
            // GetPubGridViewColumns always returns the row number column plus two class columns,
            // so this block always runs.
            if (dcf.Count > 0)
            {
                gvPubCLS.Columns.Clear();
                foreach (DataControlField field in dcf)
                {
                    gvPubCLS.Columns.Add(field);
                }
                // <1.2> 赋值类别 
                ColumnsSetting.SetGeneralColunms(gvList);

                DataTable dtCls = this.GetDetailData(planNo, ruleNo, rangeFlag);
                // A new sheet keeps only the column layout: Clone copies the schema without rows,
                // so cls_no still exists and the grid binds empty.
                if (IsNew)
                {
                    dtCls = dtCls.Clone();
                }
                if (dtCls.Columns.Contains("cls_no"))
                {
                    IsHaveDataByCLS = true;
                    gvPubCLS.DtSource = dtCls;
                    gvPubCLS.DataTableBing();
                }
            }
            // <2> 设定可选择的品牌 
            DataTable dtBrand = this.GetBrandData(planNo, ruleNo, rangeFlag);
            // With update rights a new sheet gets one blank row before the count is taken, so
            // hasData is true even with no saved brands; a second blank row is added below for any
            // sheet with update rights.
            if (IsRightToUpdate && IsNew)
            {
                dtBrand.Rows.Add(SetColNumber(dtBrand.NewRow()));
            }
            bool hasData = false;
            if (dtBrand.Rows.Count > 0)
            { hasData = true; }
            if (IsRightToUpdate)
            {
                dtBrand.Rows.Add(SetColNumber(dtBrand.NewRow()));
            }
            // gvPubBrand.DtSource must be assigned before GetPubBrandData runs, because that
            // method clones its schema for the result table.
            gvPubBrand.DtSource = dtBrand;
            if (hasData)
            {
                // <2.2> 赋值品牌 
                // HeaderItem, RowItem 都赋值
                gvPubBrand.DtSource = GetPubBrandData(dtBrand, 1);
                gvPubBrand.DataTableBing();
                gvPubBrandOther.DtSource = dtBrand;
                IsHaveDataByBrand = true;
            }


            // 重置 hidisCls
            if ((IsHaveDataByCLS && IsHaveDataByBrand) == true)
            {
                // 原来有明细数据的情况下，能找到踪影的，可以
                // 1显示人工选择类别或者品牌
                hidisCls.Text = "1";
            }
            else
            {
                //C/B/I 新建单的情况下，可选择类别或者品牌
                if (ruleNo == "FO" && ("I/B/C".IndexOf(rangeFlag) >= 0))
                {
                    // Reached only for rule FO when IndexOf finds the range flag inside the text
                    // I/B/C, so I, B or C match, and an empty flag does too because IndexOf of an
                    // empty string is 0. In every case not covered, hidisCls keeps its previous
                    // value rather than being cleared.
                    if (IsHaveDataByCLS || IsHaveDataByBrand)
                    {
                        hidisCls.Text = "1";
                    }
                }
            }

            // hidpc tells the page whether the batch grid was built: it is reset to 0 on every
            // call and becomes 1 only once batch columns exist for a PS or PQ plan with its box
            // ticked.
            hidpc.Text = "0";
            if (ruleNo == "PS" && chkPS.Checked)
            {
                //选择批次量购
                if (gvList.DtSource.Rows.Count > 0)
                {
                    // With no detail rows hiditemo keeps its earlier value, and that value still
                    // decides whether the JSON rows below replace the loaded barcodes.
                    hiditemo.Text = gvList.DtSource.Rows[0]["item_no"].ToString().Trim();
                }
                this.Gridbatch.Visible = true;
                // When no batch columns come back the grid is made visible but its columns and
                // data are left as they were.
                List<DataControlField> batchGvc = GetGridViewColumsBCls("Batch", rangeFlag);
                if (batchGvc.Count > 0)
                {
                    Gridbatch.Columns.Clear();
                    foreach (DataControlField field in batchGvc)
                    {
                        Gridbatch.Columns.Add(field);
                    }
                    ColumnsSetting.SetGeneralColunms(Gridbatch);
                    DataTable batch = Getitembarcode(planNo, ruleNo, rangeFlag);

                    //执行促销按钮点击时重算批次要用
                    Gridbatch.PageSize = 1;
                    Gridbatch.DtSource = batch;
                    if (hiditemo.Text.Trim() != "")
                    {
                        // hidrowdata must hold a JSON array of barcodemodel objects whenever
                        // hiditemo is not empty; the table built from it replaces the barcode rows
                        // just loaded.
                        List<barcodemodel> SourceBarcodes = JsonConvert.DeserializeObject<List<barcodemodel>>(this.hidrowdata.Text);

                        Gridbatch.DtSource = GetBarcodeDataSource(SourceBarcodes);
                    }
                    // Both the control's own DataTableBing and the standard DataBind are run on
                    // the rebuilt source.
                    Gridbatch.DataTableBing();
                    Gridbatch.DataBind();
                    hidpc.Text = "1";
                }
            }
            else if (ruleNo == "PQ" && chkPQ.Checked)
            {
                //选择批次量
                this.Gridbatch.Visible = true;
                // This branch repeats the PS steps one for one, except that the grid is made
                // visible before the item number is read, so a change to one branch normally
                // belongs in both.
                if (gvList.DtSource.Rows.Count > 0)
                {
                    hiditemo.Text = gvList.DtSource.Rows[0]["item_no"].ToString().Trim();
                }
                List<DataControlField> batchGvc = GetGridViewColumsBCls("Batch", rangeFlag);
                if (batchGvc.Count > 0)
                {
                    Gridbatch.Columns.Clear();
                    foreach (DataControlField field in batchGvc)
                    {
                        Gridbatch.Columns.Add(field);
                    }
                    ColumnsSetting.SetGeneralColunms(Gridbatch);
                    DataTable batch = Getitembarcode(planNo, ruleNo, rangeFlag);

                    //执行促销按钮点击时重算批次要用
                    Gridbatch.PageSize = 1;
                    Gridbatch.DtSource = batch;
                    if (hiditemo.Text.Trim() != "")
                    {
                        List<barcodemodel> SourceBarcodes = JsonConvert.DeserializeObject<List<barcodemodel>>(this.hidrowdata.Text);

                        Gridbatch.DtSource = GetBarcodeDataSource(SourceBarcodes);
                    }
                    Gridbatch.DataTableBing();
                    Gridbatch.DataBind();
                    hidpc.Text = "1";
                }
            }
        }
        catch (Exception ex)
        {
            // Json.NET writes the exception's public properties, so message and stack trace reach
            // the Promotion log before the exception leaves the method.
            var err = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", err);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "ResetPubCLSBrand end");
            // An 80-character dash line separates one call's log entries from the next.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// 重新设置，nj 选择“类别+品牌”后生成的剔除品牌+ 设置明细页面弹出常用模块行数据的品牌
    /// </summary>
    /// <returns></returns>
    public DataTable GetPubBrandData(DataTable dtBrand, int rowID)
    {
        // The result always has gvPubBrand's current columns; every path that finds no match
        // returns this empty table rather than null.
        DataTable dtResult = this.gvPubBrand.DtSource.Clone();
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetPubBrandData begin");
            int gvPubCLSRowID = 0;
            int colRowID = gvPubBrand.GetColIndex("row_id");
            // Without class rows or brand rows there is nothing to link, so the empty table is
            // returned.
            if (gvPubCLS.DtSource != null && gvPubCLS.DtSource.Rows.Count > 0 && dtBrand.Rows.Count > 0)
            {
                // rowID is a 1-based position in the class grid, turned here into that row's
                // row_id; 0 means no usable class row.
                gvPubCLSRowID = SIString.TryInt(GetGvPubCLSRowID(rowID));
                if (gvPubCLSRowID == 0) { return dtResult; }

                // Select converts the quoted value to the column's type. Example: class row_id 3
                // gives the filter ( row_id = '3') and keeps every brand linked to that class.
                DataRow[] ary = dtBrand.Select("( row_id = '" + gvPubCLSRowID + "')");
                foreach (DataRow dr in ary)
                {
                    // ImportRow copies the row, since a DataRow cannot be added to a table other
                    // than its own.
                    dtResult.ImportRow(dr);
                }
                return dtResult;
            }
        }
        catch (Exception ex)
        {
            var err = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", err);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetPubBrandData end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "".PadLeft(80, '-'));
        }
        return dtResult;
    }

    /// <summary>
    /// 获得类别行编号
    /// </summary>
    /// <returns></returns>
    public string GetGvPubCLSRowID(int rowID)
    {
        // Positions start at 1, so zero or a negative position yields the string 0 without reading
        // the grid.
        if (rowID <= 0) { return "0"; }
        int colRowId = gvPubCLS.GetColIndex("row_id");
        string rtnStr = "0";
        // rowID must not exceed the class row count, because Rows[rowID - 1] is read directly; an
        // empty row_id cell is reported as 0, like a missing row.
        if (gvPubCLS.DtSource.Rows.Count > 0)
        {
            rtnStr = gvPubCLS.DtSource.Rows[rowID - 1]["row_id"].ToString();
            if (rtnStr == "") { return "0"; }

        }
        return rtnStr;
    }

    /// <summary> 
    /// 选择了一个类别和品牌后，除去原来的重复数据，生成的剔除品牌要重新设定 
    /// </summary> 
    public void SetPubBrandOtherData()
    {
        // Merges the brands being edited into gvPubBrandOther: the first row's row_id names the
        // class, that class's old rows are dropped and all gvPubBrand rows, blank ones included,
        // are copied in. Example: A and B at row_id 2 in gvPubBrandOther, C at row_id 2 in
        // gvPubBrand, leaves only C for row_id 2.
        if (gvPubBrand.DtSource.Rows.Count > 0)
        {
            int rowIDNum = 0;
            // Only the first row is read, so all rows in gvPubBrand are expected to share one
            // row_id.
            DataRow dr = gvPubBrand.DtSource.Rows[0];
            if (gvPubBrand.DtSource.Columns.Contains("row_id"))
            {
                rowIDNum = SIString.TryInt(dr["row_id"]);
            }
            else
            {
                // Without a row_id column nothing can be matched, so gvPubBrandOther is left
                // unchanged.
                return;
            }

            DataRow[] ary = gvPubBrandOther.DtSource.Select("(row_id = '" + rowIDNum + "')");
            if (ary.Length > 0)
            {
                // Removing inside this loop works because it walks the array returned by Select,
                // not the Rows collection being changed.
                foreach (DataRow row in ary)
                {
                    //  都是只有一行的数据
                    gvPubBrandOther.DtSource.Rows.Remove(row);
                }
                DataRow[] ary1 = gvPubBrand.DtSource.Select();
                foreach (DataRow row in ary1)
                {
                    //  都是只有一行的数据
                    gvPubBrandOther.DtSource.ImportRow(row);
                }
                gvPubBrandOther.DataTableBing();
            }
            else
            {
                // With no earlier rows for this class the brands are only appended, which ends in
                // the same state as the branch above.
                DataRow[] ary1 = gvPubBrand.DtSource.Select();
                foreach (DataRow row in ary1)
                {
                    //  都是只有一行的数据
                    gvPubBrandOther.DtSource.ImportRow(row);
                }
                gvPubBrandOther.DataTableBing();
            }
        }
    }

    /// <summary> 
    /// 剔除品牌中对应该 rowID 类别的数据行全部删除 
    /// </summary> 
    public void DelgvPubBrandOtherData(int rowIDNum)
    {
        // Only a positive row_id can name a class row; zero or less does nothing.
        if (rowIDNum > 0)
        {
            DataRow[] ary = gvPubBrandOther.DtSource.Select("(row_id = '" + rowIDNum + "')");
            // gvPubBrand is cleared only when rows for this class were found and removed;
            // otherwise both grids stay as they were.
            if (ary.Length > 0)
            {
                foreach (DataRow row in ary)
                {
                    //  都是只有一行的数据
                    gvPubBrandOther.DtSource.Rows.Remove(row);
                }
                gvPubBrandOther.DataTableBing();

                //   清空品牌 
                gvPubBrand.DtSource.Clear();
                gvPubBrand.DataTableBing();
            }
        }
    }

    /// <summary> 
    /// 判断最大的类别行的值 
    /// </summary> 
    /// <returns></returns> 
    protected int Get_gvPubCLSCol()
    {
        // Returns the largest row_id in the class grid, or 0 when the grid is empty, has no row_id
        // column or holds no positive value. Example: row_ids 1, 3 and 2 give 3.
        if (gvPubCLS.DtSource.Rows.Count > 0)
        {
            int rs = 0;
            int temp = 0;
            //  行编号 
            const string strKey = "row_id";
            foreach (DataRow row in gvPubCLS.DtSource.Rows)
            {
                // The column index is looked up again for each row, though all rows share one
                // table.
                int colidx = row.Table.Columns.IndexOf(strKey);
                if (colidx >= 0)
                {
                    string rev = row[colidx].ToString().Trim();
                    rs = SIString.TryInt(rev);
                    if (rs > temp)
                    {
                        temp = rs;
                    }
                }
            }
            if (temp > 0)
            {
                return temp;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    #region 控件方法 (Tab0-5)

    /// <summary> 
    /// 获得栏位设置-类别/品牌列表 
    /// </summary> 
    /// <returns></returns> 
    private List<DataControlField> GetPubGridViewColumns(string clsOrBrand)
    {
        // The row number column always comes first; any argument other than CLS yields the brand
        // code and name columns instead of the class ones.
        List<DataControlField> dcf = new List<DataControlField>();
        TemplateFieldEx rownumberField = new TemplateFieldEx();
        rownumberField.ColName = "row_number";
        rownumberField.HeaderText = "行号";
        rownumberField.ColFlag = 1;
        rownumberField.HeaderStyle.Width = Unit.Pixel(35);
        dcf.Add(rownumberField);

        // <Tab0> 品牌列表 
        EditCellField editCellBrand = new EditCellField();
        editCellBrand.ColName = "brand_no";
        editCellBrand.DataField = "brand_no";
        editCellBrand.HeaderText = "品牌编码";
        editCellBrand.HeaderStyle.Width = Unit.Pixel(200);
        editCellBrand.ByteCount = 6;

        BoundFieldEx boundBrand = new BoundFieldEx();
        boundBrand.ColName = "brand_name";
        boundBrand.DataField = "brand_name";
        boundBrand.HeaderText = "品牌名称";
        boundBrand.HeaderStyle.Width = Unit.Pixel(200);

        // <Tab1> 类别列表 
        EditCellField editCellCls = new EditCellField();
        editCellCls.ColName = "cls_no";
        editCellCls.DataField = "cls_no";
        editCellCls.HeaderText = "类别编码";
        editCellCls.HeaderStyle.Width = Unit.Pixel(200);

        BoundFieldEx boundCLs = new BoundFieldEx();
        boundCLs.ColName = "cls_name";
        boundCLs.DataField = "cls_name";
        boundCLs.HeaderText = "类别名称";
        boundCLs.HeaderStyle.Width = Unit.Pixel(200);

        //  是否终止
        BoundFieldEx isstop = new BoundFieldEx();
        isstop.ColName = "bfIsStop";
        isstop.DataField = "bfIsStop";
        isstop.HeaderText = "是否终止";
        isstop.HeaderStyle.Width = Unit.Pixel(100);

        if (clsOrBrand == "CLS")
        {
            dcf.Add(editCellCls);
            dcf.Add(boundCLs);
        }
        else
        {
            dcf.Add(editCellBrand);
            dcf.Add(boundBrand);
        }

        return dcf;
    }

    /// <summary>
    /// Exposed to client script through AjaxPro. Returns 1 only when the global settings mark a
    /// demo build and the system value print_demo_use is not 1, otherwise 0; a failure returns 0#
    /// followed by the stack trace, which is neither plain 0 nor 1.
    /// </summary>
    [AjaxMethod]
    public string IsDemoVersion()
    {
        string result = "0";

        try
        {
            if (GVar != null && GVar.IsDemo == true)
            {
                var print_demo_use = PubClass.GetSystemValue("print_demo_use");

                if (print_demo_use != "1")
                {
                    result = "1";
                }
            }

        }
        catch (Exception ex)
        {
            result = string.Format("0#{0}", ex.StackTrace);
        }

        return result;
    }

    /// <summary>
    /// Reads a JSON ExportRequest, loads the PS.xls template from ExportFiles/Template into memory,
    /// fills header cells and appended tables, writes a new .xls in ExportFiles and returns its
    /// path relative to the site root.
    /// </summary>
    [AjaxMethod]
    public string Export(string data)
    {
        string result = string.Empty;

        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "Export begin");

            var entity = Newtonsoft.Json.JsonConvert.DeserializeObject<ExportRequest>(data);
            string fileName = string.Empty;

            var path = HttpContext.Current.Server.MapPath("~/ExportFiles");
            // The folder is created on first use; the template must already exist, or OpenRead
            // throws and the error is logged and rethrown.
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            // Backslashes become slashes, and splitting on the invalid file name characters then
            // joining with underscores replaces each of them with _. Example on Windows: A\B:C
            // becomes A_B_C. A null plan number gives an empty part.
            var safePlanNo = string.Join("_", (entity.baseInfo.planNo ?? string.Empty).Replace('\\', '/').Split(Path.GetInvalidFileNameChars()));
            // The timestamp has one-second resolution, so exports of the same plan get separate
            // files unless two fall in the same second.
            fileName = string.Format("促销方案{0}_ItemDetail_{1}", safePlanNo, DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));

            string newFilePath = string.Format(@"{0}\{1}.xls", path, fileName);

            result = string.Format(@"ExportFiles/{0}.xls", fileName);

            var oldFilePath = string.Format(@"{0}\Template\PS.xls", path);

            // The template is only read; the workbook lives in memory and is saved to newFilePath,
            // so PS.xls itself is not written.
            using (var fileStream = System.IO.File.OpenRead(oldFilePath))
            {
                var workbook = new HSSFWorkbook(fileStream);
                var sheet = workbook.GetSheetAt(0);

                // Row and cell indices are zero-based, so GetRow(4) is the sheet's fifth row;
                // every row and cell used below must exist in the template, because GetRow and
                // GetCell return null for missing ones.
                var row1 = sheet.GetRow(4);

                var StatusMsg = string.Empty;
                // approve_flag 0, 1 and 2 map to the not reviewed, reviewed and stopped texts; any
                // other or empty value leaves the template's cell unchanged.
                if (!string.IsNullOrEmpty(entity.baseInfo.approve_flag))
                {
                    switch (entity.baseInfo.approve_flag)
                    {
                        case "0":
                            StatusMsg = "未审核";
                            break;
                        case "1":
                            StatusMsg = "已审核";
                            break;
                        case "2":
                            StatusMsg = "已终止";
                            break;
                        default:
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(StatusMsg))
                {
                    row1.GetCell(5).SetCellValue(StatusMsg);
                }

                var row2 = sheet.GetRow(7);

                // Rows 7 to 14 take their values in columns 1 and 4.
                row2.GetCell(1).SetCellValue(entity.baseInfo.planNo);
                row2.GetCell(4).SetCellValue(entity.baseInfo.operName);

                row2 = sheet.GetRow(8);

                row2.GetCell(1).SetCellValue(entity.baseInfo.planName);
                row2.GetCell(4).SetCellValue(entity.baseInfo.operDate);

                row2 = sheet.GetRow(9);

                row2.GetCell(1).SetCellValue(entity.baseInfo.planMemo);
                row2.GetCell(4).SetCellValue(entity.baseInfo.confirmName);

                row2 = sheet.GetRow(10);

                row2.GetCell(1).SetCellValue(entity.baseInfo.promotionDateRange);
                row2.GetCell(4).SetCellValue(entity.baseInfo.confirmDate);

                row2 = sheet.GetRow(11);

                row2.GetCell(1).SetCellValue(entity.baseInfo.promotionTimeRange);

                row2 = sheet.GetRow(12);

                row2.GetCell(1).SetCellValue(entity.baseInfo.promotionDays);
                row2.GetCell(4).SetCellValue(entity.baseInfo.stopName);

                row2 = sheet.GetRow(13);

                row2.GetCell(1).SetCellValue(entity.baseInfo.vipLevel);
                row2.GetCell(4).SetCellValue(entity.baseInfo.stopDate);

                row2 = sheet.GetRow(14);

                row2.GetCell(1).SetCellValue(entity.baseInfo.branchList);

                row2 = sheet.GetRow(17);

                row2.GetCell(1).SetCellValue(entity.promotionInfo.mode);

                row2 = sheet.GetRow(18);

                row2.GetCell(1).SetCellValue(entity.promotionInfo.range);

                row2 = sheet.GetRow(19);

                // desc is split at its first 】: the part up to and including it goes to row 19,
                // the rest to row 20. Example: 【A】B gives 【A】 and B. Without the bracket IndexOf
                // is -1, so row 19 gets an empty string and row 20 the whole text.
                row2.GetCell(1).SetCellValue(entity.promotionInfo.desc.Substring(0, entity.promotionInfo.desc.IndexOf("】") + 1));

                row2 = sheet.GetRow(20);

                row2.GetCell(1).SetCellValue(entity.promotionInfo.desc.Substring(entity.promotionInfo.desc.IndexOf("】") + 1));


                // Appended sections start at zero-based row 22; startIndex goes by ref, and each
                // RenderTable call leaves it on the row after its last row.
                int startIndex = 22;

                // The two styles are created once and shared by every cell they format; an .xls
                // workbook holds only a limited number of cell styles, so one per cell would fail
                // on large exports.
                var captionCellStyle = GetBroderCellStyle(workbook);
                var captionFont = workbook.CreateFont();
                captionFont.IsBold = true;
                captionFont.FontName = "微软雅黑";
                captionCellStyle.SetFont(captionFont);
                captionCellStyle.Alignment = HorizontalAlignment.Left;

                var cellStyle = GetBroderCellStyle(workbook);
                // Letters are handed out in order, so a skipped section shifts later letters.
                // Example: with no class/brand and no required items, the details become C and the
                // excluded items D. At most four sections exist, so the index stays within the
                // array.
                var sectionNames = new string[] { "C", "D", "E", "F" };
                int sectionIndex = 0;
                if (entity.clsBrandInfo != null && entity.clsBrandInfo.Count > 0)
                {
                    this.RenderTitle(workbook, sheet, sectionNames[sectionIndex] + ".类别品牌：", ref startIndex, captionCellStyle);
                    sectionIndex++;
                    // Steps past the title row; the +1 after each table leaves one empty row
                    // before the next section.
                    startIndex = startIndex + 1;

                    this.RenderTable(workbook, sheet, entity.clsBrandInfo, ref startIndex, cellStyle);
                    startIndex = startIndex + 1;
                }                
                if (entity.miteminfo != null && entity.miteminfo.Count > 0)
                {
                    this.RenderTitle(workbook, sheet, sectionNames[sectionIndex] + ".必购商品：", ref startIndex, captionCellStyle);
                    sectionIndex++;
                    startIndex = startIndex + 1;

                    this.RenderTable(workbook, sheet, entity.miteminfo, ref startIndex, cellStyle);
                    startIndex = startIndex + 1;
                }

                // The details section is always written, so promotionDetails must not be null; no
                // gap row follows it, so an excluded-items title sits directly under the last
                // detail row.
                this.RenderTitle(workbook, sheet, sectionNames[sectionIndex] + ".促销明细：", ref startIndex, captionCellStyle);
                sectionIndex++;
                startIndex = startIndex + 1;

                this.RenderTable(workbook, sheet, entity.promotionDetails, ref startIndex, cellStyle);

                if (entity.excludeItems != null && entity.excludeItems.Count > 0)
                {
                    this.RenderTitle(workbook, sheet, sectionNames[sectionIndex] + ".不参与促销的商品：", ref startIndex, captionCellStyle);
                    sectionIndex++;
                    startIndex = startIndex + 1;

                    this.RenderTable(workbook, sheet, entity.excludeItems, ref startIndex, cellStyle);
                    startIndex = startIndex + 1;
                }


                // File.OpenWrite creates the file; its timestamped name means it normally does not
                // exist yet.
                using (var file = System.IO.File.OpenWrite(newFilePath))
                {
                    workbook.Write(file);
                }
            }
        }
        catch (Exception ex)
        {
            var err = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", err);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "Export end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "".PadLeft(80, '-'));
        }

        return result;
    }

    /// <summary>
    /// Writes a title across columns 0 to 5 of row startIndex: all six cells get the bordered style
    /// so the merged region shows a full border, then the text goes into the first cell. startIndex
    /// is not advanced; callers add 1.
    /// </summary>
    private void RenderTitle(HSSFWorkbook workbook, ISheet sheet, string title, ref int startIndex, HSSFCellStyle cellStyle)
    {
        IRow row1 = sheet.CreateRow(startIndex);

        row1.CreateCell(0).CellStyle = cellStyle;
        row1.CreateCell(1).CellStyle = cellStyle;
        row1.CreateCell(2).CellStyle = cellStyle;
        row1.CreateCell(3).CellStyle = cellStyle;
        row1.CreateCell(4).CellStyle = cellStyle;
        row1.CreateCell(5).CellStyle = cellStyle;

        CellRangeAddress cellRange = new CellRangeAddress(startIndex, startIndex, 0, 5);
        sheet.AddMergedRegion(cellRange);

        ICell cell = row1.GetCell(0);
        cell.SetCellValue(title);
        cell.CellStyle = cellStyle;
    }

    /// <summary>
    /// items is a list of blocks, each a list of rows, and each row must be a JArray, which is how
    /// Json.NET fills a List&lt;object&gt; from a nested array. Each row goes to a fresh sheet row,
    /// one cell per token. Example: one block with [a,b] and [c,d] fills two rows in columns 0 and
    /// 1 and advances startIndex by 2.
    /// </summary>
    private void RenderTable(HSSFWorkbook workbook, ISheet sheet, List<List<object>> items, ref int startIndex, HSSFCellStyle cellStyle)
    {
        for (int i = 0; i < items.Count; i++)
        {
            var row = items[i];
            for (int j = 0; j < row.Count; j++)
            {
                // CreateRow replaces any row the template already has at this index.
                IRow row1 = sheet.CreateRow(startIndex);
                var column = (JArray)row[j];

                for (int k = 0; k < column.Count; k++)
                {
                    // The explicit conversion gives null for a JSON null and the text of a number
                    // or boolean token.
                    string txt = (string)column[k];
                    var cell = row1.CreateCell(k);
                    cell.SetCellValue(txt);
                    cell.CellStyle = cellStyle;
                }

                startIndex = startIndex + 1;
            }
        }
    }

    /// <summary>
    /// Each call returns a new thin-bordered style, so the caption and body styles can take
    /// different fonts and alignment without affecting each other.
    /// </summary>
    private HSSFCellStyle GetBroderCellStyle(IWorkbook workbook)
    {
        var styleFrame = (HSSFCellStyle)workbook.CreateCellStyle();
        styleFrame.BorderLeft = BorderStyle.Thin;
        styleFrame.BorderTop = BorderStyle.Thin;
        styleFrame.BorderRight = BorderStyle.Thin;
        styleFrame.BorderBottom = BorderStyle.Thin;

        return styleFrame;
    }

    /// <summary> 
    /// 要行号 
    /// </summary> 
    protected void gvList_SelectedIndexChanged(object sender, GridViewSelectEventArgs e)
    {
        // Keeps the rendered text of the selected row's first cell in hiditemo.
        string promote_no = this.gvList.Rows[gvList.SelectedIndex].Cells[0].Text;
        hiditemo.Text = promote_no;
    }

    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }


    #endregion
    #region 自定义过滤商品方法

    /// <summary>
    /// 点击"过滤商品"处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ImgItemFilter_Click(object sender, ImageClickEventArgs e)
    {
        //自定义过滤商品按钮显示控制
        if (!rdoITEM.Checked || rdoFF.Checked || rdoFO.Checked) { return; }

        //检查明细中是否有商品
        DataTable dt = gvList.DtSource;
        // Runs only for an item-range plan with neither FF nor FO selected; filtering then needs
        // at least one row and a non-empty item_no in the first row, and only that first row is
        // checked.
        if (dt == null || dt.Rows.Count == 0)
        {
            BasePage.Alert("明细中没有商品信息，无法进行过滤！", this.Page);
            return;
        }
        if (string.IsNullOrEmpty(dt.Rows[0]["item_no"].ToString()))
        {
            BasePage.Alert("明细中没有商品信息，无法进行过滤！", this.Page);
            return;
        }

        //暂时保存当时的商品table
        Session["ItemInfo"] = dt;

        //跳转到商品过滤画面
        string show = "var iWidth=510;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The detail table was stored in session under ItemInfo before the dialog opens. menuId is
        // URL-encoded for the query string, then JavaScript-encoded because it sits inside a
        // single-quoted script literal; a request without menuId throws at ToString.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> " + show + "window.showModalDialog('PromotionItemFilter.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString())) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=商品过滤;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 点击"过滤商品"处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ImgExecItemFilter_Click(object sender, ImageClickEventArgs e)
    {
        //检查明细中是否有商品
        DataTable dt = GridExcludeItem.DtSource;
        // Same checks and dialog as the detail filter, but for the excluded-items grid: the table
        // goes to session under ItemInfoExec and type=execitem is added to the dialog URL.
        if (dt == null || dt.Rows.Count == 0)
        {
            BasePage.Alert("明细中没有商品信息，无法进行过滤！", this.Page);
            return;
        }
        if (string.IsNullOrEmpty(dt.Rows[0]["item_no"].ToString()))
        {
            BasePage.Alert("明细中没有商品信息，无法进行过滤！", this.Page);
            return;
        }

        //暂时保存当时的商品table
        Session["ItemInfoExec"] = dt;

        //跳转到商品过滤画面
        string show = "var iWidth=510;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> " + show + "window.showModalDialog('PromotionItemFilter.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString())) + "&type=execitem',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=商品过滤;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 过滤商品处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidbtnItemFilter_Click(object sender, EventArgs e)
    {
        // hidtxtItemFilter holds comma-separated item numbers to remove; an empty value leaves
        // both grids as they are.
        var strItemFilter = hidtxtItemFilter.Text.Trim();
        if (string.IsNullOrEmpty(strItemFilter))
        {
            return;
        }

        //明细信息准备
        string[] arrItemFilter = strItemFilter.Split(',');

        // hidCurrentPage 5 selects the excluded-items grid; any other value filters the main
        // detail grid gvList.
        if (hidCurrentPage.Text == "5")
        {
            //处理明细
            var dt = GridExcludeItem.DtSource.Copy();
            // Kept rows go into an empty clone of a copy, so the grid's source is only replaced
            // once filtering is done. Entries match item_no exactly, with no per-entry trim.
            // Example: A,B removes rows A and B and keeps C; an entry with a leading space matches
            // nothing.
            var detail = dt.Clone();
            foreach (DataRow drDetail in dt.Rows)
            {
                if (!arrItemFilter.Contains(drDetail["item_no"].ToString()))
                {
                    detail.ImportRow(drDetail);
                }
            }
            //设置明细
            GridExcludeItem.DtSource = detail;
            GridExcludeItem.DataTableBing();
        }
        else
        {
            //处理明细
            var dt = gvList.DtSource.Copy();
            var detail = dt.Clone();
            foreach (DataRow drDetail in dt.Rows)
            {
                if (!arrItemFilter.Contains(drDetail["item_no"].ToString()))
                {
                    detail.ImportRow(drDetail);
                }
            }
            //设置明细
            gvList.DtSource = detail;
            gvList.DataTableBing();

        }



    }

    /// <summary> 
    /// 选择商品-实现新功能-PromotionSelectItem.aspx 创建action到促销指引后处理
    /// </summary> 
    /// <param name="sender"></param> 
    /// <param name="e"></param> 
    protected void hidbtnSelectsNew_Click(object sender, EventArgs e)
    {
        //形如：001001
        string strSelects = hidtxtSelects.Text.Trim();
        // The separator of hidtxtSelects depends on the range flag: commas for items, vertical
        // bars for brands; other range flags change nothing.
        if (strSelects == String.Empty)
        {
            return;
        }
        DataTable dtIni = new DataTable();

        if (this.MasterModel.range_flag == "I")
        {
            //形如：001001,001002,001003
            string[] strItemArr = strSelects.Split(',');
            dtIni.Columns.Add("item_no");
            dtIni.Columns.Add("item_name");
            // dtIni, with only item_no and item_name, becomes the source only when the item grid
            // has none yet.
            if (gvItem.DtSource == null)
            { gvItem.DtSource = dtIni; }
            var itembll = new BDItemInfoBll();
            if (strItemArr.Length > 0 && gvItem.DtSource.Rows.Count > 0)
            {
                // A single trailing blank row is dropped before new items are added; the sweep
                // further down removes any other blank rows.
                if (SIString.TryStr(gvItem.DtSource.Rows[gvItem.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                {
                    gvItem.DtSource.Rows.RemoveAt(gvItem.DtSource.Rows.Count - 1);
                }
            }
            foreach (string str in strItemArr)
            {
                // Empty codes and codes for which GetItemStatusN returns true are skipped, and a
                // code already in the grid is not added again; quotes are doubled because Select
                // takes a filter expression with quoted literals.
                if (!string.IsNullOrEmpty(str) && !itembll.GetItemStatusN(str))
                {
                    DataRow[] ary = gvItem.DtSource.Select(" item_no = '" + str.Trim().Replace("'", "''") + "'");
                    if (ary.Length <= 0)
                    {
                        var dr = gvItem.DtSource.NewRow();
                        dr["item_no"] = str;
                        // The name is looked up for the first branch in the |-separated branch
                        // list; when no info comes back the name stays empty.
                        var branchNo = this.txtBranchList.Text.Split('|')[0];
                        var itemInfo = itembll.GetItemInfoForPromote(str, branchNo);
                        if (itemInfo != null)
                        {
                            dr["item_name"] = itemInfo["item_name"];
                        }
                        gvItem.DtSource.Rows.Add(dr);
                    }
                }
            }
            var dt2 = gvItem.DtSource;

            // After each removal i is reset to -1, so the increment restarts the scan at row 0 and
            // no blank row is missed when rows shift up.
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                if (dt2.Rows[i]["item_no"].ToString().Trim() == "")
                {
                    dt2.Rows.RemoveAt(i);
                    i = -1;
                }
            }

            //不足的el添加
            var end = dt2.Rows.Count;
            // Pads with blank rows up to PageSize; with PageSize or more rows, add is zero or
            // negative and nothing is added. Example: PageSize 10 and 4 items give 6 blank rows.
            var add = gvItem.PageSize - end;
            for (int i = 0; i < add; i++)
            {
                dt2.Rows.Add(dt2.NewRow());
            }
            gvItem.DtSource = dt2;
            gvItem.DataTableBing();
        }
        else if (this.MasterModel.range_flag == "B")
        {
            //形如：001001,001002,001003
            string[] strItemArr = strSelects.Split('|');
            var bll = new EVMETOR.ISHOP4.BLL.BDItemBrandBll();

            // All rows with an empty brand_no are removed first, with the same restart-from-zero
            // scan, so new brands follow the real ones.
            if (strItemArr.Length > 0 && gvPubBrand.DtSource.Rows.Count > 0)
            {
                var end = gvPubBrand.DtSource.Rows.Count;
                for (int i = 0; i < gvPubBrand.DtSource.Rows.Count; i++)
                {
                    if (SIString.TryStr(gvPubBrand.DtSource.Rows[i]["brand_no"]).Trim() == string.Empty)
                    {
                        gvPubBrand.DtSource.Rows.RemoveAt(i);
                        i = -1;
                    }
                }
            }

            foreach (string str in strItemArr)
            {
                if (!string.IsNullOrEmpty(str))
                {

                    //检查明细中是否已经存在相同的品牌，有的话就不继续加入到列表中
                    DataRow[] ary = gvPubBrand.DtSource.Select(" brand_no = '" + str.Trim().Replace("'", "''") + "'");
                    // A brand already present under any row_id is not added again.
                    if (ary.Length <= 0)
                    {
                        var dr = gvPubBrand.DtSource.NewRow();
                        dr["brand_no"] = str;
                        dr["brand_name"] = bll.getBrandName(str);
                        var strRowID = hidtxtSelectsGvlistRowID.Text;
                        int r = 0;
                        // The new row is linked to the class position from
                        // hidtxtSelectsGvlistRowID, falling back to 1 when TryInt yields 0.
                        r = SIString.TryInt(strRowID);
                        if (r == 0)
                        {
                            r = 1;
                        }
                        dr["row_id"] = r;
                        //行号
                        var row = SetColNumber(dr);
                        gvPubBrand.DtSource.Rows.Add(dr);
                    }
                }
            }
            // Padding adds 8 minus the row count, not PageSize minus it, and only when rows are
            // fewer than PageSize. Example: 3 brands give 5 blank rows, 8 in total.
            if (gvPubBrand.DtSource.Rows.Count < gvPubBrand.PageSize)
            {
                var end = gvPubBrand.DtSource.Rows.Count;
                var add = 8 - end;
                for (int j = 0; j < add; j++)
                {
                    gvPubBrand.DtSource.Rows.Add(gvPubBrand.DtSource.NewRow());
                }
            }
            gvPubBrand.DataTableBing();

        }

    }

    #endregion
}
