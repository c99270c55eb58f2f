/*
 * Runs a three-step purchase-order wizard page. In step one the user picks a mode, date ranges and
 * category, brand, branch and supplier filters. In step two the candidate lines appear in an
 * editable grid: gvDetail, or gvRptAnalysis for the replenishment-analysis mode. There rows can be
 * edited, added, deleted, imported from Excel or given another supplier. In step three orders are
 * written and listed. setButtonsStatus switches the controls between steps, and the grids'
 * DtSource together with the hidden fields hidSHEET_NO, hidGiftNo, hidInfo and hidNewStock carry
 * state across postbacks. Orders are built either per supplier and branch (DateGridQuery) or for
 * one target branch (DateGridQueryAdjustStock); both send caret-delimited records to
 * InsertOrderDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl.Component;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.Configuration;
using EvmetorCommon;
using JalviNo.CalteNo.Common.Exceptions;
using JalviNo.CalteNo.Common.Policy;
using JalviNo.CalteNo.Common.ExcelGenerator;
using ExcelHelper = JalviNo.CalteNo.Common.ExcelHelper;

public partial class ProCode_Pur_PurchaseGuide : BasePage
{

    /// <summary>
    /// Transaction code passed to PubClass.GetSheetNo whenever a new order number is drawn, and to
    /// GetItemInfoByItemNo when an item is typed into the manual grid.
    /// </summary>
    private const string _transNo = "PO";

    /// <summary>
    /// Business-layer objects created once per page instance. _sheetMasterBll serves the mode
    /// queries, order inserts, supplier-name lookups, sheet existence checks and the order list.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.PMSheetMasterBll _sheetMasterBll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
    private EVMETOR.ISHOP4.BLL.SheetManageBLL _commSheetBll = new EVMETOR.ISHOP4.BLL.SheetManageBLL();
    private EVMETOR.ISHOP4.BLL.SYSMenuBll _sysMenuBll = new EVMETOR.ISHOP4.BLL.SYSMenuBll();
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _objBranchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    /// <summary>
    /// Used during order generation to read each item's purchase_spec when case counts are rounded
    /// up.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDItemInfoBll _itemBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();

    #region 初始化

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type so the script built in getopen can call isExitsBllNO from the
        // browser; it runs on every request, postbacks included.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Pur_PurchaseGuide), this.Page);

        if (!IsPostBack)
        {
            // On first load both ranges default to one month back through tomorrow;
            // setButtonsStatus("1") restores the same defaults whenever the wizard returns to step
            // one.
            this.txtBranchDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            this.txtBranchDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            this.txtSaleDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            this.txtSaleDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");

            // Stored in ViewState so AdjustImportData can read the setting on later postbacks; the
            // property getter depends on this first-load assignment having run.
            UseMainSupply = PubClass.GetSystemValue("supitem_ctrl", "0");

            // The extra mode that turns branch requests into branch orders is offered only when
            // the "trans_pur_guide" system value is "1".
            if (PubClass.GetSystemValue("trans_pur_guide").Equals("1"))
            {
                rdoCheck.Items.Add("按分店要货量生成分店订单");
            }
        }
        // Registered on every request, not only the first, so the client layout script always runs
        // after a postback.
        RegisterJs("SetDivHegith(1, '', 'DivSetup1');", Page);
    }
    #endregion


    #region 避免webbrowers中回退按钮 刷新界面时 最后查询操作点击订单改变前后台数据不一致问题(成功处理方式)

    /// <summary>
    /// Holds the "supitem_ctrl" system value as a string. When it is "1", imported rows always take
    /// the item's own main supplier, replacing any supplier code given in the file.
    /// </summary>
    public string UseMainSupply
    {
        get
        {
            return ViewState["supitem_ctrl"].ToString();
        }
        set
        {
            ViewState["supitem_ctrl"] = value;
        }
    }


    /// <summary>
    /// Rebinds the step-three order list from hidSHEET_NO, which holds the quoted, comma-separated
    /// sheet numbers created by the last generation, e.g. 'N1','N2'.
    /// </summary>
    public void gvOrderList_Bind()
    {
        //注：前后台数据出现不一致，应当重新绑定页面数据，而不是查询数据库
        string sheetN = this.hidSHEET_NO.Text.Trim();
        // Column settings (set 1 for this menu and operator) are applied before the paging model
        // is read, so paging works on the configured columns.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvOrderList);//显示列
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvOrderList);
        pageModel = this.GetOrderList(sheetN, pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvOrderList);
    }

    /// <summary>
    /// Column rules follow the selected mode. item_no is editable only in manual mode. The stock
    /// and sales columns are hidden in manual mode because manual rows carry zeros there. jc_qty
    /// appears only in the stock-target mode with cbxJC checked.
    /// </summary>
    protected void gvDetail_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvDetail);
        ColumnsSetting.SetGeneralColunms(gvDetail);

        foreach (DataControlField kc in gvDetail.Columns)
        {
            // Every column is treated as IDataField; item_no is cast to EditCellField and the
            // quantity columns to BoundFieldEx before their flags are set.
            IDataField c = kc as IDataField;

            if (c.ColName == "item_no")
            {
                (c as EditCellField).ReadOnly = !rdoCheck.SelectedValue.Equals("手工输入");
            }
            if (c.ColName == "allstock_qty" || c.ColName == "stock_qty" || c.ColName == "sale_qnty" || c.ColName == "real_qty")
            {
                (c as BoundFieldEx).ColVisible = !rdoCheck.SelectedValue.Equals("手工输入");
            }
            if (c.ColName == "jc_qty")
            {
                (c as BoundFieldEx).ColVisible = rdoCheck.SelectedValue.Equals("按库存存量指标采购") && cbxJC.Checked;
            }
        }
    }
    /// <summary>
    /// Uses column settings set 2, separate from the set 1 shared by gvDetail and gvOrderList.
    /// </summary>
    protected void gvRptAnalysis_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 2, GVar.OperId, gvRptAnalysis);
        ColumnsSetting.SetGeneralColunms(gvRptAnalysis);
    }

    /// <summary>
    /// 解决现订单数量列名重复问题
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRptAnalysis_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // For each data row with a non-empty large_qty, the qty cell's text is parsed as a decimal
        // and written into the large_qty text box; each cell's first control is used as a TextBox.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // GetColIndex gives a negative index for an absent column; only the large_qty index is
            // tested before the cells are accessed.
            int large_qty_index = this.gvRptAnalysis.GetColIndex("large_qty");
            int qty_index = this.gvRptAnalysis.GetColIndex("qty");
            string large_Value = (e.Row.DataItem as DataRowView)["large_qty"].ToString();
            if (large_qty_index >= 0 && large_Value != "")
            {
                string qtyValue = (e.Row.Cells[qty_index].Controls[0] as TextBox).Text;
                (e.Row.Cells[large_qty_index].Controls[0] as TextBox).Text = SIString.TryDec(qtyValue).ToString();
            }
        }

    }

    /// <summary>
    /// 补货分析列表中根据编辑列重新计算其它列
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRptAnalysis_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Keeps qty, large_qty and sub_amt consistent after an edit: qty and large_qty convert
        // through purchase_spec, and sub_amt is always valid_price times qty.
        DataRow row = e.CurrentRow;

        switch (e.ColumnName.ToLower())
        {
            case "qty":
                // A missing purchase_spec reads as 1 and zero is replaced by 1, so the division
                // never divides by zero. Example: qty 24, spec 12 gives large_qty 2; with
                // valid_price 3.5, sub_amt is 84.
                decimal purSpec = SIString.TryDec(row["purchase_spec"], 1);
                if (purSpec == 0)
                {
                    purSpec = 1;
                }
                row["large_qty"] = SIString.TryDec(row["qty"], 0) / purSpec;
                row["sub_amt"] = SIString.TryDec(row["valid_price"], 0) * SIString.TryDec(row["qty"], 0);
                break;
            case "large_qty":
                decimal purSpec1 = SIString.TryDec(row["purchase_spec"], 1);
                if (purSpec1 == 0)
                {
                    purSpec1 = 1;
                }
                // Inverse of the qty case: large_qty 2.5 with spec 12 gives qty 30, and sub_amt is
                // recomputed from that qty.
                row["qty"] = SIString.TryDec(row["large_qty"], 0) * purSpec1;
                row["sub_amt"] = SIString.TryDec(row["valid_price"], 0) * SIString.TryDec(row["qty"], 0);
                break;
            case "main_supcust":
                // In this grid main_supcust holds the typed supplier code; btnNextEnd_Click checks
                // this column for emptiness. An empty code is accepted without any lookup.
                string supcust_no = row["main_supcust"].ToString().Trim();
                if (supcust_no != "")
                {
                    Dictionary<string, string> dbqueryParames = new Dictionary<string, string>();
                    dbqueryParames.Add("currentBranchNo", BasePage.GVar.LoginBranchNo);
                    dbqueryParames.Add("IsBranchLeague", BasePage.GVar.IsBranchLeague.ToString());
                    // The lookup is scoped by the login branch and the branch-league flag; an
                    // empty result means the code is unknown in that scope.
                    string supcustName = _sheetMasterBll.GetSupcustName(supcust_no, dbqueryParames);
                    if (supcustName != "")
                    {
                        row["sup_name"] = supcustName;
                        row["main_supcusts"] = supcust_no;
                    }
                    else
                    {
                        // Cancelling the edit lets the grid keep the previous value when the
                        // supplier code is unknown.
                        e.Cancel = true;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 订单列表中单号设置为打开采购订单的链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Turns the SHEET_NO cell into a javascript link built by getopen for menu "2201"; the
            // cell's first control is cast to HyperLink, and the mouse handlers only change the
            // link colour.
            int sheet_no_index = this.gvOrderList.GetColIndex("SHEET_NO");
            string menuId = "2201";
            string script = "";
            string sheetNo = (e.Row.DataItem as DataRowView)["SHEET_NO"].ToString();
            if (sheet_no_index >= 0 && sheetNo != "")
            {
                script = getopen(menuId, sheetNo);
                HyperLink link = (HyperLink)e.Row.Cells[sheet_no_index].Controls[0];
                link.NavigateUrl = "javascript:" + script;
                link.Style.Add("TEXT-DECORATION", "underline");
                link.Attributes.Add("onmouseover", "this.style.color='red';");
                link.Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    #endregion
    #region 向导按钮--上一步 下一步
    /// <summary>
    /// 返回设置界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPre_Click(object sender, EventArgs e)
    {
        // Going back resets the whole wizard to step one, including the mode, the dates and both
        // grids, so the edits made in step two are lost.
        setButtonsStatus("1");
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        // The checks run in order and each failure stops the move to step two; only the empty-date
        // failure also resets the wizard to step one.
        if (txtBranchDate.Text.Trim() == "" || txtBranchDate.Text2.Trim() == "" || txtSaleDate.Text.Trim() == "" || txtSaleDate.Text2.Trim() == "")
        {
            Alert("日期不能为空!", this.Page);
            setButtonsStatus("1");
            return;
        }
        // Area operators may run the wizard only when their area contains branch "0000".
        if (GVar.IsAreaOper)
        {
            if (!_objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000"))
            {
                Alert("必须为总部做采购向导,该区域不包含总部机构，请重新登录总部！", this.Page);
                return;
            }
        }
        // Manual mode needs a target branch because every blank or inserted row is stamped with
        // it.
        bool isManual = rdoCheck.SelectedValue == "手工输入";
        if (isManual && txtBranchNo.objNo.Text.Trim() == "")
        {
            Alert("请先选择对应的分店仓库！", this.Page);
            return;
        }
        // Per-branch ordering also requires the "pur_in_out" system value to be "1", checked again
        // here even though the same value controls the checkbox's visibility.
        if (cbOrderByBranch.Visible && cbOrderByBranch.Checked && !PubClass.GetSystemValue("pur_in_out").Equals("1"))
        {
            Alert("各分店独立生成采购订单,需", this.Page);
            return;
        }
        // For the branch-request mode this call also fills hidInfo, which btnNextEnd_Click reads
        // later to mark the source data.
        DataTable dt = SelectOrderDetailMessage();

        // Manual mode always returns one blank row, so only the query modes can fail on an empty
        // result; an empty query also disables the finish button.
        if (!isManual)
        {
            if (dt == null || dt.Rows.Count <= 0)
            {
                btnNextEnd.Enabled = false;
                Alert("此向导无数据，请重新选择", this.Page);
                return;
            }
        }
        // The step-two layout is applied before binding, so the grid chosen for the mode is the
        // one made visible and filled.
        setButtonsStatus("2");
        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
        {
            this.gvRptAnalysis.DtSource = dt;
            this.gvRptAnalysis.DataTableBing();
        }
        else
        {
            this.gvDetail.DtSource = dt;
            this.gvDetail.DataTableBing();
        }
        //打开导入商品弹出框
        if (isManual)
        {
            // Clicks the import button on the client so that manual mode opens the import dialog
            // straight away; the element id follows the master page's control naming.
            RegisterJs(@"document.getElementById('ctl00_MPContent_btnImportItemNo').click();", this.Page);
        }
    }
    #endregion

    /// <summary>
    /// 手工输入--添加商品录入行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Appends a blank row stamped with the selected branch; gvDetail_CellEdit fills in the
        // rest once an item number is typed.
        DataRow row = this.gvDetail.DtSource.NewRow();
        row["branch_no"] = this.txtBranchNo.objNo.Text.Trim();
        row["item_no"] = "";
        this.gvDetail.DtSource.Rows.Add(row);
        this.gvDetail.DataTableBing();
    }

    /// <summary>
    /// 导入功能
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImportItemNo_Click(object sender, EventArgs e)
    {
        // The flow is: check the file, read it into a table, clean the rows, bind the grid. Every
        // early return leaves the current grid unchanged.
        try
        {
            //41337 修复由于浏览器导致页面post两次的问题
            if (hideSelectTimes.Value.TryInt(0) < 1)
            {
                hideSelectTimes.Value = "1";
                return;
            }

            //进行文件上载验证
            bool isValid = this.ImportItemNoFileCheck();
            if(!isValid)
            {
                return;
            }

            //获取导入文件的数据源
            DataTable dtSource = this.ImportItemNoFileToDataTable();
            if (dtSource == null)
            {
                return;
            }
            // A file needs at least an item column and a quantity column; anything narrower is
            // rejected before the rows are cleaned.
            if (dtSource == null || dtSource.Rows == null || dtSource.Rows.Count <= 0)
            {
                Alert("表格数据为空数据,请先填写数据", this.Page);
                return;
            }
            if (dtSource.Columns.Count < 2)
            {
                Alert("导入文件至少包含两列，第一列为货号，第二列为数量！", this.Page);
                return;
            }
            ///整理dtSource数据
            DataTable dt = this.AdjustImportData(dtSource);
            // AdjustImportData returns null as soon as every row has been dropped at any stage,
            // which leads to this message.
            if(dt == null || dt.Rows == null || 0 >= dt.Rows.Count)
            {
                Alert("找不到有效数据,请重新填写", this.Page);
                return;
            }
            //绑定到网格
            this.gvDetail.DtSource = dt;
            this.gvDetail.DataTableBing();
        }
        catch (Exception ex)
        {
            // Any exception, including one from the upload path or the file read, is shown to the
            // user with its message, and the grid is left as it was.
            Alert("出现未知异常,请重新打开页面重试" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 文件上传验证
    /// </summary>
    /// <returns></returns>
    private bool ImportItemNoFileCheck()
    {
        // Only the name the client put in hideFileName and the presence of a posted file are
        // checked. The extension test ignores case, so ".xls", ".XLSX" and ".Xlsx" all pass.
        string fileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return false;
        }
        //获取文件扩展名
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        string fileExtension = Path.GetExtension(fileName);
        if (!fileExtension.ToUpper().Equals(".XLS") && !fileExtension.ToUpper().Equals(".XLSX"))
        {
            Alert("导入的格式不正确，只能导入xls文件", this.Page);
            return false;
        }
        //再次验证上传
        if (fileUploadItemNo2.PostedFile == null)
        {
            Alert("请重新上传文件", this.Page);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 从excel文件中读取数据到dataTable中
    /// </summary>
    /// <returns></returns>
    private DataTable ImportItemNoFileToDataTable()
    {
        #region 上传文件
        string targetParentPath = null;
        // The folder comes from the "ChartImageHandler" app setting: its third semicolon-separated
        // part, with the first four characters removed, is mapped to a server path. A setting with
        // fewer parts fails here with an exception, which the import handler reports.
        targetParentPath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
        if (string.IsNullOrWhiteSpace(targetParentPath))
        {
            Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
            return null;
        }
        //如果路径目标文件夹不存在，直接创建一个出来
        if (!Directory.Exists(targetParentPath))
        {
            Directory.CreateDirectory(targetParentPath);
        }
        string fileName = hideFileName.Value.Trim();
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        string fileExtension = Path.GetExtension(fileName);
        //为上传文件添加文件时间戳，防重名
        string targetFileName = string.Format("{0}{1}{2}", fileNameWithoutExtension, DateTime.Now.ToString("yyyyMMddhhmmss"), fileExtension);
        string finalTargetPath = Path.Combine(targetParentPath, targetFileName);
        //目标文件上传路径
        if (File.Exists(finalTargetPath))
        {
            File.Delete(finalTargetPath);
        }
        // The file is saved, read and deleted within this one request, so nothing stays on disk
        // after a successful read.
        fileUploadItemNo2.PostedFile.SaveAs(finalTargetPath);
        #endregion
        //将excel文件读取到datatable对象
        DataTable dt = ExcelHelper.GetDataTable(finalTargetPath, false, null, false);

        //将上传的文件删除掉
        if (File.Exists(finalTargetPath))
        {
            File.Delete(finalTargetPath);
        }
        // Clearing the stored name makes ImportItemNoFileCheck refuse a repeat import until a new
        // file is chosen.
        hideFileName.Value = string.Empty;

        return dt;
    }

    /// <summary>
    /// 对excel中导入的datatable进行整理，
    /// 可用于剔除一些无效数据，同时组装向导数据中的需要的所有字段数据
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    private DataTable AdjustImportData(DataTable dt)
    {
        // Filters the imported rows through five stages: item lookup, branch lookup, item status
        // per branch, supplier resolution and item info. Rows failing a stage are dropped, and
        // null is returned once none remain. The survivors are turned into a table with gvDetail's
        // manual-mode columns.
        if (dt == null || dt.Rows == null || dt.Rows.Count <= 0)
        {
            return null;
        }
        EVMETOR.ISHOP4.BLL.BDItemInfoBll itemInfoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
        EVMETOR.ISHOP4.BLL.BDBranchInfoBll branchInfoBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
        EVMETOR.ISHOP4.BLL.BDSupcustInfoBll supcustInfoBll = new BDSupcustInfoBll();

        //1,读取excel文件中数据到一个list对象中
        List<ImportPurchaseGuideItemNoDto> list = new List<ImportPurchaseGuideItemNoDto>();
        //默认机构
        string rdoNotax_defBranchNo = this.txtBranchNo.objNo.Text;
        if (string.IsNullOrEmpty(rdoNotax_defBranchNo))
        {
            rdoNotax_defBranchNo = GVar.StockNo;
        }


        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // A row is kept only when the item cell is non-blank and the quantity cell is
            // non-blank and converts through TryInt to a value above zero; for example "12" is
            // kept, while "0", "-3" and "abc" are dropped.
            if (dt.Rows[i][0] != null && !string.IsNullOrWhiteSpace(dt.Rows[i][0].ToString()) && dt.Rows[i][1] != null && !string.IsNullOrWhiteSpace(dt.Rows[i][1].ToString()) && dt.Rows[i][1].TryInt(0) > 0)
            {
                //组装对象
                ImportPurchaseGuideItemNoDto dto = new ImportPurchaseGuideItemNoDto();
                dto.item_no = dt.Rows[i][0].ToString();
                dto.qty = dt.Rows[i][1].TryInt(0);
                // The optional third and fourth columns give branch and supplier code; a blank
                // cell falls back to the default branch and to no supplier.
                dto.branch_no = dt.Columns.Count >= 3 && dt.Rows[i][2] != null && !string.IsNullOrWhiteSpace(dt.Rows[i][2].ToString()) ? dt.Rows[i][2].ToString() : rdoNotax_defBranchNo;
                dto.main_supcust = dt.Columns.Count >= 4 && dt.Rows[i][3] != null && !string.IsNullOrWhiteSpace(dt.Rows[i][3].ToString()) ? dt.Rows[i][3].ToString() : null;
                list.Add(dto);
            }
        }

        // Drops rows that still lack a branch or an item after the fallbacks.
        list = list.Where(p => !string.IsNullOrWhiteSpace(p.branch_no) && !string.IsNullOrWhiteSpace(p.item_no)).Distinct().ToList();
        if (list == null || list.Count <= 0)
        {
            return null;
        }

        //2,通过先从u_bd_item_info表里面通过node_no 判断商品是否存在并且并得到相关数据
        DataTable ItemNoDt = itemInfoBll.GetItemNosByKeys(list.Select(p=>p.item_no).Distinct().ToArray());
        if(ItemNoDt == null || ItemNoDt.Rows == null || ItemNoDt.Rows.Count <= 0)
        {
            return null;
        }
        // These loops run backwards so that RemoveAt does not shift the indices still to be
        // visited; this pattern repeats in the later stages.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            DataRow[] drs = ItemNoDt.Select(string.Format("item_no='{0}' or item_subno='{0}' or item_barcode='{0}'", list[i].item_no));
            if (drs == null || drs.Count() <= 0)
            {
                list.RemoveAt(i);
                continue;
            }
            else
            {
                list[i].item_name = drs[0]["item_name"].TryStr();
                list[i].sale_price = drs[0]["sale_price"].TryDec();
                list[i].tax = drs[0]["purchase_tax"].TryDec();
                list[i].purchase_spec = drs[0]["purchase_spec"].TryDec();
                list[i].item_size = drs[0]["item_size"].TryStr();
                list[i].unit_no = drs[0]["unit_no"].TryStr();
                list[i].price = drs[0]["price"].TryDec();
            }
        }
        if (list == null || list.Count <= 0)
        {
            return null;
        }

        //3,判断机构是否都是存在可用的
        DataTable dtBranchs = branchInfoBll.GetStockNoAndNameByBranchNos(list.Select(p => p.branch_no).ToArray());
        if (dtBranchs == null || dtBranchs.Rows == null || dtBranchs.Rows.Count <= 0)
        {
            return null;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            DataRow[] drs = dtBranchs.Select(string.Format("branch_no='{0}'", list[i].branch_no));
            if (drs == null || drs.Count() <= 0)
            {
                list.RemoveAt(i);
                continue;
            }
            else
            {
                list[i].branch_name = drs[0]["branch_name"].ToString();
            }
        }
        if (list == null || list.Count <= 0)
        {
            return null;
        }


        //4,判断商品是否都是在机构下并且是未删除的而且都是可以销售的
        Dictionary<string, string> dbquery_ps = new Dictionary<string, string>();
        foreach (ImportPurchaseGuideItemNoDto p in list)
        {
            dbquery_ps.Add(p.item_no, p.branch_no.Substring(0, 4));
        }
        DataTable dtItNoStock = itemInfoBll.GetItemStatusByBranchAndItemNo(dbquery_ps);
        if (dtItNoStock == null || dtItNoStock.Rows == null || dtItNoStock.Rows.Count <= 0)
        {
            return null;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // The status lookup is matched on the same four-character branch prefix and the item
            // number; rows with no status record are dropped.
            DataRow[] drs = dtItNoStock.Select(string.Format("branch_no='{0}' and item_no='{1}'", list[i].branch_no.Substring(0, 4), list[i].item_no));
            if (drs == null || drs.Count() <= 0)
            {
                list.RemoveAt(i);
                continue;
            }
            //只剔除商品状态
            else if (drs[0]["sale_flag"].ToString() == "2" || drs[0]["sale_flag"].ToString() == "1")//暂停订货与暂停销售被剔除
            {
                list.RemoveAt(i);
                continue;
            }
        }


        if (list == null || list.Count <= 0)
        {
            return null;
        }

        //5,组装默认采购配置、正常进价与供应商判断
        //将供应商为空的获取供应商名称
        List<ImportPurchaseGuideItemNoDto> tmpList = list.Where(p => !string.IsNullOrWhiteSpace(p.main_supcust) && string.IsNullOrWhiteSpace(p.sup_name)).ToList();
        if (tmpList != null && tmpList.Count > 0)
        {
            DataTable dtsupcust = supcustInfoBll.GetSupNameByNos(tmpList.Select(p => p.main_supcust).ToList().ToArray());
            for (int i = tmpList.Count - 1; i >= 0; i--)
            {
                DataRow[] drs = dtsupcust == null || dtsupcust.Rows == null || dtsupcust.Rows.Count <= 0 ? null : dtsupcust.Select(string.Format("supcust_no='{0}'", tmpList[i].main_supcust));
                if (drs == null || drs.Count() <= 0)
                {
                    tmpList[i].main_supcust = "";
                    tmpList[i].sup_name = "";
                    continue;
                }
                else
                {
                    tmpList[i].sup_name = drs[0]["sup_name"].ToString().Trim();
                }
            }
        }

        /// 5.1,采用商品基础信息中的供应商
        Dictionary<string, string> dbquery_ps3 = new Dictionary<string, string>();
        dbquery_ps3.Add("currentBranchNo", BasePage.GVar.LoginBranchNo);
        dbquery_ps3.Add("IsBranchLeague", BasePage.GVar.IsBranchLeague ? "1" : "0");
        // Reuses the item-to-branch-prefix map from stage 4, together with the login branch and
        // the league flag sent as "1" or "0".
        DataTable dtItemInfos = itemInfoBll.GetItemInfoByItemNoAndBranchNo(dbquery_ps, dbquery_ps3);

        if (dtItemInfos == null || dtItemInfos.Rows == null || dtItemInfos.Rows.Count <= 0)
        {
            return null;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // Matching is by item_no alone, and only the first matching row is used; an item
            // missing from the result drops the row.
            DataRow[] drs = dtItemInfos.Select(string.Format("item_no='{0}'", list[i].item_no));
            if (drs == null || drs.Count() <= 0)
            {
                list.RemoveAt(i);
                continue;
            }

            // With UseMainSupply "1" the item's main supplier always wins; otherwise it fills only
            // rows that are still without a supplier code.
            if (UseMainSupply == "1")
            {
                list[i].main_supcust = drs[0]["main_supcust"].ToString().Trim();
                list[i].sup_name = drs[0]["sup_name"].ToString().Trim();
            }
            else if (string.IsNullOrWhiteSpace(list[i].main_supcust))
            {
                list[i].main_supcust = drs[0]["main_supcust"].ToString().Trim();
                list[i].sup_name = drs[0]["sup_name"].ToString().Trim();
            }

        }
        if (list == null || list.Count <= 0)
        {
            return null;
        }

        //根据整理结果制作datatable数据源
        DataTable result = new DataTable("ImportItemNo");
        // main_supcusts holds the supplier code and main_supcust the supplier name, the same split
        // gvDetail_CellEdit uses when it fills these columns.
        result.Columns.AddRange(new DataColumn[]
        {
            new DataColumn("branch_no"),//机构编号
            new DataColumn("branch_name"),//机构名称
            new DataColumn("item_no"),//货号
            new DataColumn("item_name"),//品名
            new DataColumn("unit_no"),//单位
            new DataColumn("item_size"),//规格
            new DataColumn("main_supcusts"),//主供编号
            new DataColumn("main_supcust"),//主供名称
            new DataColumn("purchase_spec"),//采购规格
            new DataColumn("tax"),//税率
            new DataColumn("pur_type"),//采购方式{新添加的货号记为手工输入}
            new DataColumn("valid_price"),//进价
            new DataColumn("sale_price"),//零售价
            new DataColumn("price"),//参考成本价
            new DataColumn("real_qty"),//现有库存
            new DataColumn("sale_qnty"),//销售日均
            new DataColumn("qty"),//采购数量
            new DataColumn("large_qty"),//大箱
            new DataColumn("allstock_qty"),//合计库存
            new DataColumn("stock_qty"),//订货机构库存
            new DataColumn("sub_amt")//金额
        });
        foreach (ImportPurchaseGuideItemNoDto p in list)
        {
            DataRow row = result.NewRow();
            row["branch_no"] = p.branch_no.TryStr();
            row["branch_name"] = p.branch_name.TryStr();
            row["item_no"] = p.item_no.TryStr();
            row["item_name"] = p.item_name.TryStr();
            row["unit_no"] = p.unit_no.TryStr();
            row["item_size"] = p.item_size.TryStr();
            row["main_supcusts"] = p.main_supcust;
            row["main_supcust"] = p.sup_name;
            row["purchase_spec"] = p.purchase_spec.TryDec(0);
            row["tax"] = p.tax.TryDec(0);
            // Imported rows are marked as manual input, and the page mode stays manual when they
            // are bound.
            row["pur_type"] = "手工输入";
            row["valid_price"] = p.price.TryDec(0);
            row["sale_price"] = p.sale_price.TryDec(0);
            // Imported rows carry no stock or sales figures, so both start at zero.
            row["real_qty"] = 0.TryDec(0);
            row["sale_qnty"] = 0.TryDec(0);
            row["qty"] = p.qty.TryDec(0);
            // Stores qty multiplied by purchase_spec; for example qty 5 with spec 12 stores 60.
            row["large_qty"] = (p.qty.TryDec(0) * p.purchase_spec.TryDec(0)).TryDec(0);
            // Both valid_price and sub_amt are based on the item's price field, e.g. price 2 and
            // qty 5 give sub_amt 10.
            row["sub_amt"] = p.price.TryDec(0) * p.qty.TryDec(0);
            result.Rows.Add(row);
        }
        return result;
    }




    /// <summary>
    /// 删除行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // hidGiftNo holds one-based, comma-separated row numbers that refer to positions in the
        // grid's current table.
        if (hidGiftNo.Text.ToString().Trim() == "")
        {
            Alert("请先选择需要删除的数据行！", this.Page);
            return;
        }
        else
        {
            string[] giftNos = hidGiftNo.Text.ToString().Split(',');
            if (rdoCheck.SelectedValue == "按补货分析采购")
            {
                DataTable dt = gvRptAnalysis.DtSource.Copy();
                DataTable dt2 = gvRptAnalysis.DtSource.Copy();
                foreach (string giftNo in giftNos)
                {
                    // Positions are read from the untouched copy dt2, so earlier removals do not
                    // shift later numbers. Each pass keeps only rows whose branch_no+item_no
                    // differs from the key, so every row sharing that branch and item goes at
                    // once.
                    string sheetNo = dt2.Rows[Convert.ToInt32(giftNo) - 1]["branch_no"].ToString() + dt2.Rows[Convert.ToInt32(giftNo) - 1]["item_no"].ToString();//获取条件
                    dt = new DataView(dt.Copy(), "branch_no+item_no<>'" + sheetNo + "'", "", DataViewRowState.CurrentRows).ToTable();//筛选其他行

                }
                this.gvRptAnalysis.DtSource = dt;
                this.gvRptAnalysis.DataTableBing();//绑定
            }
            else
            {
                DataTable dt = gvDetail.DtSource.Copy();
                DataTable dt2 = gvDetail.DtSource.Copy();
                foreach (string giftNo in giftNos)
                {
                    string sheetNo = dt2.Rows[Convert.ToInt32(giftNo) - 1]["branch_no"].ToString() + dt2.Rows[Convert.ToInt32(giftNo) - 1]["item_no"].ToString();//获取条件
                    dt = new DataView(dt.Copy(), "branch_no+item_no<>'" + sheetNo + "'", "", DataViewRowState.CurrentRows).ToTable();//筛选其他行
                }
                // Manual mode never leaves the grid empty: a blank row for the selected branch is
                // added back so items can still be typed.
                bool isManual = rdoCheck.SelectedValue == "手工输入";
                if (isManual && dt.Rows.Count == 0)
                {
                    DataRow row = dt.NewRow();
                    row["branch_no"] = this.txtBranchNo.objNo.Text.Trim();
                    row["item_no"] = "";
                    dt.Rows.Add(row);
                }
                this.gvDetail.DtSource = dt;
                this.gvDetail.DataTableBing();//绑定
            }
            // The selection is cleared, so the next delete needs a new selection.
            hidGiftNo.Text = "";
        }
    }
    /// <summary>
    /// 输入条码直接转换货号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbitem_barcode_Click(object sender, EventArgs e)
    {
        // Only the clicked row's index is read from the button's naming container.
        int index = (((LinkButton)sender).NamingContainer as GridViewRow).RowIndex;//控制模式-输入模式


    }
    /// <summary>
    /// 自动生成订单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextEnd_Click(object sender, EventArgs e)
    {
        // Checks the step-two grid, generates the orders by one of two paths, and then, for the
        // branch-request mode, marks the source data through UpdateDYComflag using the filters
        // saved in hidInfo.
        this.hidSHEET_NO.Text = "";
        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
        {
            if (gvRptAnalysis.DtSource == null || gvRptAnalysis.DtSource.Rows.Count <= 0)
            {
                Alert("详细列表中无商品信息，请点击[上一步]重新选择!", this.Page);
                return;
            }
            // The analysis grid is checked on main_supcust and gvDetail on main_supcusts, its code
            // column; rows with an empty item_no are not checked.
            if (gvRptAnalysis.DtSource.Select("item_no<>'' and main_supcust=''").Length > 0)
            {
                Alert("供应商信息不能为空，请重新选择!", this.Page);
                return;
            }
        }
        else
        {
            if (gvDetail.DtSource == null || gvDetail.DtSource.Rows.Count <= 0)
            {
                Alert("详细列表中无商品信息，请点击[上一步]重新选择!", this.Page);
                return;
            }

            if (gvDetail.DtSource.Select("item_no<>'' and main_supcusts=''").Length > 0)
            {
                Alert("供应商信息不能为空，请重新选择!", this.Page);
                return;
            }

            // Quantities must be positive only in manual mode; lines from the query modes may
            // carry zero.
            if (rdoCheck.SelectedValue == "手工输入" && gvDetail.DtSource.Select("item_no<>'' and qty<=0").Length > 0)
            {
                Alert("数量不能为小于等于0,请重新输入!", this.Page);
                return;
            }

            int num = gvDetail.DtSource.Select(" item_no <> '' ").Count();
            if (num == 0)
            {
                Alert("此向导无数据，请重新输入商品!", this.Page);
                setButtonsStatus("2");
                return;
            }
        }

        // The branch-adjusted path runs only when "PurGuideAdjustBranch" is "1" and a target
        // branch has been placed in hidNewStock; otherwise orders are split by supplier and
        // branch.
        if (PubClass.GetSystemValue("PurGuideAdjustBranch", "0").Equals("1") && !string.IsNullOrWhiteSpace(this.hidNewStock.Value))
        {
            this.DateGridQueryAdjustStock();
        }
        else
        {
            this.DateGridQuery();//向导手工生成订单
        }


        // hidInfo is filled only by a branch-request query that returned rows; its eight fields
        // are split in the order SelectOrderDetailMessage wrote them.
        if (hidInfo.Value != "")
        {
            string[] Infovalues = hidInfo.Value.Split('|');
            //开始日期|结束日期|开始销售日期|结束销售日期|商品类别|品牌|机构|供应商
            string sdate = Infovalues[0];
            string edate = Infovalues[1];
            string sdate2 = Infovalues[2];
            string edate2 = Infovalues[3];
            string nodes = Infovalues[4];
            string subbrand = Infovalues[5];
            string branchNo = Infovalues[6];

            string supcust_no = Infovalues[7];//供应商

            // The same checkbox value that was passed to the original query.
            bool checktrans = cbNoBranchStock.Checked;

            _sheetMasterBll.UpdateDYComflag(GVar.OperId, sdate, edate, sdate2, edate2, branchNo, nodes, subbrand, checktrans, supcust_no);
        }
    }
    /// <summary>
    /// 重新打开详细列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        this.hidSHEET_NO.Text = "";
        setButtonsStatus("1");
    }
    /// <summary>
    /// 根据详细列表中的数据统计计算出其它列对应的值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvDetail_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Editing item_no resolves a barcode to a single item and fills the row's descriptive,
        // supplier and price columns. Editing qty or large_qty keeps the derived columns in step.
        // Editing main_supcusts looks up the supplier name.
        DataRow row = e.CurrentRow;
        string value = e.CurrentRow[e.ColumnName].TryStr();

        string msgErr = string.Empty;

        switch (e.ColumnName.ToLower())
        {
            case "item_no":
                string curValue = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
                if (string.IsNullOrEmpty(curValue))
                {
                    e.CurrentRow["item_name"] = string.Empty;
                    break;
                }

                EVMETOR.ISHOP4.BLL.BDItemInfoBll itemInfoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
                EVMETOR.ISHOP4.BLL.SheetManageBLL sheetManageBll = new EVMETOR.ISHOP4.BLL.SheetManageBLL();
                bool hasMultiItems = false;
                bool hasItemUnique = false;
                // GetItemNoByBarEx maps the typed code to an item number and sets hasMultiItems
                // when the code matches several items. Either failure clears the item fields and
                // schedules an alert that then calls focusBack(4).
                curValue = sheetManageBll.GetItemNoByBarEx(curValue, ref hasMultiItems);

                if (string.IsNullOrEmpty(curValue))
                {
                    BasePage.RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]不存在！');focusBack(4);},200);", this.Page);
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                }
                else if (hasMultiItems && !string.IsNullOrEmpty(curValue))
                {
                    BasePage.RegisterJs2("focubk22", "setTimeout(function(){alert('输入的条码[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]存在多个商品请再次输入！');focusBack(4);},200);", this.Page);
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                }
                else
                {
                    hasItemUnique = true;
                }

                if (!hasItemUnique)
                {
                    break;
                }

                string branchNo = txtBranchNo.objNo.Text;
                DataTable itemInfo = itemInfoBll.GetItemInfoByItemNo(curValue, _transNo,branchNo);
                DataTable supcust_dt = null;
                // For league branches the item must also pass JudgeSelfPurItemByItemNo; an empty
                // result rejects the item even though it exists. For other operators supcust_dt
                // stays null and this check is skipped.
                if ("TRUE".Equals(GVar.IsBranchLeague.ToString().ToUpper()))
                {
                    supcust_dt = itemInfoBll.JudgeSelfPurItemByItemNo(curValue, BasePage.GVar.LoginBranchNo);
                }
                if (itemInfo.Rows.Count > 0)
                {
                    if ((supcust_dt != null && supcust_dt.Rows.Count > 0) || (supcust_dt == null))
                    {
                        DataRow drow = itemInfo.Rows[0];
                        e.CurrentRow["branch_no"] = branchNo;
                        e.CurrentRow["item_name"] = drow["item_name"];
                        e.CurrentRow["unit_no"] = drow["unit_no"];
                        e.CurrentRow["item_size"] = drow["item_size"];
                        // When the league check returns a supplier, it replaces the item's own
                        // main supplier in both the code and name columns.
                        if (supcust_dt != null && supcust_dt.Rows.Count > 0)
                        {
                            e.CurrentRow["main_supcusts"] = supcust_dt.Rows[0]["supcust_no"];
                            e.CurrentRow["main_supcust"] = supcust_dt.Rows[0]["sup_name"];
                        }
                        else
                        {
                            e.CurrentRow["main_supcusts"] = drow["main_supcust"];
                            e.CurrentRow["main_supcust"] = drow["sup_name"];
                        }
                        e.CurrentRow["purchase_spec"] = SIString.TryDec(drow["purchase_spec"],0);
                        e.CurrentRow["tax"] = SIString.TryDec(drow["purchase_tax"], 0);
                        e.CurrentRow["pur_type"] = "手工输入";
                        e.CurrentRow["valid_price"] = SIString.TryDec(drow["price"], 0);
                        e.CurrentRow["sale_price"] = SIString.TryDec(drow["sale_price"], 0);


                        e.CurrentRow["real_qty"] = SIString.TryDec(0,0);
                        e.CurrentRow["sale_qnty"] = SIString.TryDec(0, 0);
                        // Returns so the rejection below is skipped; only a fully accepted item
                        // reaches this point.
                        return;
                    }

                }
                // Reached when the item lookup returns no row or the league check returns no rows;
                // the typed value is cleared and the user is alerted.
                BasePage.RegisterJs2("focubk222", "setTimeout(function(){alert('输入的条码[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]不管理库存或者不允许采购，请核实！');focusBack(4);},200);", this.Page);
                e.CurrentRow["item_no"] = string.Empty;
                e.CurrentRow["item_name"] = string.Empty;
                break;

            case "qty":
                //采购规格不可能为空，或则为0，所以去除这样的情况
                decimal purSpec = SIString.TryDec(row["purchase_spec"],0);
                if (purSpec == 0)
                {
                    purSpec = 1;
                }
                else
                {
                    purSpec = SIString.TryDec(row["purchase_spec"],0);
                }
                // 大箱是根据采购数量得出
                row["large_qty"] = SIString.TryDec(row["qty"],0) / purSpec;
                row["sub_amt"] = SIString.TryDec(row["valid_price"],0) * SIString.TryDec(row["qty"],0);
                break;
            case "large_qty":
                //采购规格不可能为空，或则为0，所以去除这样的情况
                decimal purSpec1 = SIString.TryDec(row["purchase_spec"], 0);
                if (purSpec1 == 0)
                {
                    purSpec1 = 1;
                }
                else
                {
                    purSpec1 = SIString.TryDec(row["purchase_spec"],0);
                }
                row["qty"] = SIString.TryDec(row["large_qty"], 0) * purSpec1;
                row["sub_amt"] = SIString.TryDec(row["valid_price"], 0) * SIString.TryDec(row["qty"], 0);
                break;
            case "main_supcusts":
                // Only the name column changes on success; an unknown code cancels the edit, and
                // an empty code is accepted without any lookup.
                string supcust_no = row["main_supcusts"].ToString().Trim();
                Dictionary<string, string> dbqueryParames = new Dictionary<string, string>();
                dbqueryParames.Add("currentBranchNo", BasePage.GVar.LoginBranchNo);
                dbqueryParames.Add("IsBranchLeague", BasePage.GVar.IsBranchLeague.ToString());
                if (supcust_no != "")
                {
                    string supcustName = _sheetMasterBll.GetSupcustName(supcust_no, dbqueryParames);
                    if (supcustName != "")
                    {
                        row["main_supcust"] = supcustName;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                break;
            default:
                break;
        }



    }
    /// <summary>
    /// 详细列表自动分订单，生成采购订单
    /// </summary>
    private void DateGridQuery()
    {
        // Builds one caret-delimited record per distinct branch and item, draws a new sheet number
        // whenever the supplier code or branch changes, and inserts everything in one
        // InsertOrderDetail call.
        string date = "";
        if (PubClass.GetSystemValue("Order_Valid_Day").Trim() != "")
        {
            // The delivery date is today plus the "Order_Valid_Day" days when that value is set;
            // int.Parse throws if the value is not a whole number.
            date = PubClass.FormatDate(DateTime.Now.AddDays(int.Parse(PubClass.GetSystemValue("Order_Valid_Day").Trim())));
        }
        else
        {
            date = PubClass.FormatDate(DateTime.Now);
        }
        DataTable dt = null;

        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
        {
            dt = this.gvRptAnalysis.DtSource;
        }
        else
        {
            dt = this.gvDetail.DtSource;
        }
        if (dt != null)
        {

            // ids counts the non-blank rows; columns counts the item lines written and sendsheet
            // the sheets started, and both are shown in the final alert.
            int ids = 0;
            string curritem = "";
            string largeqty = "";
            string orderqty = "";
            string realqty = "";
            string remark = "";
            string ssupcust_no = "";
            decimal trans_qty = 0;
            string valid_price = "";
            int columns = 0;
            int sendsheet = 0;
            string tax = "";
            string saleprice = "";
            string subamt = "";
            string purSheetNo = "";
            string curPoSheets = "";
            string _supcust_no = "";
            string small_item = "";
            string curritem_branch = "";
            string small_branch = "";
            // Manual rows are cleared of blanks and sorted by supplier code, branch and item, so
            // the rows of one order sit together. Query-mode rows keep the order the query
            // returned.
            if (rdoCheck.SelectedValue == "手工输入")
            {
                // Removing rows changes the grid's own DtSource before the sorted copy replaces
                // dt.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    //通过货号判断该商品行是否为空行，一定要通过这个进行，订单详细中不能存在货号为空的列
                    if (string.IsNullOrEmpty(dt.Rows[i]["item_no"].ToString()))
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }
                //排序，分商品不一定是供应商分得那么详细
                DataView dv = dt.DefaultView;
                dv.Sort = "main_supcusts Asc,branch_no Asc,item_no Asc ";
                dt = dv.ToTable();
            }
            ids = dt.Select(" item_no <> '' ").Count();
            if (ids == 0)
            {
                BasePage.Alert("此向导无数据，请重新选择", this.Page);
                setButtonsStatus("2");
                return;
            }
            // Both arrays are sized by the non-blank row count; slots stay null for rows folded
            // into a neighbour, and null slots are skipped when sheet numbers are assigned.
            string[] strArry = new string[ids];
            string[] gvValue = new string[strArry.Length];
            string statusSup_temp = "";
            string statusBranch_temp = "";
            if (ids == 1)  //输入模式
            {
                // A single line goes straight to one record, one sheet and one item.
                sendsheet = 1;
                columns = 1;
                ssupcust_no = dt.Rows[0]["main_supcust"].ToString().Trim();
                realqty = dt.Rows[0]["real_qty"].ToString().Trim();
                valid_price = dt.Rows[0]["valid_price"].ToString().Trim();
                tax = dt.Rows[0]["tax"].ToString().Trim();
                saleprice = dt.Rows[0]["sale_price"].ToString().Trim();

                subamt = dt.Rows[0]["sub_amt"].ToString().Trim();

                largeqty = dt.Rows[0]["LARGE_QTY"].ToString().Trim();
                curritem = dt.Rows[0]["item_no"].ToString().Trim();
                orderqty = dt.Rows[0]["qty"].ToString().Trim();
                trans_qty = Convert.ToDecimal(orderqty);
                _supcust_no = dt.Rows[0]["main_supcusts"].ToString().Trim();
                curritem_branch = dt.Rows[0]["branch_no"].ToString().Trim();
                DataTable itemInfoTable = _itemBll.GetItemInfoByItem(curritem);
                decimal purSpecValue = 1;
                if (itemInfoTable.Rows.Count > 0)
                {
                    purSpecValue = Convert.ToDecimal(itemInfoTable.Rows[0]["purchase_spec"].ToString());
                }
                // With rounding on, the case count is rounded up and the quantity recomputed from
                // the item master's purchase_spec; e.g. 2.3 cases with spec 12 become 3 cases and
                // qty 36.
                if (cbTakeIntege.Checked)
                {
                    ///大箱数向上取整，再按采购规格计算数量
                    largeqty = Math.Ceiling(SIString.TryDec(largeqty)).ToString();
                    trans_qty = SIString.TryDec(largeqty) * purSpecValue;
                }
                //生成商品订单记录
                gvValue[0] = curritem + "^" + trans_qty + "^" + ssupcust_no + "^" + largeqty + "^" + realqty + "^" + remark + "^" + valid_price + "^" + subamt + "^" + tax + "^" + saleprice + "^" + _supcust_no + "^" + curritem_branch;
                purSheetNo = PubClass.GetSheetNo(_transNo);
                curPoSheets = curPoSheets == "" ? "'" + purSheetNo + "'" : curPoSheets + ",'" + purSheetNo + "'";
                strArry[0] = gvValue[0] + "^" + purSheetNo;
            }
            else             //批量模式
            {
                for (int i = 0; i < ids; i++)
                {
                    // curritem and curritem_branch first take the next row's values, so the test
                    // below compares each row with the row after it; on the last row they still
                    // hold the previous row's values.
                    if (i != ids - 1)
                    {
                        curritem = dt.Rows[i + 1]["item_no"].ToString();
                        curritem_branch = dt.Rows[i + 1]["branch_no"].ToString();
                    }
                    // A row differing from its neighbour starts trans_qty afresh from its own qty
                    // and writes its record immediately.
                    if (curritem != dt.Rows[i]["item_no"].ToString() || curritem_branch != dt.Rows[i]["branch_no"].ToString())
                    {
                        columns = columns + 1;
                        ssupcust_no = dt.Rows[i]["main_supcust"].ToString().Trim();
                        realqty = dt.Rows[i]["real_qty"].ToString().Trim();

                        largeqty = dt.Rows[i]["LARGE_QTY"].ToString().Trim();
                        valid_price = dt.Rows[i]["valid_price"].ToString().Trim();
                        tax = dt.Rows[i]["tax"].ToString().Trim();
                        saleprice = dt.Rows[i]["sale_price"].ToString().Trim();

                        subamt = dt.Rows[i]["sub_amt"].ToString().Trim();
                        curritem = dt.Rows[i]["item_no"].ToString().Trim();
                        curritem_branch = dt.Rows[i]["branch_no"].ToString();
                        orderqty = dt.Rows[i]["qty"].ToString().Trim();
                        trans_qty = Convert.ToDecimal(orderqty);
                        _supcust_no = dt.Rows[i]["main_supcusts"].ToString().Trim();
                        DataTable itemInfoTable = _itemBll.GetItemInfoByItem(curritem);
                        decimal purSpecValue = 1;
                        if (itemInfoTable.Rows.Count > 0)
                        {
                            purSpecValue = Convert.ToDecimal(itemInfoTable.Rows[0]["purchase_spec"].ToString());
                        }
                        if (cbTakeIntege.Checked)
                        {
                            ///大箱数向上取整，再按采购规格计算数量
                            largeqty = Math.Ceiling(SIString.TryDec(largeqty)).ToString();
                            trans_qty = SIString.TryDec(largeqty) * purSpecValue;
                        }
                        //生成商品订单记录
                        gvValue[i] = curritem + "^" + trans_qty + "^" + ssupcust_no + "^" + largeqty + "^" + realqty + "^" + remark + "^" + valid_price + "^" + subamt + "^" + tax + "^" + saleprice + "^" + _supcust_no + "^" + curritem_branch;

                    }
                    else  //重复数据累加，生成订单详细
                    {  
                        // A row equal to its neighbour adds its qty to trans_qty; a record is
                        // written only when small_item and small_branch differ from this row.
                        if (i != ids - 1)
                        {
                            small_item = dt.Rows[i + 1]["item_no"].ToString();
                            small_branch = dt.Rows[i + 1]["branch_no"].ToString();
                        }
                        ssupcust_no = dt.Rows[i]["main_supcust"].ToString().Trim();
                        largeqty = dt.Rows[i]["LARGE_QTY"].ToString().Trim();
                        valid_price = dt.Rows[i]["valid_price"].ToString().Trim();
                        tax = dt.Rows[i]["tax"].ToString().Trim();
                        saleprice = dt.Rows[i]["sale_price"].ToString().Trim();

                        subamt = dt.Rows[i]["sub_amt"].ToString().Trim();
                        curritem = dt.Rows[i]["item_no"].ToString().Trim();
                        orderqty = dt.Rows[i]["qty"].ToString().Trim();
                        trans_qty += Convert.ToDecimal(orderqty);
                        realqty = dt.Rows[i]["real_qty"].ToString().Trim();
                        _supcust_no = dt.Rows[i]["main_supcusts"].ToString().Trim();
                        curritem_branch = dt.Rows[i]["branch_no"].ToString().Trim();
                        DataTable itemInfoTable = _itemBll.GetItemInfoByItem(curritem);
                        decimal purSpecValue = 1;
                        if (itemInfoTable.Rows.Count > 0)
                        {
                            purSpecValue = Convert.ToDecimal(itemInfoTable.Rows[0]["purchase_spec"].ToString());
                        }
                        if (cbTakeIntege.Checked)
                        {
                            ///大箱数向上取整，再按采购规格计算数量
                            largeqty = Math.Ceiling(SIString.TryDec(largeqty)).ToString();
                            trans_qty = SIString.TryDec(largeqty) * purSpecValue;
                        }
                        if (small_item != dt.Rows[i]["item_no"].ToString() || small_branch != dt.Rows[i]["branch_no"].ToString())
                        {
                            columns = columns + 1;
                            gvValue[i] = curritem + "^" + trans_qty + "^" + ssupcust_no + "^" + largeqty + "^" + realqty + "^" + remark + "^" + valid_price + "^" + subamt + "^" + tax + "^" + saleprice + "^" + _supcust_no + "^" + curritem_branch;

                        }



                    }
                }
                // Walks the records in row order and starts a new sheet whenever the supplier code
                // or branch differs from the previous record's. Records for S1/B1, S1/B1 and S2/B1
                // get sheets N1, N1 and N2; a pair that reappears later gets a fresh sheet.
                for (int j = 0; j < gvValue.Length; j++)
                {
                    if (gvValue[j] != null)
                    {
                        //note:遍历为空指的是订单详细中相同商品行就会为空，从而判断两个订单是不是同一供应商编号，同一机构编号，
                        //同一厂家编号：通过订单编号变更；否则订单编号一直没有变
                        string[] rowFields = gvValue[j].Trim().Split('^');
                        if (statusSup_temp != rowFields[10] || statusBranch_temp != rowFields[11])
                        {
                            sendsheet = sendsheet + 1;
                            statusSup_temp = rowFields[10].Trim();
                            statusBranch_temp = rowFields[11].Trim();
                            purSheetNo = PubClass.GetSheetNo(_transNo);
                            curPoSheets = curPoSheets == "" ? "'" + purSheetNo + "'" : curPoSheets + ",'" + purSheetNo + "'";
                            strArry[j] = gvValue[j] + "^" + purSheetNo;

                        }
                        else
                        {
                            strArry[j] = gvValue[j] + "^" + purSheetNo;
                        }
                    }
                }
            }
            //插入订单 当前机构号 操作员号 订单明细 交货日期

            int res = _sheetMasterBll.InsertOrderDetail(GVar.LoginBranchNo, GVar.OperId, strArry, date);
            if (res > 0)
            {
                BasePage.Alert("自动生成订单" + sendsheet.ToString() + "张,订货" + columns.ToString() + "种", this.Page);
                lblHead.Text = "订单列表";
            }
            // The order list is rebound from the quoted sheet list built above, even when the
            // insert reported nothing.
            this.hidSHEET_NO.Text = curPoSheets;
            gvOrderList.DataTableBing();
        }

        setButtonsStatus("3");//重新打开列表
    }

    /// <summary>
    /// 明细表重新计算
    /// </summary>
    private void DateGridQueryAdjustStock()
    {
        // Regroups the grid rows for the single target branch in hidNewStock. One sheet number is
        // drawn per supplier code, lines are merged by item number, and every line's branch
        // becomes the target branch.
        string branchNo = hidNewStock.Value;
        DataTable dt = null;

        List<PurGuideDTO> lsResult = new List<PurGuideDTO>();
        List<string> bathlist = new List<string>();

        #region GetUseDate

        string date = "";
        if (PubClass.GetSystemValue("Order_Valid_Day").Trim() != "")
        {
            date = PubClass.FormatDate(DateTime.Now.AddDays(int.Parse(PubClass.GetSystemValue("Order_Valid_Day").Trim())));
        }
        else
        {
            date = PubClass.FormatDate(DateTime.Now);
        }
        #endregion
        #region

        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
        {
            dt = this.gvRptAnalysis.DtSource;
        }
        else
        {
            dt = this.gvDetail.DtSource;
        }

        if (dt == null || dt.Rows == null || 0 >= dt.Rows.Count)
        {
            Alert("此向导无数据，请重新选择", this.Page);
            this.setButtonsStatus("2");
            return;
        }
        if (rdoCheck.SelectedValue == "手工输入")
        {
            // Same pruning and sorting of manual rows as in DateGridQuery.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                //通过货号判断该商品行是否为空行，一定要通过这个进行，订单详细中不能存在货号为空的列
                if (string.IsNullOrEmpty(dt.Rows[i]["item_no"].ToString()))
                {
                    dt.Rows.RemoveAt(i);
                }
            }
            //排序，分商品不一定是供应商分得那么详细
            DataView dv = dt.DefaultView;
            dv.Sort = "main_supcusts Asc,branch_no Asc,item_no Asc ";
            dt = dv.ToTable();
        }
        if (dt.Select(" item_no <> '' ").Count() == 0)
        {
            Alert("此向导无数据，请重新选择", this.Page);
            setButtonsStatus("2");
            return;
        }

        #endregion

        // main_no carries main_supcust and supcust_no carries main_supcusts; intreal_qty starts
        // equal to qty and is the quantity written to the order.
        DataRow[] drs = dt.Select(" item_no <> '' ");
        foreach (DataRow dr in drs)
        {
            PurGuideDTO dto = new PurGuideDTO()
            {
                main_no = dr["main_supcust"]!=null?dr["main_supcust"].ToString().Trim():string.Empty,
                real_qty = SIString.TryDec(dr["real_qty"]),
                large_qty = SIString.TryDec(dr["LARGE_QTY"]),
                valid_price = SIString.TryDec(dr["valid_price"]),
                tax = SIString.TryDec(dr["tax"]),
                sale_price = SIString.TryDec(dr["sale_price"]),
                sub_amt = SIString.TryDec(dr["sub_amt"]),
                intreal_qty = SIString.TryDec(dr["qty"]),
                qty = SIString.TryDec(dr["qty"]),
                item_no = dr["item_no"]!=null? dr["item_no"].ToString().Trim():string.Empty,
                branch_no = dr["branch_no"]!=null? dr["branch_no"].ToString().Trim():string.Empty,
                supcust_no = dr["main_supcusts"]!=null? dr["main_supcusts"].ToString().Trim():string.Empty,
            };
            lsResult.Add(dto);
        }

        string[] itemnos = lsResult.Select(p => p.item_no).ToArray();
        IList<t_bd_item_info> items = EVMETOR.Common.Common.Convertor.DataTableToList<t_bd_item_info>(_itemBll.GetItemInfoByItem(itemnos));
        // Rounding first sets intreal_qty from the unrounded case count times the item's
        // purchase_spec, then rounds large_qty up; e.g. 2.5 cases with spec 12 give qty 30 and 3
        // cases. Items missing from the lookup keep their grid values.
        if (cbTakeIntege.Checked)
        {
            foreach (var p in lsResult)
            {
                var tmp1 = items.FirstOrDefault(k => k.item_no == p.item_no);
                if (tmp1 != null)
                {
                    p.intreal_qty = SIString.TryDec(p.large_qty) * tmp1.purchase_spec;
                    p.large_qty = Math.Ceiling(p.large_qty.TryDec());
                }
            }
        }


        List<PurGuideDTO> tmpList = lsResult.OrderBy(p => p.supcust_no).ToList();

        Dictionary<string, string> supcust_res = new Dictionary<string, string>();
        List<PurGuideDTO> finalList = new List<PurGuideDTO>();

        foreach (var item in tmpList)
        {
            // One sheet number per distinct trimmed supplier code, drawn the first time that code
            // appears; sorting by supplier only fixes the order in which numbers are drawn.
            if (!supcust_res.ContainsKey(item.supcust_no.Trim()))
            {
                supcust_res.Add(item.supcust_no.Trim(), PubClass.GetSheetNo(_transNo));
            }


            PurGuideDTO dto = null;

            // Lines merge by item_no alone, so the same item under two suppliers becomes one line
            // on the sheet of whichever supplier sorts first, with the quantities and amounts
            // summed.
            if (finalList.Any(p => p.item_no == item.item_no))
            {
                dto = finalList.FirstOrDefault(p => p.item_no == item.item_no);
                dto.large_qty = dto.large_qty + item.large_qty;
                dto.real_qty = dto.real_qty + item.real_qty;
                dto.intreal_qty = dto.intreal_qty + item.intreal_qty;
                dto.qty = dto.qty + item.qty;
                dto.sub_amt = dto.sub_amt + item.sub_amt;
                dto.sheet_amt += item.sheet_amt;
            }
            else
            {
                // The JSON round trip copies the DTO, so setting branch_no and later sums change
                // only the final line, not the lsResult entry.
                dto = JsonConvert.DeserializeObject<PurGuideDTO>(JsonConvert.SerializeObject(item));
                dto.branch_no = branchNo;
                dto.sheet_no = supcust_res[item.supcust_no.Trim()];
                finalList.Add(dto);
            }
        }

        foreach (var w in finalList)
        {
            // Same field order as DateGridQuery's records, with sheet_amt in the remark slot and
            // the sheet number last.
            bathlist.Add(string.Format("{0}^{1}^{2}^{3}^{4}^{5}^{6}^{7}^{8}^{9}^{10}^{11}^{12}",
                                            w.item_no,
                                            w.intreal_qty.ToString(),
                                            w.main_no,
                                            w.large_qty.ToString(),
                                            w.real_qty.ToString(),
                                            w.sheet_amt,
                                            w.valid_price.ToString(),
                                            w.sub_amt.ToString(),
                                            w.tax.ToString(),
                                            w.sale_price.ToString(),
                                            w.supcust_no,
                                            w.branch_no,
                                            w.sheet_no));

        }

        int res = _sheetMasterBll.InsertOrderDetail(BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, bathlist.ToArray(), date);
        if (res > 0)
        {
            // Reports one sheet per supplier code and one item kind per merged line.
            BasePage.Alert(string.Format("自动生成订单{0}张,订货{1}种", supcust_res.Count, bathlist.Count), this.Page);
            lblHead.Text = "订单列表";
        }

        // Produces the quoted list, e.g. 'N1','N2', in the same format DateGridQuery stores for
        // the order list.
        this.hidSHEET_NO.Text = string.Format("'{0}'", string.Join("','", finalList.Select(p=>p.sheet_no).Distinct()));
        gvOrderList.DataTableBing();
        setButtonsStatus("3");//重新打开列表

    }




    #region 设计FUNCTION
    public EVMETOR.ISHOP4.MODEL.PagingBase GetOrderList(string sheetno, EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        // Passes the quoted sheet list and the paging model straight to the business layer and
        // returns its filled model.
        pageModel = _sheetMasterBll.GetOrderList(sheetno, pageModel);

        return pageModel;
    }
    //打开订单页面
    public string getopen(string menuid, string sheetNo)
    {
        // Builds client script that first asks isExitsBllNO whether the sheet still exists. If it
        // does, the script opens the purchase-order page as a browse tab through parent.AddMenu
        // and warns when AddMenu returns false. Any script error is swallowed by its try/catch.
        EVMETOR.ISHOP4.MODEL.t_sys_menu menuModel = _sysMenuBll.GetMenuByids(menuid);
        string hids = "";
        string menuname = "采购订单";
        string general = "";
        string menucode = this.ResolveUrl(menuModel.menu_code);
        // POSheet.aspx is taken from the folder of the menu's own page; e.g. a menu_code resolving
        // to "/Pur/X.aspx" gives "/Pur/POSheet.aspx".
        string curpage = menucode.Substring(0, menucode.LastIndexOf("/") + 1) + "POSheet.aspx";
        string url = curpage + "?menuId=" + menuid + "&sheetNo=" + sheetNo + "&general=" + general;
        hids = "try{ if(ProCode_Pur_PurchaseGuide.isExitsBllNO('" + sheetNo.Trim() + "').value=='0'){   alert('采购订单[" + sheetNo.Trim() + "]已删除,请重新生成！');}else {  var objre=parent.AddMenu('" + menuid + "', '" + menuname + "', '" + url + "', 'BROW'); if(objre!='undefined'){ if(objre==false)alert('如已打开采购订单页面，请先关闭后再打开！');}}}catch(e){} ";
        return hids;
    }

    #region 采购向导单据编号重复[是否生成订单单号]
    /// <summary>
    /// 采购向导单据编号重复[是否生成订单单号]
    /// </summary>
    /// <param name="sheetNo">单据编号</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string isExitsBllNO(string sheetNo)
    {

        // Returns the string "0" when the sheet is absent and "1" otherwise; getopen's script
        // compares the returned value with "0".
        if (!this._sheetMasterBll.Exists(sheetNo))
        {
            return "0";
        }
        else
        {
            return "1";
        }

    }
    #endregion

    #region 向导按钮
    /// <summary>
    /// 根据向导方式查询采购明细
    /// </summary>
    /// <returns></returns>
    protected DataTable SelectOrderDetailMessage()
    {
        // Reads the filters, turning an empty category, brand or branch list into "ALL", then runs
        // the query for the selected mode; no match among the modes returns null.
        string sdate = txtBranchDate.Text.Trim();
        string edate = txtBranchDate.Text2.Trim();
        string sdate2 = txtSaleDate.Text.Trim();
        string edate2 = txtSaleDate.Text2.Trim();
        string subclassList = string.Empty;
        if (!string.IsNullOrWhiteSpace(txtClassList.Text.Trim()))
        {
            subclassList = txtClassList.Text.Trim();
        }
        else
        {
            subclassList = "ALL";
        }
        string brandList = string.Empty;
        if (!string.IsNullOrWhiteSpace(txtBrandList.Text.Trim()))
        {
            brandList = txtBrandList.Text.Trim();
        }
        else
        {
            brandList = "ALL";
        }
        string branchList = string.Empty;
        if (!string.IsNullOrWhiteSpace(txtBranchList.Text.Trim()))
        {
            branchList = txtBranchList.Text.Trim();
        }
        else
        {
            branchList = "ALL";
        }
        string supcust_no = txtSupNo.objNo.Text.Trim();//供应商
        // Cleared first, so only a branch-request query that returns rows leaves filter data for
        // btnNextEnd_Click.
        this.hidInfo.Value = "";
        Dictionary<string, string> dbqueryParams = new Dictionary<string, string>();
        // GetDataGrantConditions fills dbqueryParams, which every query mode receives.
        this.GetDataGrantConditions(ref dbqueryParams);
        string user = GVar.OperId;
        DataTable dt = null;

        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "手工输入")
        {
            // Manual mode starts from the empty detail table with one blank row for the selected
            // branch.
            dt = _sheetMasterBll.SelectOrderDetailByM();
            DataRow row = dt.NewRow();
            row["branch_no"] = this.txtBranchNo.objNo.Text.Trim();
            row["item_no"] = "";
            dt.Rows.Add(row);
        }

        if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按库存存量指标采购")
        {
            bool checktrans = cbNoBranchStock.Checked;
            bool checkJc = cbxJC.Checked;
            dt = _sheetMasterBll.SelectOrderDetailByStorTarget(user, sdate, edate, sdate2, edate2, branchList,
                                                         subclassList, brandList, supcust_no, checktrans, checkJc, dbqueryParams);
        }
        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按分店要货量采购")
        {
            bool checktrans1 = cbNoBranchStock.Checked;
            // "gen_sheet" falls back to "0" when the system value is empty.
            string gen_sheet = string.IsNullOrEmpty(PubClass.GetSystemValue("gen_sheet")) ? "0" : PubClass.GetSystemValue("gen_sheet");
            // The per-branch flag counts only while its checkbox is shown, i.e. when "pur_in_out"
            // is "1".
            bool isByBranch = cbOrderByBranch.Visible && cbOrderByBranch.Checked;
            dt = _sheetMasterBll.SelectOrderDetailByBranchNo(user, sdate, edate, sdate2, edate2, branchList,
                                                         subclassList, brandList, supcust_no, gen_sheet, isByBranch, checktrans1, dbqueryParams);
            if (dt.Rows.Count > 0)
            {
                hidInfo.Value = sdate + "|" + edate + "|" + sdate2 + "|" + edate2 + "|" + subclassList + "|" +
                               brandList + "|" + branchList + "|" + supcust_no;
            }
        }
        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按销量采购")
        {
            bool checktrans1 = cbNoBranchStock.Checked;
            dt = _sheetMasterBll.SelectOrderDetailBySales(user, sdate, edate, sdate2, edate2, branchList,
                                                         subclassList, brandList, supcust_no, checktrans1, dbqueryParams);
        }
        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按批发订单采购")
        {
            bool checktrans1 = cbNoBranchStock.Checked;
            dt = _sheetMasterBll.SelectOrderDetailByWsm(user, sdate, edate, sdate2, edate2, branchList,
                                                         subclassList, brandList, supcust_no, checktrans1, dbqueryParams);
        }
        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按分店要货量生成分店订单")
        {
            bool checktrans1 = cbNoBranchStock.Checked;
            dt = _sheetMasterBll.SelectOrderDIDetailByBranchNo(user, sdate, edate, sdate2, edate2, branchList,
                                                         subclassList, brandList, supcust_no, checktrans1, dbqueryParams);
        }
        else if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
        {
            bool checktrans1 = cbNoBranchStock.Checked;
            // The analysis query ignores both date ranges, which matches the disabled date
            // controls for this mode.
            dt = _sheetMasterBll.SelectOrderDetailByAnalyse(user, branchList,
                                                        subclassList, brandList, supcust_no, checktrans1, dbqueryParams);
        }
        return dt;
    }

    /// <summary>
    /// 切换向导方式时设置查询条件控件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoCheck_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Every filter control is reset to the default layout first and then only the selected
        // mode's differences are applied, so no control state carries over from the previous mode.
        txtBranchNo.Visible = false;
        txtBranchList.Visible = true;
        txtBranchImg.Visible = true;
        txtBranchDate.ctlEnabled = true;
        txtSaleDate.ctlEnabled = true;
        cbOrderByBranch.Visible = false;
        cbNoBranchStock.Visible = true;
        cbxJC.Visible = false;

        switch (rdoCheck.SelectedValue)
        {
            case "按库存存量指标采购":
                cbxJC.Visible = true;
                break;
            case "按分店要货量采购":
                if (PubClass.GetSystemValue("pur_in_out").Equals("1"))
                {
                    cbOrderByBranch.Visible = true;
                }
                break;
            case "手工输入":
                txtBranchNo.Visible = true;
                txtBranchList.Visible = false;
                txtBranchImg.Visible = false;
                txtBranchDate.ctlEnabled = false;
                txtSaleDate.ctlEnabled = false;
                cbNoBranchStock.Visible = false;
                break;
            case "按补货分析采购":
                txtBranchDate.ctlEnabled = false;
                txtSaleDate.ctlEnabled = false;
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// 生成采购向导查询界面按钮切换
    /// </summary>
    /// <param name="status"></param>
    private void setButtonsStatus(string status)
    {

        // Status "1" is setup, "2" is editing the candidate grid and "3" is the order list; the
        // same number is written into txtlevel.
        bool enableAdjust = false;
        if (PubClass.GetSystemValue("PurGuideAdjustBranch", "0").Equals("1"))
        {
            enableAdjust = true;
        }
        switch (status)
        {
            case "1":
                btnNext.Enabled = true;
                btnPre.Visible = false;
                btnClose.Visible = false;
                DivSetup.Visible = true;
                DivSetup1.Visible = false;
                btnDelect.Visible = false;
                btnInsert.Visible = false;
                this.txtlevel.Text = "1";
                btnNextEnd.Visible = false;
                btnSupcust.Visible = false;
                btnNext.Visible = true;
                this.txtBranchDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                this.txtBranchDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                this.txtSaleDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                this.txtSaleDate.Text2 = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                // Selecting index 0 and rerunning the mode handler reapplies that mode's layout;
                // the date controls are then enabled only when the first mode uses dates.
                rdoCheck.SelectedIndex = 0;
                rdoCheck_SelectedIndexChanged(null, null);
                gvDetail.DtSource = null;
                gvDetail.ResetEmptyData();
                gvOrderList.DtSource = null;
                gvOrderList.ResetEmptyData();
                btnNextEnd.Enabled = true;
                btnSupcust.Enabled = true;
                lblHead.Text = "采购向导";
                bool bl = rdoCheck.SelectedValue.Equals("按补货分析采购") || rdoCheck.SelectedValue.Equals("手工输入");
                txtBranchDate.ctlEnabled = !bl;
                txtSaleDate.ctlEnabled = !bl;
                hidGiftNo.Text = "";
                btnAdjustStock.Visible = false;
                importDiv.Visible = false;
                importDivmsg.Visible = false;
                break;
            case "2":
                btnNextEnd.Visible = true;
                btnSupcust.Visible = true;
                btnNext.Visible = false;
                if (rdoCheck.SelectedValue.Trim() != "" && rdoCheck.SelectedValue == "按补货分析采购")
                {
                    this.gvRptAnalysis.Visible = true;
                    this.gvDetail.Visible = false;
                }
                else
                {
                    this.gvDetail.Visible = true;
                    this.gvRptAnalysis.Visible = false;
                }
                DivSetup.Visible = false;
                DivSetup1.Visible = true;
                btnPre.Visible = true;
                btnClose.Visible = true;
                this.gvOrderList.Visible = false;
                btnDelect.Visible = true;
                btnInsert.Visible = true;
                this.txtlevel.Text = "2";
                btnNextEnd.Enabled = true;
                btnSupcust.Enabled = true;
                this.lblHead.Text = "商品采购列表";
                this.gvOrderList.DtSource = null;
                this.gvOrderList.ResetEmptyData();
                hidGiftNo.Text = "";
                // The branch-adjust button shows only when "PurGuideAdjustBranch" is "1", the same
                // setting that picks the generation path.
                if (enableAdjust)
                {
                    btnAdjustStock.Visible = true;
                }
                importDiv.Visible = true;
                importDivmsg.Visible = true;
                break;
            case "3":
                this.gvOrderList.Visible = true;
                this.gvDetail.Visible = false;
                this.gvRptAnalysis.Visible = false;
                btnPre.Visible = false;
                btnNext.Enabled = false;
                btnNextEnd.Visible = false;
                btnSupcust.Visible = false;
                btnDelect.Visible = false;
                btnInsert.Visible = false;
                btnClose.Visible = true;
                this.txtlevel.Text = "3";
                btnNextEnd.Enabled = true;
                btnSupcust.Enabled = true;
                // Step three drops both candidate grids, so going back requires querying again.
                this.gvDetail.DtSource = null;
                this.gvDetail.ResetEmptyData();
                this.gvRptAnalysis.DtSource = null;
                this.gvRptAnalysis.ResetEmptyData();
                hidGiftNo.Text = "";
                btnAdjustStock.Visible = false;
                importDiv.Visible = false;
                importDivmsg.Visible = false;
                break;
            default:
                break;
        }
    }
    #endregion
    #region 批量修改供应商
    protected void hidBtnSelSupcustChange_Click(object sender, EventArgs e)
    {
        // Applies the chosen supplier to the one-based row numbers in hidGiftNo; nothing happens
        // unless both the selection and the supplier code are non-empty.
        string selectGiftNo=hidGiftNo.Text.ToString().Trim();
        string supcust_no = hidSelSupcustNo.Text.ToString().Trim();
        string supName = hidSelSupcustName.Text.ToString().Trim();
        string po_cycle = "";
        if (selectGiftNo != "" && supcust_no != "")
        {
            ///如果是按补货分析采购的向导
            if (rdoCheck.SelectedValue.Equals("按补货分析采购"))
            {
                //加载采购周期
                if (!string.IsNullOrEmpty(supcust_no))
                {
                    EVMETOR.ISHOP4.BLL.BDSupcustInfoBll supcustInfoBll = new EVMETOR.ISHOP4.BLL.BDSupcustInfoBll();
                    // Only the analysis grid reads the supplier's po_cycle, taken from the first
                    // row of SelectSup.
                    DataTable supDt = supcustInfoBll.SelectSup(supcust_no.Trim());
                    if (supDt.Rows.Count > 0)
                    {
                        po_cycle = SIString.TryStr(supDt.Rows[0]["po_cycle"], "");
                    }
                }
                DataTable gvValue = gvRptAnalysis.DtSource;
                string[] giftNos = selectGiftNo.Split(',');
                foreach (string giftNo in giftNos)
                {
                    // In the analysis grid both main_supcusts and main_supcust receive the code
                    // and sup_name receives the name; gvDetail keeps the code in main_supcusts and
                    // the name in main_supcust.
                    gvValue.Rows[Convert.ToInt32(giftNo) - 1]["main_supcusts"] = supcust_no;
                    gvValue.Rows[Convert.ToInt32(giftNo) - 1]["main_supcust"] = supcust_no;
                    gvValue.Rows[Convert.ToInt32(giftNo) - 1]["sup_name"] = supName;
                    //修改采购周期
                    if (!string.IsNullOrEmpty(po_cycle) && gvValue.Rows[Convert.ToInt32(giftNo) - 1]["po_cycle"] != null)
                        gvValue.Rows[Convert.ToInt32(giftNo) - 1]["po_cycle"] = po_cycle;
                }
                this.gvRptAnalysis.DtSource = gvValue;
                this.gvRptAnalysis.DataTableBing();
            }
            else
            {
                DataTable gvValue = gvDetail.DtSource;
                string[] giftNos = selectGiftNo.Split(',');
                foreach (string giftNo in giftNos)
                {
                    gvValue.Rows[Convert.ToInt32(giftNo) - 1]["main_supcusts"] = supcust_no;
                    gvValue.Rows[Convert.ToInt32(giftNo) - 1]["main_supcust"] = supName;
                }
                this.gvDetail.DtSource = gvValue;
                this.gvDetail.DataTableBing();
            }
            // The selection is cleared after reassignment, as after a delete.
            hidGiftNo.Text = "";

        }
    }
    #endregion
    #endregion
}
