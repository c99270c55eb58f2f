/*
 * Edit page for a sheet that sets up a cumulative buy-quantity gift for VIP members. A scope of
 * items, brands or classes is chosen in the grid gvList, and the gift items are chosen in the grid
 * gvListSend. On first load, Page_Load fetches or creates the master record and decides whether
 * the page is editable. It then fills the header fields and builds both grids. Postback handlers
 * edit the rows in the grids' DtSource tables, which are kept in step with hidden text boxes that
 * the client script reads. btnSave_Click checks the header, packs both grids into one detail
 * table, and saves it with the master record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE;
using System.Data;
using EVMETOR.WebControl;

/// <summary>
/// Code-behind for the gift sheet editor; the master record lives in ViewState and the detail rows
/// live in each grid's DtSource table across postbacks.
/// </summary>
public class ProCode_Vip_VipCumalativeFullGiftSet : BasePage
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    /// <summary>
    /// A value of "1" makes a successful save close the parent window instead of showing the result
    /// message.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField HIsClose;
    protected global::System.Web.UI.WebControls.RadioButton rdoItem;
    protected global::System.Web.UI.WebControls.RadioButton rdoBrand;
    protected global::System.Web.UI.WebControls.RadioButton rdoCls;
    protected global::System.Web.UI.WebControls.TextBox txtPlanNo;
    protected global::System.Web.UI.WebControls.TextBox txtOperName;
    protected global::System.Web.UI.WebControls.TextBox txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtBuyQty;
    protected global::System.Web.UI.WebControls.TextBox txtGiftQty;
    protected global::System.Web.UI.WebControls.TextBox txtConfirmName;
    protected global::Controls_UCCalendar txtBeginAndEnd;
    protected global::System.Web.UI.WebControls.TextBox txtConfirmDate;
    protected global::Controls_UCBaseCode txtVipType;
    protected global::System.Web.UI.WebControls.TextBox txtStopName;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
    protected global::System.Web.UI.WebControls.TextBox txtStopDate;
    protected global::System.Web.UI.WebControls.TextBox txtBranchList;
    protected global::System.Web.UI.WebControls.Button btnNO;
    protected global::Controls_UCBaseCode txtPlusNo;
    protected global::System.Web.UI.WebControls.Image Image4;
    protected global::System.Web.UI.WebControls.ImageButton ImgGridMore;
    protected global::System.Web.UI.WebControls.Button ImgGridInsert;
    protected global::System.Web.UI.WebControls.Button ImgGridDelete;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.ImageButton ImgGridMoreSend;
    protected global::System.Web.UI.WebControls.Button ImgGridInsertSend;
    protected global::System.Web.UI.WebControls.Button ImgGridDeleteSend;
    protected global::EVMETOR.WebControl.GridViewEx gvList;
    protected global::EVMETOR.WebControl.GridViewEx gvListSend;
    protected global::System.Web.UI.WebControls.Label lbInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnSelectRow;
    protected global::System.Web.UI.WebControls.Button hidbtnSelects;
    protected global::System.Web.UI.WebControls.Button hidbtnResetDetail;
    protected global::System.Web.UI.WebControls.Button btnCloseSave;
    /// <summary>
    /// Codes picked in the client selector: item numbers are separated by commas, and brand or
    /// class codes by '|'; hidbtnSelects_Click reads them.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidtxtSelects;
    protected global::System.Web.UI.WebControls.TextBox hidtxtSelectsRowID;
    protected global::System.Web.UI.WebControls.TextBox hidtxtSelectsGvlistRowID;
    protected global::System.Web.UI.WebControls.TextBox hidtxtRuleNo;
    protected global::System.Web.UI.WebControls.TextBox hidtxtRangeFlag;
    protected global::System.Web.UI.WebControls.TextBox hidtxtIsModeChange;
    /// <summary>
    /// "2" makes OnPreRender show the detail tab; any other value shows the base-info tab.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidCurrentPage;
    protected global::System.Web.UI.WebControls.TextBox hidRightToUpdate;
    /// <summary>
    /// "1"/"0" flag, set whenever detail rows are edited or picked, and forced to "1" when the page
    /// is locked.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidDetailDataChange;
    protected global::System.Web.UI.WebControls.TextBox hidDetailDataExist;
    protected global::System.Web.UI.WebControls.TextBox hidBranchNoList;
    protected global::System.Web.UI.WebControls.TextBox hidCurMode;
    /// <summary>
    /// One-based index of the gvList row chosen for deletion; it is cleared after a successful
    /// delete.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidIsDeleteRow;
    protected global::System.Web.UI.WebControls.TextBox hidCurrSelectedRowId;
    protected global::System.Web.UI.WebControls.TextBox hidCurrSelectedSendRowId;
    protected global::System.Web.UI.WebControls.TextBox hidCurrSelectedbrandRowId;
    protected global::System.Web.UI.WebControls.TextBox hidCurrSelectedBClsRowId;
    /// <summary>
    /// Holds "1" when the selector is filling the gift grid; btnRowDelete_Click also reads it as
    /// the one-based gift row to delete.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidSelectItemOrSend;
    protected global::System.Web.UI.WebControls.TextBox hidSelectBrandOrCls;
    /// <summary>
    /// Set to "1" after a successful save and to "0" after a failed one.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox hidIsSave;
    /// <summary>
    /// Loads, checks and saves the master record with its detail rows.
    /// </summary>
    private RmVipCumalativeFullGiftBll _masterBll = new RmVipCumalativeFullGiftBll();
    /// <summary>
    /// Used for the per-branch item data grant check; its AlterMessage is shown when that check
    /// fails.
    /// </summary>
    private SheetManageBLL _SMBll = new SheetManageBLL();
    /// <summary>
    /// Receives the error text from DetailValid during a save.
    /// </summary>
    private string _msg = string.Empty;

    /// <summary>
    /// The sheet being edited, kept in ViewState so it survives postbacks; its type must therefore
    /// be serializable. Page_Load always sets it on first load, and later handlers assume it is not
    /// null.
    /// </summary>
    public t_rm_vipcumalativefullgift_master MasterModel
    {
        get
        {
            return ViewState["MasterModel"] as t_rm_vipcumalativefullgift_master;
        }
        set
        {
            ViewState["MasterModel"] = value;
        }
    }

    /// <summary>
    /// Backed by a hidden text box rather than ViewState, so the client script can read it; any
    /// text other than "1" reads as false.
    /// </summary>
    public bool IsDetailDataChange
    {
        set { hidDetailDataChange.Text = value ? "1" : "0"; }
        get
        {
            if (hidDetailDataChange.Text == "1")
            {
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Editing permission decided in Page_Load and stored as "1"/"0" in a hidden box; every
    /// row-edit handler checks it before changing a grid.
    /// </summary>
    public bool IsRightToUpdate
    {
        set { hidRightToUpdate.Text = value ? "1" : "0"; }
        get
        {
            if (hidRightToUpdate.Text == "1")
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True unless Page_Load stored "1", which it does only when a sheet_no came in the query
    /// string. GetDetailData appends a blank entry row only while this is true.
    /// </summary>
    public bool IsNew
    {
        get
        {
            return !(ViewState["IsNew"] == "1");
        }
    }

    /// <summary>
    /// All setup runs only on the first request; later postbacks rely on MasterModel in ViewState
    /// and on the grids' DtSource.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //分店
            txtBranchList.Attributes.Add("readonly", "readonly");
            // sheet_no selects an existing sheet; operType "2" means copy, and "3" enables the
            // approved-sheet lock below.
            string strSheetNo = Request.QueryString["sheet_no"];
            string strOperType = Request.QueryString["operType"];
            bool bBrowseOnly = false;
            // If GetMaster finds nothing, MasterModel stays null and the new-sheet branch below
            // runs, even though IsNew is already false.
            if (!String.IsNullOrEmpty(strSheetNo))
            {
                MasterModel = _masterBll.GetMaster(strSheetNo);
                ViewState["IsNew"] = "1";
            }

            // Defaults for a new sheet: item scope "I", unapproved, valid from today 00:00:00 to
            // 23:59:59 thirty days later, VIP type "Y", and zero quantities.
            if (MasterModel == null)
            {
                //新增单据范围标志默认选择商品类
                MasterModel = new t_rm_vipcumalativefullgift_master();
                MasterModel.sheet_no = string.Empty;
                MasterModel.range_flag = "I";
                MasterModel.approve_flag = "0";

                MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
                MasterModel.oper_date = DateTime.Now;
                MasterModel.oper_man = GVar.OperId;
                MasterModel.vip_type = "Y";
                MasterModel.buy_qty = 0;

                MasterModel.gift_qty = 0;
                MasterModel.oper_branch = GVar.LoginBranchNo; //操作分店设置为默认登录分店
            }
            else
            {
                //有数据的情况下。只有编辑权限的总部才可以进行编辑。
                if (!GVar.LoginBranchNo.Equals("0000"))//操作员为分店
                {
                    // Branch logins other than "0000" may only view sheets that another branch
                    // created; this sets bBrowseOnly and shows an info message.
                    if (MasterModel.oper_branch != GVar.LoginBranchNo)
                    {
                        //不能编辑
                        bBrowseOnly = true;
                        lbInfo.Text = "本会员累积买满赠单据涉及多个分店，必须由总部进行编辑，分店只有浏览权限！";
                    }
                }
            }

            // A stored sheet with a blank range_flag cannot be shown, so loading stops with an
            // exception.
            if (MasterModel.range_flag.Trim() == string.Empty)
            {
                throw new Exception("单据数据残缺！");
            }

            //单据已审批,状态控制
            if (((MasterModel.approve_flag == "1" || MasterModel.approve_flag == "2") && strOperType == "3") || (bBrowseOnly && strOperType != "2"))//从单据查询过来
            {
                // Locked when an approved sheet (flag "1" or "2") is opened with operType "3", or
                // when a browse-only sheet is opened for anything but copying. Example: a branch
                // opens another branch's sheet with operType "1", so bBrowseOnly is true and the
                // page is locked.
                IsRightToUpdate = false;
                gvList.IsEidt = false;
                gvListSend.IsEidt = false;
                // Marking the detail as changed while locked is done here on purpose: the flag is
                // only ever set, never read, on the server.
                IsDetailDataChange = true;
                txtOperDate.Enabled = false;
                txtMemo.Enabled = false;

                txtBeginAndEnd.ctlEnabled = false;
                txtVipType.ctlEnabled = false;
                txtBuyQty.Enabled = false;
                txtGiftQty.Enabled = false;
                btnNO.Enabled = false;
                txtPlusNo.ctlEnabled = false;
            }
            else
            {
                // Set before ResetPromoteDetail runs, because GetDetailData reads IsRightToUpdate
                // to decide whether to append a blank entry row.
                IsRightToUpdate = true;
                gvList.IsEidt = true;
                gvListSend.IsEidt = true;
                IsDetailDataChange = false;
            }

            // Fills the header first; ResetPromoteDetail then builds both grids from the stored
            // sheet_no and range_flag.
            ModelToBaseInfo(MasterModel);//加载主表信息
            ResetPromoteDetail(MasterModel.sheet_no, MasterModel.range_flag);
            // Repeats the lock after the grids are rebuilt, because ResetPromoteDetail replaced
            // the columns; sorting is turned off as well.
            if (!IsRightToUpdate)
            {
                gvList.IsEidt = false;
                gvList.AllowSorting = false;
                gvListSend.IsEidt = false;
                gvListSend.AllowSorting = false;
            }

            //复制
            if (IsRightToUpdate && strOperType == "2")
            {
                // The copy runs after the grids are loaded from the source sheet, so the copy
                // keeps those detail rows. With sheet_no emptied here, btnSave_Click will assign a
                // new number.
                MasterModel = CopySetControls(MasterModel);
                ModelToBaseInfo(MasterModel);//加载主表信息
            }

            // Client start-up script that prepares the fields and opens the base-info tab.
            string strScript = "initFileds();ShowMainDivByRadio('btnBaseInfo');initControls();";
            RegisterJs(strScript, this.Page);
        }
    }



    /// <summary>
    /// Runs on every request and pushes the server state into hidden fields for the client script:
    /// the trimmed range flag, the formatted sheet number, and whether any detail row exists.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        if (string.IsNullOrEmpty(MasterModel.range_flag))
        {
            hidtxtRangeFlag.Text = string.Empty;
        }
        else
        {
            hidtxtRangeFlag.Text = MasterModel.range_flag.Trim();
        }

        // Overwrites the raw sheet_no written by ModelToBaseInfo with the display form from
        // SIFunctions.FormatSheetNo.
        if (!string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            txtPlanNo.Text = SIFunctions.FormatSheetNo(MasterModel.sheet_no);
        }
        else
        {
            txtPlanNo.Text = string.Empty;
        }
        // hidDetailDataExist is "1" when gvList has at least one row with a non-empty item_no,
        // cls_no or brand_no, whichever of those columns the table has. Blank entry rows alone
        // give "0".
        bool bExists = false;
        if (gvList.DtSource != null)
        {
            if (gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Select(" item_no <> '' ").Length > 0)
            {
                bExists = true;
            }
            if (gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Select(" cls_no <> '' ").Length > 0)
            {
                bExists = true;
            }
            if (gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Select(" brand_no <> '' ").Length > 0)
            {
                bExists = true;
            }
        }
        hidDetailDataExist.Text = bExists ? "1" : "0";

        // Both branches use the same script key, so only one tab script is registered per
        // response.
        if (hidCurrentPage.Text == "2")
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnPromoteDetail');", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnBaseInfo');", true);
        }
        base.OnPreRender(e);
    }

    /// <summary>
    /// Copies master fields into the header controls; it always returns true.
    /// </summary>
    private bool ModelToBaseInfo(t_rm_vipcumalativefullgift_master master)
    {
        txtPlanNo.Text = master.sheet_no;
        txtMemo.Text = master.sheet_memo;
        //生效截至日期
        txtBeginAndEnd.Text = master.begin_date?.ToString("yyyy-MM-dd");
        txtBeginAndEnd.Text2 = master.end_date?.ToString("yyyy-MM-dd");

        // An empty VIP type is written back into the model as "Y" before it is shown; a null one
        // is shown as is.
        if (master.vip_type == string.Empty)
        {
            master.vip_type = "Y";
        }
        txtVipType.objNo.Text = master.vip_type;
        txtPlusNo.objNo.Text = master.plus_no;
        txtBranchList.Text = master.branch_list;
        // Quantities use the "N0" format, with no decimals and group separators; for example 1200
        // shows as "1,200" in cultures that use commas.
        txtBuyQty.Text = master.buy_qty?.ToString("N0");
        txtGiftQty.Text = master.gift_qty?.ToString("N0");
        txtOperName.Text = CommonBLL.GetOperName(master.oper_man);
        txtOperDate.Text = PubClass.FormatDate(master.oper_date);
        txtConfirmName.Text = CommonBLL.GetOperName(master.confirm_man);
        txtConfirmDate.Text = PubClass.FormatDate(master.confirm_date);
        txtStopName.Text = CommonBLL.GetOperName(master.stop_man);
        txtStopDate.Text = !master.stop_date.HasValue ? string.Empty : Convert.ToDateTime(master.stop_date).ToString("yyyy-MM-dd");

        // Reads the shared MasterModel rather than the parameter; every call here passes
        // MasterModel, so both are the same object. A flag such as "A" checks no radio.
        if (MasterModel.range_flag == "I")
        {
            rdoItem.Checked = true;
        }
        else if (MasterModel.range_flag == "B")
        {
            rdoBrand.Checked = true;
        }
        else if (MasterModel.range_flag == "C")
        {
            rdoCls.Checked = true;
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the columns of both grids and reloads their data from the DAL. Passing an empty
    /// planNo, as hidbtnResetDetail_Click does, loads no rows for a sheet.
    /// </summary>
    public void ResetPromoteDetail(string planNo, string rangeFlag)
    {
        // An empty rangeFlag gives no columns, so gvList is left as it was; flag "A" gives only
        // the row-number column.
        List<DataControlField> cols = GetGridViewColumns(rangeFlag);
        if (cols.Count > 0)
        {
            gvList.Columns.Clear();
            foreach (DataControlField col in cols)
            {
                gvList.Columns.Add(col);
            }

            ColumnsSetting.SetGeneralColunms(gvList);
            // With editing allowed on a new sheet, GetDetailData adds one defaulted blank row for
            // entry.
            DataTable dt = GetDetailData(planNo, rangeFlag, false);
            gvList.DtSource = dt;
            gvList.DataTableBing();
        }

        //赠送范围
        cols = GetGridSendViewColumns();
        if (cols.Count > 0)
        {
            gvListSend.Columns.Clear();
            foreach (DataControlField col in cols)
            {
                gvListSend.Columns.Add(col);
            }

            ColumnsSetting.SetGeneralColunms(gvListSend);
            DataTable dt = GetDetailData(planNo, rangeFlag, true);
            gvListSend.DtSource = dt;
            gvListSend.DataTableBing();
        }
    }


    /// <summary>
    /// 复制时控制相关控件
    /// </summary>
    private t_rm_vipcumalativefullgift_master CopySetControls(t_rm_vipcumalativefullgift_master MasterModel)
    {
        // Clears the approval, confirm and stop data and resets the dates and operator as for a
        // new sheet. The same object is changed in place and returned.
        MasterModel.sheet_no = string.Empty;
        MasterModel.approve_flag = "0";
        MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
        MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
        MasterModel.oper_date = DateTime.Now;
        MasterModel.oper_man = GVar.OperId;
        MasterModel.oper_branch = GVar.LoginBranchNo;   //操作分店
        MasterModel.confirm_man = "";
        MasterModel.confirm_date = null;
        MasterModel.stop_man = "";
        MasterModel.stop_date = null;

        return MasterModel;
    }

    #region 获取明细表控件

    /// <summary>
    /// 获取明细表控件
    /// </summary>
    /// <param name="ruleRange">范围标志</param>
    private List<DataControlField> GetGridViewColumns(string ruleRange)
    {
        // The list is the column layout for gvList: row number first, then the code and name pair
        // for the scope.
        List<DataControlField> cols = new List<DataControlField>();
        // An empty flag returns no columns, which tells ResetPromoteDetail to leave gvList
        // unchanged.
        if (string.IsNullOrEmpty(ruleRange))
        {
            return cols;
        }
        #region "单据范围标志组合 "

        //序列 列名，Header文本，宽度，列类型，列格式，是否显示 

        TemplateFieldEx col1 = new TemplateFieldEx();
        // ColFlag 1 marks the row-number template column that ColumnsSetting and the grid control
        // use.
        col1.ColName = "row_number";
        col1.HeaderText = "行号";
        col1.ColFlag = 1;
        col1.HeaderStyle.Width = Unit.Pixel(35);
        cols.Add(col1);

        EditCellField col2 = new EditCellField();
        col2.ColName = "item_no";
        col2.DataField = "item_no";
        col2.HeaderText = "货号";
        col2.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx col4 = new BoundFieldEx();
        col4.ColName = "item_name";
        col4.DataField = "item_name";
        col4.HeaderText = "品名";
        col4.HeaderStyle.Width = Unit.Pixel(130);

        BoundFieldEx col5 = new BoundFieldEx();
        col5.ColName = "sale_price";
        col5.DataField = "sale_price";
        col5.HeaderText = "零售价";
        col5.HeaderStyle.Width = Unit.Pixel(90);
        col5.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        col5.GlobalFormat = GlobalFormatType.销售金额;
        col5.PriceGrant = PriceGrantType.POS抹零;

        BoundFieldEx col6 = new BoundFieldEx();
        col6.ColName = "in_price";
        col6.DataField = "in_price";
        col6.HeaderText = "进价";
        col6.HeaderStyle.Width = Unit.Pixel(90);
        col6.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        col6.GlobalFormat = GlobalFormatType.销售金额;
        col6.PriceGrant = PriceGrantType.单价;

        EditCellField col7 = new EditCellField();
        col7.ColName = "brand_no";
        col7.DataField = "brand_no";
        col7.HeaderText = "品牌编码";
        col7.HeaderStyle.Width = Unit.Pixel(90);
        col7.ByteCount = 6;

        BoundFieldEx col8 = new BoundFieldEx();
        col8.ColName = "brand_name";
        col8.DataField = "brand_name";
        col8.HeaderText = "品牌名称";
        col8.HeaderStyle.Width = Unit.Pixel(130);

        EditCellField col10 = new EditCellField();
        col10.ColName = "cls_no";
        col10.DataField = "cls_no";
        col10.HeaderText = "类别编码";
        col10.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx col11 = new BoundFieldEx();
        col11.ColName = "cls_name";
        col11.DataField = "cls_name";
        col11.HeaderText = "类别名称";
        col11.HeaderStyle.Width = Unit.Pixel(130);

        EditCellField col13 = new EditCellField();
        col13.ColName = "var_value";
        col13.DataField = "var_value";
        col13.HeaderText = "是否属于赠送范围";
        col13.HeaderStyle.Width = Unit.Pixel(130);
        col13.GlobalFormat = GlobalFormatType.文本;

        // The flag is compared in upper case: "B" adds brand code and name, "C" adds class code
        // and name, and "I" adds item number and name. "A" and unknown flags keep only the row
        // number.
        switch (ruleRange.ToUpper())
        {
            case "A":

                break;
            case "B":
                //序列 列名，Header文本，宽度，列类型，列格式，是否显示 
                cols.Add(col7);
                cols.Add(col8);
                break;
            case "C":
                //序列 列名，Header文本，宽度，列类型，列格式，是否显示 
                cols.Add(col10);
                cols.Add(col11);
                break;
            case "I":
                //序列 列名，Header文本，宽度，列类型，列格式，是否显示 
                cols.Add(col2);
                cols.Add(col4);
                break;
        }

        #endregion
        return cols;
    }

    /// <summary>
    /// 明细赠送范围
    /// </summary>
    private List<DataControlField> GetGridSendViewColumns()
    {
        // The gift grid always uses row number, item number and item name, whatever the scope.
        List<DataControlField> cols = new List<DataControlField>();

        #region 赠送
        TemplateFieldEx col21 = new TemplateFieldEx();
        col21.ColName = "row_number";
        col21.HeaderText = "行号";
        col21.ColFlag = 1;
        col21.HeaderStyle.Width = Unit.Pixel(35);
        cols.Add(col21);

        EditCellField col23 = new EditCellField();
        col23.ColName = "item_no";
        col23.DataField = "item_no";
        col23.HeaderText = "货号";
        col23.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx col24 = new BoundFieldEx();
        col24.ColName = "item_name";
        col24.DataField = "item_name";
        col24.HeaderText = "品名";
        col24.HeaderStyle.Width = Unit.Pixel(130);

        cols.Add(col23);
        cols.Add(col24);
        #endregion

        return cols;
    }

    /// <summary>
    /// 获取指定单据的指定范围主题信息
    /// </summary>
    /// <param name="sheetNo">单据号码</param>
    /// <param name="rangeFlag">范围标志</param>
    public DataTable GetDetailData(string sheetNo, string rangeFlag, bool iSend)
    {
        // iSend picks the gift rows (true) or the scope rows (false) for this sheet and flag from
        // the DAL.
        DataTable dataSource = _masterBll.GetDetail(sheetNo, rangeFlag, iSend);
        // A blank row is added only while editing is allowed and IsNew holds, so a loaded sheet
        // shows just its stored rows.
        if (IsRightToUpdate && IsNew)
        {
            dataSource.Rows.Add(SetColNumber(dataSource.NewRow()));
        }

        return dataSource;
    }

    /// <summary>
    /// 设置行数据中数值类型列的缺省值，值为0
    /// </summary>
    public DataRow SetColNumber(DataRow row)
    {
        // Candidate numeric columns; only those present in the row's table are filled.
        List<string> numberCols = new List<string>();
        //金额列
        numberCols.Add("full_amt");
        //数量列
        numberCols.Add("full_qty");
        //金额列
        numberCols.Add("send_amt");
        //金额列
        numberCols.Add("reduce_amt");
        //促销价
        numberCols.Add("spec_price");
        //金额列
        numberCols.Add("add_amt");
        //数量列
        numberCols.Add("limit_qty");
        //数量列
        numberCols.Add("vip_num");
        //数量列
        numberCols.Add("qty");

        // Each name is matched by substring in the order amt, qty, price, num, and the first match
        // picks the format. For example "vip_num" matches only "num" and gets the amount format,
        // and "spec_price" gets the price format.
        foreach (string col in numberCols)
        {
            if (row.Table.Columns.Contains(col))
            {
                // Stores zero as formatted text, so the grid shows it in the configured format.
                if (col.Contains("amt"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
                else if (col.Contains("qty"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                }
                else if (col.Contains("price"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                }
                else if (col.Contains("num"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
            }

            // Any row in a table with var_value gets "1", whatever other columns exist.
            if (row.Table.Columns.Contains("var_value"))
            {
                row["var_value"] = "1";
            }
        }

        return row;
    }
    #endregion

    #region 两按钮

    /// <summary>
    /// 类型切换的时候，弹出询问框，是否刷新明细内容。确认后刷新，取消后类型回复到之前的范围。
    /// </summary>
    protected void hidbtnResetDetail_Click(object sender, EventArgs e)
    {
        //清空明细数据
        string rangeFlag = "A";
        // Takes the new scope from the radios, or "A" if none is checked; the client runs this
        // only after the user agrees to clear the detail.
        if (rdoItem.Checked)
        {
            rangeFlag = "I";
        }
        else if (rdoCls.Checked)
        {
            rangeFlag = "C";
        }
        else if (rdoBrand.Checked)

        {
            rangeFlag = "B";
        }
        // Empty sheet number: the detail grids are rebuilt with no stored rows for the new scope.
        ResetPromoteDetail(string.Empty, rangeFlag);

        IsDetailDataChange = false;
        // The model's flag is updated after the grids are rebuilt, so later handlers such as
        // hidbtnSelects_Click and gvList_CellEdit branch on the new scope.
        MasterModel.range_flag = rangeFlag;
        hidCurrentPage.Text = "2";
    }

    /// <summary>
    /// 增加明细单据行
    /// </summary>
    protected void btnRowAdd_Click(object sender, EventArgs e)
    {
        // Both add buttons share this handler; CommandName names the grid to grow.
        Button btn = sender as Button;
        if (btn.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                // Refuses to add a row while the last row is still blank.
                if (!IsAdd("gvList"))
                {
                    Alert("已存在空行！", this.Page);
                    return;
                }
                //增加一行新数据,赋默认值
                DataRow row = SetColNumber(gvList.DtSource.NewRow());
                gvList.DtSource.Rows.Add(row);
                gvList.DataTableBing();
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
            }
        }
        else if (btn.CommandName == "gvListSend")
        {
            if (IsRightToUpdate)
            {
                if (!IsAdd("gvListSend"))
                {
                    Alert("已存在空行！", this.Page);
                    return;
                }
                //增加一行新数据,赋默认值
                DataRow row = SetColNumber(gvListSend.DtSource.NewRow());
                gvListSend.DtSource.Rows.Add(row);
                gvListSend.DataTableBing();
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
            }
        }
    }

    /// <summary>
    /// Returns false when the last row of the named grid looks unfilled; an empty grid or an
    /// unknown name returns true.
    /// </summary>
    private bool IsAdd(string lable)
    {
        // Only the first of these columns that exists in the table is checked, because the loop
        // breaks after it. For example, in a brand grid, cls_no and item_no are missing, so
        // brand_no decides.
        string[] addItems = { "cls_no", "item_no", "brand_no", "full_amt", "var_value" };
        DataRow row = null;

        if (lable.ToLower().Equals("gvlist") && gvList.DtSource.Rows.Count > 0) row = gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1];
        if (lable.ToLower().Equals("gvlistsend") && gvListSend.DtSource.Rows.Count > 0) row = gvListSend.DtSource.Rows[gvListSend.DtSource.Rows.Count - 1];
        if (row == null) return true;


        // A zero or unparsable full_amt or var_value counts as blank; other columns count as blank
        // when the trimmed text is empty.
        foreach (string addItem in addItems)
        {
            int pos = row.Table.Columns.IndexOf(addItem);
            if (pos >= 0)
            {
                string cellValue = row[pos].ToString().Trim();
                if ((addItem == "full_amt") && SIString.TryDec(cellValue) == 0)
                {
                    return false;
                }
                else if (addItem == "full_qty")
                {
                    if (SIString.TryDec(cellValue) == 0)
                    {
                        return false;
                    }
                }
                else if (addItem == "var_value")
                {
                    if (SIString.TryDec(cellValue) == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(cellValue))
                    {
                        return false;
                    }
                }
                // Stops after the first column that exists; when none of the listed columns
                // exists, the row counts as filled.
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// 删除明细单据行
    /// </summary>
    protected void btnRowDelete_Click(object sender, EventArgs e)
    {
        // Both delete buttons share this handler, and CommandName selects the grid.
        Button btn = sender as Button;
        if (btn.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                // The hidden value is one-based, so an empty or invalid value gives a negative
                // index and a prompt. For example, "3" removes row index 2.
                int ivalue = SIString.TryInt(hidIsDeleteRow.Text) - 1;
                if (ivalue < 0)
                {
                    Alert("请先选择要删除的行!", this.Page);
                    return;
                }
                else if (gvList.DtSource.Rows.Count == 1)
                {
                    Alert("最后一行不能刪除!", this.Page);
                    return;
                }
                else
                {
                    if (gvList.DtSource.Rows.Count > ivalue)
                    {
                        gvList.DtSource.Rows.RemoveAt(ivalue);
                        gvList.DataTableBing();
                        hidIsDeleteRow.Text = string.Empty;
                    }
                }
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
            }
        }
        else if (btn.CommandName == "gvListSend")
        {
            if (IsRightToUpdate)
            {
                // The gift grid takes its one-based row from hidSelectItemOrSend and has no
                // last-row guard.
                int ivalue = SIString.TryInt(hidSelectItemOrSend.Text) - 1;
                if (ivalue < 0)
                {
                    Alert("请先选择要删除的行!", this.Page);
                    return;
                }
                else
                {
                    if (gvListSend.DtSource.Rows.Count > ivalue)
                    {
                        gvListSend.DtSource.Rows.RemoveAt(ivalue);
                        gvListSend.DataTableBing();
                        hidSelectItemOrSend.Text = string.Empty;
                    }
                }
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
            }
        }
    }

    /// <summary>
    /// 明细选择(隐藏按钮处理)
    /// </summary>
    protected void hidbtnSelects_Click(object sender, EventArgs e)
    {
        // An empty selection returns at once, before the permission check.
        string strs = hidtxtSelects.Text.Trim();
        if (strs == string.Empty)
        {
            return;
        }
        // Comma split for item numbers; the brand and class paths split again on '|'.
        string[] selectList = strs.Split(',');

        if (!IsRightToUpdate)
        {
            Alert("当前状态下不能编辑明细！", this.Page);
            return;
        }

        #region 选择明细商品

        BDItemInfoBll bDItemInfoBll = new BDItemInfoBll();
        // "1" routes the picked items to the gift grid; anything else goes to gvList, depending on
        // the current range flag.
        if (hidSelectItemOrSend.Text == "1")//赠送范围
        {
            if (gvListSend.DtSource == null)
            {
                return;
            }
            // Drops a trailing blank row first, so new rows are added straight after the filled
            // rows, and a fresh blank row is appended at the end.
            if (selectList.Length > 0 && gvListSend.DtSource.Rows.Count > 0)
            {
                if (SIString.TryStr(gvListSend.DtSource.Rows[gvListSend.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                {
                    gvListSend.DtSource.Rows.RemoveAt(gvListSend.DtSource.Rows.Count - 1);
                }
            }

            foreach (string item_no in selectList)
            {
                if (!string.IsNullOrEmpty(item_no))
                {
                    // Items for which GetItemStatusN returns true are skipped; items already in
                    // the grid are skipped through the Select lookup, so repeats never create
                    // duplicate rows.
                    if (!bDItemInfoBll.GetItemStatusN(item_no))
                    {
                        DataRow[] orgRow = gvListSend.DtSource.Select(" item_no = '" + item_no.Trim() + "'");
                        if (orgRow.Length <= 0)
                        {

                            DataRow row = gvListSend.DtSource.NewRow();

                            row["item_no"] = item_no;
                            // Item details are looked up for the first branch in the '|' list; for
                            // example "0001|0002" uses "0001".
                            string branchNo = txtBranchList.Text.Split('|')[0];
                            DataRow dr = bDItemInfoBll.GetItemInfoForPromote(item_no, branchNo);//获取行数据
                            if (dr != null)
                            {
                                row["item_name"] = dr["item_name"];
                            }
                            SetColNumber(row);
                            gvListSend.DtSource.Rows.Add(row);
                        }
                    }
                }
            }
            // Adds a new blank entry row after the selection, as long as the grid has any rows.
            if (selectList.Length > 0 && gvListSend.DtSource.Rows.Count > 0)
            {
                gvListSend.DtSource.Rows.Add(gvListSend.DtSource.NewRow());
            }

            gvListSend.DataTableBing();
        }
        else
        {
            if (gvList.DtSource == null)
            {
                return;
            }

            // The scope rows follow MasterModel.range_flag; for "A" nothing is added, but the grid
            // is still rebound.
            if (MasterModel.range_flag == "I")
            {
                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }

                foreach (string item_no in selectList)
                {
                    if (!string.IsNullOrEmpty(item_no))
                    {
                        if (!bDItemInfoBll.GetItemStatusN(item_no))
                        {
                            DataRow[] orgRow = gvList.DtSource.Select(" item_no = '" + item_no.Trim() + "'");
                            if (orgRow.Length <= 0)
                            {

                                DataRow row = gvList.DtSource.NewRow();

                                row["item_no"] = item_no;
                                string branchNo = txtBranchList.Text.Split('|')[0];
                                DataRow dr = bDItemInfoBll.GetItemInfoForPromote(item_no, branchNo);//获取行数据
                                if (dr != null)
                                {
                                    row["item_name"] = dr["item_name"];
                                    row["sale_price"] = Convert.ToDecimal(dr["sale_price"]).ToString(GVar.PriceFormat);
                                    row["in_price"] = Convert.ToDecimal(dr["price"]).ToString(GVar.PriceFormat);
                                }
                                SetColNumber(row);
                                gvList.DtSource.Rows.Add(row);
                            }
                        }
                    }
                }

                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
            else if (MasterModel.range_flag == "B")
            {
                // Brand codes arrive separated by '|', so the selection is split again.
                selectList = strs.Split('|');
                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["brand_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }
                foreach (string brand_no in selectList)
                {
                    if (!string.IsNullOrEmpty(brand_no))
                    {
                        DataRow[] orgRow = gvList.DtSource.Select(" brand_no = '" + brand_no.Trim() + "'");
                        if (orgRow.Length <= 0)
                        {
                            DataRow row = gvList.DtSource.NewRow();
                            row["brand_no"] = brand_no;

                            string branchNo = txtBranchList.Text.Split('|')[0];
                            BDItemBrandBll brandBll = new BDItemBrandBll();
                            DataTable brandInfo = brandBll.getBrandInfo(brand_no);
                            if (brandInfo != null && brandInfo.Rows.Count > 0)//获取行数据
                            {
                                row["brand_name"] = brandInfo.Rows[0]["item_brandname"];
                            }
                            SetColNumber(row);
                            gvList.DtSource.Rows.Add(row);
                        }
                    }
                }
                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
            else if (MasterModel.range_flag == "C")
            {
                selectList = strs.Split('|');
                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["cls_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }
                foreach (string cls_no in selectList)
                {
                    if (!string.IsNullOrEmpty(cls_no))
                    {
                        DataRow[] orgRow = gvList.DtSource.Select(" cls_no = '" + cls_no.Trim() + "'");
                        if (orgRow.Length <= 0)
                        {
                            DataRow row = gvList.DtSource.NewRow();
                            row["cls_no"] = cls_no;

                            string branchNo = txtBranchList.Text.Split('|')[0];
                            BDItemClsBll clsBll = new BDItemClsBll();
                            DataTable clsInfo = clsBll.GetClsInfo(cls_no);
                            if (clsInfo != null && clsInfo.Rows.Count > 0)//获取行数据
                            {
                                row["cls_name"] = clsInfo.Rows[0]["item_clsname"];
                            }
                            SetColNumber(row);
                            gvList.DtSource.Rows.Add(row);
                        }
                    }
                }
                if (selectList.Length > 0 && gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
            gvList.DataTableBing();
        }

        #endregion

        // Marks the detail as changed, resets the brand/class selector flag, and keeps the detail
        // tab open after the postback.
        IsDetailDataChange = true;
        hidSelectBrandOrCls.Text = "0";
        hidCurrentPage.Text = "2";
    }

    #endregion

    /// <summary>
    /// 获取gv_list中的最大行标号
    /// </summary>
    protected int Get_gvlistCol()
    {
        // Returns the largest positive row_id in gvList, or 0 when there are no rows, no row_id
        // column, or no positive values.
        if (gvList.DtSource.Rows.Count > 0)
        {
            int num = 0;
            int maxnum = 0;
            string S1 = "row_id";
            foreach (DataRow dr in gvList.DtSource.Rows)
            {
                int col = dr.Table.Columns.IndexOf(S1);
                if (col >= 0)
                {
                    string dataS = dr[col].ToString().Trim();
                    num = SIString.TryInt(dataS);
                    if (num > maxnum) { maxnum = num; }
                }
            }

            if (maxnum > 0) { return maxnum; } else { return 0; }
        }
        return 0;
    }

    #region 保存按钮
    /// <summary>
    /// Checks the header in order (dates, VIP type, branches, buy quantity), then the detail, then
    /// packs both grids into one table and saves. Each failure alerts the user and returns without
    /// saving.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DateTime fromDate = System.DateTime.Now;
        DateTime toDate = System.DateTime.Now;
        if (!System.DateTime.TryParse(txtBeginAndEnd.Text, out fromDate))
        {
            Alert("有效开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!System.DateTime.TryParse(txtBeginAndEnd.Text2, out toDate))
        {
            Alert("有效结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (fromDate > toDate)
        {
            Alert("有效开始日期不能大于有效结束日期,请重新输入！", this.Page);
            return;
        }
        // The end date must not be before today; only the date part from the control is compared.
        if (Convert.ToDateTime(txtBeginAndEnd.Text2.Trim()) < DateTime.Today)
        {
            Alert("有效结束日期必须是今天或今天之后,请重新输入！", this.Page);
            return;
        }
        if (txtVipType.objNo.Text.Trim() == string.Empty)
        {
            Alert("会员等级不能为空！", this.Page);
            return;
        }
        // "ALL" and "N" are refused; "Y" is accepted without a lookup, and any other code must
        // exist in RMVipTypeBll.
        if (txtVipType.objNo.Text.Trim().ToUpper() == "ALL" || txtVipType.objNo.Text.Trim().ToUpper() == "N")
        {
            Alert("所选会员等级不能为不做限制、非会员，只能为具体会员等级或所有会员！请重新输入", this.Page);
            return;
        }

        if (txtVipType.objNo.Text.Trim().ToUpper() != "ALL" && txtVipType.objNo.Text.Trim().ToUpper() != "N" && txtVipType.objNo.Text.Trim().ToUpper() != "Y")
        {
            RMVipTypeBll rmvipbll = new RMVipTypeBll();
            if (!rmvipbll.Exists(txtVipType.objNo.Text.Trim()))
            {
                Alert("输入会员等级不存在！请重新输入", this.Page);
                return;
            }
        }
        if (txtBranchList.Text.Trim() == string.Empty)
        {
            Alert("分店选择不能为空！", this.Page);
            return;
        }
        if (txtBuyQty.Text.Trim() == "")
        {
            Alert("买满数量不能为空！", this.Page);
            return;
        }
        else
        {
            // Convert.ToDecimal throws on text that is not numeric; blank text is handled above.
            if (Convert.ToDecimal(txtBuyQty.Text.Trim()) <= 0)
            {
                Alert("买满数量需大于零！", this.Page);
                return;
            }
        }

        //明细数据校验
        hidCurrentPage.Text = "2";
        // Opens the detail tab before the detail check, so any alert is shown over the detail
        // grid.
        if (!DetailValid(ref _msg))
        {
            Alert(_msg, this.Page);
            return;
        }

        // Writes the header into MasterModel before the detail is packed; a later failure leaves
        // those changes in ViewState.
        BaseInfoToModel(MasterModel);
        // Gets a detail table with the right columns and clears it, so it starts empty and
        // receives rows from both grids.
        DataTable dt = _masterBll.GetDetail(string.Empty);
        dt.Rows.Clear();
        #region  封装累积买满范围明细数据

        string varCode = string.Empty;
        int iNum = 0;
        //赠送数量商品集合
        //明细行
        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            //根据范围标志 赋明细信息
            DataRow detailRow = gvList.DtSource.Rows[i];
            // Only one of brand_no, cls_no or item_no exists for a given scope, so each row adds
            // at most one var_code. A blank code skips the row.
            if (gvList.DtSource.Columns.Contains("brand_no"))
            {
                varCode = SIString.TryStr(detailRow["brand_no"]).Trim();

                if (varCode == string.Empty)
                {
                    continue;
                }

                DataRow dataRow = dt.NewRow();
                dataRow["var_code"] = varCode;
                // var_value "0" marks a scope row; gift rows below use "2" in the same table.
                dataRow["var_value"] = "0";
                dt.Rows.Add(dataRow);
            }

            if (gvList.DtSource.Columns.Contains("cls_no"))
            {
                varCode = SIString.TryStr(detailRow["cls_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                DataRow dataRow = dt.NewRow();
                dataRow["var_code"] = varCode;
                dataRow["var_value"] = "0";
                dt.Rows.Add(dataRow);
            }

            if (gvList.DtSource.Columns.Contains("item_no"))
            {
                varCode = SIString.TryStr(detailRow["item_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                DataRow dataRow = dt.NewRow();
                dataRow["var_code"] = varCode;
                dataRow["var_value"] = "0";
                dt.Rows.Add(dataRow);
            }

        }

        // At least one scope row is required; this mirrors DetailValid.
        if (dt.Rows.Count <= 0)
        {
            Alert("累积买满范围明细数据不能为空！", this.Page);
            return;
        }

        //明细行
        for (int i = 0; i < gvListSend.DtSource.Rows.Count; i++)
        {
            //根据范围标志 赋明细信息
            DataRow detailRow = gvListSend.DtSource.Rows[i];
            if (gvListSend.DtSource.Columns.Contains("item_no"))
            {
                varCode = SIString.TryStr(detailRow["item_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                DataRow dataRow = dt.NewRow();
                dataRow["var_code"] = varCode;
                // iNum counts the gift items, which the two rules below use.
                dataRow["var_value"] = "2";
                dt.Rows.Add(dataRow);
                iNum = iNum + 1;
            }
        }

        // A gift quantity above zero is required when no plus_no is set or when gift items exist.
        if (txtPlusNo.objNo.Text.Trim() == string.Empty || iNum > 0)
        {
            if (txtGiftQty.Text.Trim() == "")
            {
                Alert("赠送数量项不能为空！", this.Page);
                return;
            }
            else
            {
                if (Convert.ToDecimal(txtGiftQty.Text.Trim()) <= 0)
                {
                    Alert("赠送数量需大于零！", this.Page);
                    return;
                }
            }
        }

        // Gift items are required when no plus_no is set or a gift quantity above zero is given.
        // Example: plus_no set, gift quantity blank and no gift items passes both rules; plus_no
        // blank needs both a quantity and items.
        if (txtPlusNo.objNo.Text.Trim() == string.Empty || (txtGiftQty.Text.Trim() != "" && Convert.ToDecimal(txtGiftQty.Text.Trim()) > 0))
        {
            if (iNum <= 0)
            {
                Alert("赠送商品范围明细数据不能为空！", this.Page);
                return;
            }
        }
        #endregion

        //新增
        if (string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            // A new sheet gets its number only now, after all checks have passed, using the "LJ"
            // prefix.
            MasterModel.sheet_no = PubClass.GetSheetNo("LJ");
        }

        string msg = "";
        // Any message from CheckData stops the save.
        _masterBll.CheckData(MasterModel, dt, ref msg);
        if (msg != "")
        {
            Alert(msg, this.Page);
            return;
        }

        string resultMsg = string.Empty;
        // On success, both grids are reloaded from storage, so blank entry rows disappear and the
        // stored rows are shown.
        if (_masterBll.SavaData(MasterModel, dt, ref resultMsg))
        {
            hidIsSave.Text = "1";
            DataTable dtNew = _masterBll.GetDetail(MasterModel.sheet_no, MasterModel.range_flag, false);
            gvList.DtSource = dtNew;
            gvList.DataTableBing();

            DataTable dataSource = _masterBll.GetDetail(MasterModel.sheet_no, MasterModel.range_flag, true);
            gvListSend.DtSource = dataSource;
            gvListSend.DataTableBing();

            // Closes the parent window when HIsClose is "1"; otherwise the result message is
            // shown.
            if (HIsClose.Value.Equals("1"))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "close", "parent.close();", true);
            }
            else
            {
                Alert(resultMsg, this.Page);
            }
        }
        else
        {
            hidIsSave.Text = "0";
            Alert(resultMsg, this.Page);
        }

    }

    /// <summary>
    /// Passes when at least one gvList row has a non-empty code in the scope's code column, which
    /// must be paired with its name column; otherwise it sets retMsg and returns false.
    /// </summary>
    public bool DetailValid(ref string retMsg)
    {
        retMsg = string.Empty;
        string varCode = string.Empty;
        string varName = string.Empty;
        string cracking_flag = string.Empty;
        string ErrMsg = string.Empty;
        int iNum = 0;
        //明细行
        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            // ErrMsg builds a row-level prefix, but only the overall count decides the result.
            DataRow detailRow = gvList.DtSource.Rows[i];
            ErrMsg = "第" + (i + 1).ToString() + "行中，";

            //根据范围标志 赋明细信息
            if (gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Columns.Contains("brand_name"))
            {
                if (SIString.TryStr(detailRow["brand_no"]).Trim() == string.Empty)
                {
                    continue;
                }

                ErrMsg += "品牌[" + SIString.TryStr(detailRow["brand_name"]).Trim() + "]的";
                iNum = iNum + 1;
            }

            if (gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Columns.Contains("cls_name"))
            {
                if (SIString.TryStr(detailRow["cls_no"]).Trim() == string.Empty)
                {
                    continue;
                }
                ErrMsg += "类别[" + SIString.TryStr(detailRow["cls_name"]).Trim() + "]的";
                iNum = iNum + 1;
            }

            if (gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Columns.Contains("item_name"))
            {
                if (SIString.TryStr(detailRow["item_no"]).Trim() == string.Empty)
                {
                    continue;
                }
                ErrMsg += "商品[" + SIString.TryStr(detailRow["item_name"]).Trim() + "]的";
                iNum = iNum + 1;
            }

        }

        // An all-blank grid, such as one holding only the default entry row, fails here.
        if (iNum == 0)
        {
            retMsg = "累积买满范围明细数据不能为空！";
            return false;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Reverse of ModelToBaseInfo; it relies on btnSave_Click having checked the dates and buy
    /// quantity first.
    /// </summary>
    private bool BaseInfoToModel(t_rm_vipcumalativefullgift_master master)
    {
        master.sheet_memo = txtMemo.Text.Trim();
        //生效截至日期
        master.begin_date = Convert.ToDateTime(txtBeginAndEnd.Text);
        // The end date gets 23:59:59 so the whole last day is included, matching the new-sheet
        // default.
        master.end_date = Convert.ToDateTime(txtBeginAndEnd.Text2 + " 23:59:59");
        master.vip_type = txtVipType.objNo.Text;
        master.branch_list = txtBranchList.Text;
        master.buy_qty = Convert.ToDecimal(txtBuyQty.Text);
        // The gift quantity may be blank, so it goes through SIString.TryDec instead of
        // Convert.ToDecimal.
        master.gift_qty = SIString.TryDec(txtGiftQty.Text);
        master.plus_no = txtPlusNo.objNo.Text.Trim();

        // When no radio is checked, the model keeps its existing flag.
        if (rdoBrand.Checked)
        {
            master.range_flag = "B";
        }
        else if (rdoCls.Checked)
        {
            master.range_flag = "C";
        }
        else if (rdoItem.Checked)
        {
            master.range_flag = "I";
        }

        return true;
    }
    #region 重新绑定
    /// <summary>
    /// 商品范围的明细编辑
    /// </summary>
    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Any cell edit in gvList marks the detail as changed before validation runs.
        IsDetailDataChange = true;
        // Item scope: the typed value is treated as a barcode and resolved to an item number
        // before the checks run.
        if (MasterModel.range_flag == "I" && e.ColumnName == "item_no")
        {
            string item_no = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
            if (string.IsNullOrEmpty(item_no))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            //根据条码查货号
            BDItemInfoBll bDItemInfoBll = new BDItemInfoBll();
            SheetManageBLL sheetManageBLL = new SheetManageBLL();
            // An unresolved code shows a delayed client alert, moves focus back, and clears the
            // row instead of cancelling the edit.
            item_no = sheetManageBLL.GetItemNoByBar(item_no);
            if (string.IsNullOrEmpty(item_no))
            {
                RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(e.CurrentRow["item_no"]).Trim()) + "]不存在！');focusBack(2);},200);", this.Page);
                e.CurrentRow["item_no"] = string.Empty;
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            string branchNo = txtBranchList.Text.Split('|')[0];//校验分店明细信息

            //表内货号重复性验证，不允许重复，选择已经存在的，则给出提示。
            DataRow[] orgRow = gvList.DtSource.Select(" trim(item_no) = '" + item_no.Trim() + "'");
            // The edited row can itself match, so only more than one match counts as a duplicate.
            if (orgRow.Length > 1)
            {
                Alert("页面已经存在[" + item_no.Trim() + "]商品，请重新输入！", this.Page);
                e.Cancel = true;
                return;
            }

            // Every selected branch must pass the data grant check (type "JF") and must not have
            // the item discontinued; the first failure cancels the edit.
            string[] branchNoGroup = txtBranchList.Text.Split('|');
            foreach (string branch in branchNoGroup)
            {
                if (!_SMBll.GetItemDataGrantBranch(item_no,
                                                   GVar.ItemClsDataGrant,
                                                   GVar.ItemBrandDataGrant,
                                                   GVar.DataGrantType,
                                                   branch,
                                                   "JF"))
                {
                    Alert(_SMBll.AlterMessage, this.Page);
                    e.Cancel = true;
                    return;
                }

                if (bDItemInfoBll.GetItemStatusByBranch(item_no, branch))
                {
                    Alert("该商品在所选分店[" + branch + "]中已淘汰或停售！", this.Page);
                    e.Cancel = true;
                    return;
                }
            }

            if (!bDItemInfoBll.Exists(item_no))
            {
                Alert("该商品不存在！", this.Page);
                e.Cancel = true;
                return;
            }

            //获取对应的行数据
            BDItemInfoBll dcItemInfoService = new BDItemInfoBll();
            DataRow dr = dcItemInfoService.GetItemInfoForPromote(item_no, branchNo);
            if (dr != null)
            {
                // Fields are filled only when GetItemInfoForPromote returns a row, and the stored
                // item number is upper-cased.
                e.CurrentRow["item_no"] = item_no.ToUpper().Trim();//商品编码转换成大写
                e.CurrentRow["item_name"] = dr["item_name"];
                e.CurrentRow["sale_price"] = Convert.ToDecimal(dr["sale_price"]).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(dr["price"]).ToString(GVar.PriceFormat);
            }
            SetColNumber(e.CurrentRow);
        }

        // Brand scope, checked on every column edit: an empty code clears the name, and an
        // existing code fills brand_name from item_brandname.
        if (MasterModel.range_flag == "B")
        {
            string brand_no = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();

            if (brand_no == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            DataRow[] orgRow = null;
            //表内货号重复性验证，不允许重复，选择已经存在的，则给出提示。
            orgRow = gvList.DtSource.Select("trim(brand_no) = '" + brand_no + "'"); ;

            // Cancels the edit when the same trimmed brand code already appears on another row.
            if (orgRow.Length > 1)
            {
                Alert("页面已经存在[" + brand_no.Trim() + "]品牌，请重新输入！", this.Page);
                e.Cancel = true;
                return;
            }

            //不存在
            BDItemBrandBll dcItembrandService = new BDItemBrandBll();
            // An unknown brand clears the row and returns without cancelling, so no blank row is
            // appended.
            if (!dcItembrandService.Exists(brand_no))
            {
                Alert("该品牌不存在！", this.Page);
                e.CurrentRow["brand_no"] = string.Empty;
                e.CurrentRow["brand_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                return;
            }

            DataTable brandInfo = dcItembrandService.getBrandInfo(brand_no);
            if (brandInfo != null && brandInfo.Rows.Count > 0)//获取行数据
            {
                e.CurrentRow["brand_name"] = brandInfo.Rows[0]["item_brandname"];
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
            }
        }
        else if (MasterModel.range_flag == "C")
        {
            string cls_no = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();

            if (cls_no == string.Empty)
            {
                e.CurrentRow["cls_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            DataRow[] orgRow = null;
            //表内货号重复性验证，不允许重复，选择已经存在的，则给出提示。
            orgRow = gvList.DtSource.Select("trim(cls_no) = '" + cls_no + "'"); ;

            if (orgRow.Length > 1)
            {
                Alert("页面已经存在[" + cls_no.Trim() + "]类别，请重新输入！", this.Page);
                e.Cancel = true;
                return;
            }

            //不存在
            BDItemClsBll dcItemClsService = new BDItemClsBll();
            // Class codes are checked with the extra "0" argument to Exists before the name is
            // filled from item_clsname.
            if (!dcItemClsService.Exists(cls_no, "0"))
            {
                Alert("该类别不存在！", this.Page);
                e.CurrentRow["cls_no"] = string.Empty;
                e.CurrentRow["cls_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                return;
            }

            DataTable clsInfo = dcItemClsService.GetClsInfo(cls_no);
            if (clsInfo != null && clsInfo.Rows.Count > 0)//获取行数据
            {
                e.CurrentRow["cls_name"] = clsInfo.Rows[0]["item_clsname"];
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
            }
        }
        else if (MasterModel.range_flag == "I")
        {
            // In item scope, only an emptied item_no is handled here; a filled one was validated
            // above.
            string item_no = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
            if (string.IsNullOrEmpty(item_no))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

        }

        //录入数据的时候，空行添加数据。
        if (MasterModel.range_flag != "A" && e.RowIndex == gvList.Rows.Count - 1)
        {

            // Editing the last grid row appends a blank row and stops further handling through
            // BreakNow. Edits that returned early, including cancelled ones, never reach this
            // step.
            gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
            gvList.DataTableBing();
            e.BreakNow = true;
        }
    }
    #endregion

    #region 重新绑定
    /// <summary>
    /// 赠送范围的明细编辑
    /// </summary>
    protected void gvListSend_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Same item checks as the item scope in gvList_CellEdit, but only for the item_no column
        // and without appending a blank row.
        IsDetailDataChange = true;
        if (e.ColumnName == "item_no")
        {
            string item_no = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
            if (string.IsNullOrEmpty(item_no))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            //根据条码查货号
            BDItemInfoBll bDItemInfoBll = new BDItemInfoBll();
            SheetManageBLL sheetManageBLL = new SheetManageBLL();
            // Barcode-to-item lookup as in the scope grid; an unknown code clears the row and
            // shows a delayed client alert.
            item_no = sheetManageBLL.GetItemNoByBar(item_no);
            if (string.IsNullOrEmpty(item_no))
            {
                RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(e.CurrentRow["item_no"]).Trim()) + "]不存在！');focusBack(2);},200);", this.Page);
                e.CurrentRow["item_no"] = string.Empty;
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            string branchNo = txtBranchList.Text.Split('|')[0];//校验分店明细信息
            //表内货号重复性验证，不允许重复，选择已经存在的，则给出提示。
            DataRow[] orgRow;
            // Counts matches of the resolved item number; more than one means another row already
            // holds that gift item.
            if (gvListSend.DtSource.Columns.Contains("item_no"))
            {
                orgRow = gvListSend.DtSource.Select(" trim(item_no) = '" + item_no.Trim() + "'");
                if (orgRow.Length > 1)
                {
                    Alert("页面已经存在[" + item_no.Trim() + "]商品，请重新输入！", this.Page);
                    e.Cancel = true;
                    return;
                }
            }

            // Each branch in the '|' list must pass the "JF" grant check and must not have the
            // item discontinued before the row is filled.
            string[] branchNoGroup = txtBranchList.Text.Split('|');
            foreach (string branch in branchNoGroup)
            {
                if (!_SMBll.GetItemDataGrantBranch(item_no,
                                                   GVar.ItemClsDataGrant,
                                                   GVar.ItemBrandDataGrant,
                                                   GVar.DataGrantType,
                                                   branch,
                                                   "JF"))
                {
                    Alert(_SMBll.AlterMessage, this.Page);
                    e.Cancel = true;
                    return;
                }

                if (bDItemInfoBll.GetItemStatusByBranch(item_no, branch))
                {
                    Alert("该商品在所选分店[" + branch + "]中已淘汰或停售！", this.Page);
                    e.Cancel = true;
                    return;
                }
            }

            if (!bDItemInfoBll.Exists(item_no))
            {
                Alert("该商品不存在！", this.Page);
                e.Cancel = true;
                return;
            }

            //获取对应的行数据
            BDItemInfoBll dcItemInfoService = new BDItemInfoBll();
            DataRow dr = dcItemInfoService.GetItemInfoForPromote(item_no, branchNo);
            if (dr != null)
            {
                e.CurrentRow["item_no"] = item_no.ToUpper().Trim();//商品编码转换成大写
                e.CurrentRow["item_name"] = dr["item_name"];
                e.CurrentRow["sale_price"] = Convert.ToDecimal(dr["sale_price"]).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(dr["price"]).ToString(GVar.PriceFormat);
            }
            SetColNumber(e.CurrentRow);
        }

    }
    #endregion
}
