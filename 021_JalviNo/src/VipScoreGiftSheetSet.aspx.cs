/*
 * Runs a web form that edits one sheet of VIP points granted on purchases, covering its dates, VIP
 * type, branches, buy amount, gift score and a detail grid of brands, categories or items.
 * Page_Load builds or loads the master model and keeps it in view state. It then decides whether
 * the sheet can be edited, fills the header controls and builds grid columns that match
 * range_flag. Postback handlers add, delete and look up detail rows in gvList.DtSource.
 * btnSave_Click checks the header and the rows, copies the controls back into MasterModel, turns
 * each non-empty code into a var_code row and saves the master and detail together. OnPreRender
 * runs on every request and sets the hidden fields and the startup script that picks which tab is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Vip_VipScoreGiftSheetSet : BasePage
{
    #region Property
    /// <summary>
    /// The sheet being edited, kept in view state across postbacks. OnPreRender and the event
    /// handlers read it without a null check, so every later request depends on the first Page_Load
    /// having stored it.
    /// </summary>
    public t_rm_vipscoregift_master MasterModel
    {
        get { return ViewState["MasterModel"] as t_rm_vipscoregift_master; }
        set { ViewState["MasterModel"] = value; }
    }

    /// <summary>
    /// The flag is held in the hidDetailDataChange control as "1" or "0" rather than in view state,
    /// so its value goes out with the posted form; any other text reads as false.
    /// </summary>
    public bool IsDetailDataChange
    {
        get
        {
            if (hidDetailDataChange.Text == "1")
            {
                return true;
            }

            return false;
        }
        set
        {
            hidDetailDataChange.Text = (value) ? "1" : "0";
        }
    }

    /// <summary>
    /// The setter writes both the hidden control and view state, but the getter reads only view
    /// state, so a value posted back in hidRightToUpdate does not change the server-side checks.
    /// </summary>
    public bool IsRightToUpdate
    {
        get
        {
            if (ViewState["RightToUpdate"] as string == "1")
            {
                return true;
            }
            return false;
        }
        set
        {
            hidRightToUpdate.Text = (value) ? "1" : "0";
            ViewState["RightToUpdate"] = (value) ? "1" : "0";
        }
    }

    /// <summary>
    /// The getter reads the stored marker the opposite way round: Page_Load stores "1" when a
    /// sheet_no comes in the query string, and this property then reports false, so GetDetailData
    /// adds no blank row to a loaded sheet.
    /// </summary>
    public bool IsNew
    {
        get
        {
            if (ViewState["IsNew"] == "1")
            {
                return false;
            }
            return true;
        }
    }
    #endregion

    #region Load
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender">用于触发事件的对象</param>
    /// <param name="e">包含事件数据的事件数据</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The readonly attribute stops typing in the browser, but the box is still posted, so
            // BaseInfoToModel and the item lookups still read its branch list.
            txtBranchList.Attributes.Add("readonly", "readonly");
            //明确查看数据
            string planNo = Request.QueryString["sheet_no"];
            // operType controls the page below: "3" forces browse mode, and "2" asks for a copy of
            // the loaded sheet when the user may update it.
            string operType = Request.QueryString["operType"];
            bool browseOnly = false;
            if (!string.IsNullOrEmpty(planNo))
            {
                // When this lookup returns null, the branch below treats the request as a new
                // sheet.
                MasterModel = _masterBll.GetMaster(planNo);
                ViewState["IsNew"] = "1";
            }
            if (MasterModel == null)
            {
                // Defaults for a new sheet: no number yet (btnSave_Click assigns one), range "C"
                // so the grid opens with category columns, not approved, and zero buy amount and
                // gift score.
                MasterModel = new t_rm_vipscoregift_master();
                MasterModel.sheet_no = string.Empty;
                MasterModel.range_flag = "C";
                MasterModel.approve_flag = "0";
                // The validity window is built from date strings. Opened on day D, the sheet runs
                // from D 00:00:00 to D+30 23:59:59.
                MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
                MasterModel.oper_date = DateTime.Now;
                MasterModel.oper_man = GVar.OperId;
                MasterModel.vip_type = "Y";
                MasterModel.buy_amt = 0;
                MasterModel.gift_score = 0;
                MasterModel.gift_type = "0";
                MasterModel.oper_branch = GVar.LoginBranchNo;
            }
            else
            {
                // When neither the login branch nor the branch header is "0000", a sheet whose
                // oper_branch is a different branch gets approve_flag "1" in memory only. This
                // makes the check below take the browse-only path unless operType is "2".
                if (GVar.LoginBranchNo.Equals("0000") == false && GVar.BranchHeader.Equals("0000") == false)
                {
                    if (MasterModel.oper_branch != GVar.LoginBranchNo)
                    {
                        MasterModel.approve_flag = "1";
                        browseOnly = true;
                        lbInfo.Text = "本积分赠送单涉及多个分店，必须由总部或加盟总部进行编辑，分店只有浏览权限！";
                    }
                }
            }
            // Every range flag needs a column layout, so a loaded sheet with a blank flag stops
            // the page before any binding happens.
            if (MasterModel.range_flag.Trim() == string.Empty)
            {
                throw new Exception("单据数据残缺！");
            }
            // Editing is refused only when the sheet is approved ("1" or "2") and either operType
            // is "3" or the branch check above set browseOnly without a copy request. For example,
            // a sheet with approve_flag "1" opened with operType "1" by its own branch stays
            // editable.
            if (MasterModel.approve_flag == "1" || MasterModel.approve_flag == "2")
            {
                // Each header input is disabled one by one, and IsDetailDataChange is set to true
                // so the page marks the detail as changed while nothing can be edited.
                if (operType == "3" || (browseOnly && operType != "2"))
                {
                    IsRightToUpdate = false;
                    gvList.IsEidt = false;
                    IsDetailDataChange = true;
                    txtOperDate.Enabled = false;
                    txtMemo.Enabled = false;
                    txtBeginAndEnd.ctlEnabled = false;
                    txtVipType.ctlEnabled = false;
                    txtBuyAmt.Enabled = false;
                    txtGiftScore.Enabled = false;
                    radB.Enabled = false;
                    radC.Enabled = false;
                    radI.Enabled = false;
                    radAmt.Enabled = false;
                    radNum.Enabled = false;
                    btnNO.Enabled = false;
                }
                else
                {
                    IsRightToUpdate = true;
                    gvList.IsEidt = true;
                    IsDetailDataChange = false;
                }
            }
            else
            {
                IsRightToUpdate = true;
                gvList.IsEidt = true;
                IsDetailDataChange = false;
            }
            // The header is filled before the grid so the range radios match
            // MasterModel.range_flag. ResetPromoteDetail reads IsRightToUpdate, so it must run
            // after the block above.
            ModelToBaseInfo(MasterModel);//加载头表资料
            this.ResetPromoteDetail(MasterModel.sheet_no, MasterModel.range_flag);//加载明细
            //绑定页面的值
            if (IsRightToUpdate == false)
            {
                gvList.IsEidt = false;
                this.gvList.AllowSorting = false;
            }

            // The copy runs after the details were loaded with the original sheet_no, so the new
            // sheet keeps the source rows while its number, approval, dates, people and branch
            // list are reset.
            if (IsRightToUpdate && operType == "2")//采用复制方式
            {
                MasterModel = CopySetControls(MasterModel);
                ModelToBaseInfo(MasterModel);
            }

            //加载显示主表div页面
            string intiPageParamScript = "initFileds();ShowMainDivByRadio('btnBaseInfo');initControls();";
            // Registered only on the first request; OnPreRender registers the tab-switching script
            // again on every request.
            BasePage.RegisterJs(intiPageParamScript, Page);
        }
    }

    /// <summary>
    /// OnPreRender事件
    /// </summary>
    /// <param name="e">包含事件数据的EventArgs对象</param>
    protected override void OnPreRender(EventArgs e)
    {
        // The trimmed range flag is written to a hidden control on every request, so the client
        // script always sees the current layout, including after hidbtnResetDetail_Click changes
        // it.
        if (string.IsNullOrEmpty(MasterModel.range_flag))
        {
            hidtxtRangeFlag.Text = string.Empty;
        }
        else
        {
            hidtxtRangeFlag.Text = MasterModel.range_flag.Trim();
        }

        // Only saved sheets have a number, so a new or copied sheet shows an empty number box.
        if (!string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            this.txtPlanNo.Text = EVMETOR.Common.SIFunctions.FormatSheetNo(MasterModel.sheet_no);
        }
        else
        {
            this.txtPlanNo.Text = string.Empty;
        }

        bool isHavaDetail = false;//判断是否有明细
        if (gvList.DtSource != null)
        {
            // A row counts as detail only when one of the three code columns holds a non-empty
            // value, so the blank rows kept at the end of the grid do not set hidDetailDataExist
            // to "1".
            if ((gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Select(" item_no <> '' ").Length > 0) ||
                (gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Select(" cls_no <> '' ").Length > 0) ||
                (gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Select(" brand_no <> '' ").Length > 0))
            {
                isHavaDetail = true;
            }
        }
        hidDetailDataExist.Text = (isHavaDetail) ? "1" : "0";

        // Both branches use the same script key, so only one tab choice is sent. Handlers that set
        // hidCurrentPage to "2" keep the user on the detail tab after the postback.
        if (hidCurrentPage.Text == "2")
        {
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnPromoteDetail');", true);
        }
        else
        {
            //加载主表页面
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnBaseInfo');", true);
        }

        base.OnPreRender(e);
    }
    #endregion

    #region 数据映射转换
    /// <summary>
    /// 将MasterModel的数据转换到控件中
    /// </summary>
    private bool ModelToBaseInfo(t_rm_vipscoregift_master master)
    {
        // OnPreRender overwrites this raw number with the formatted one before rendering.
        txtPlanNo.Text = master.sheet_no;
        this.txtMemo.Text = master.sheet_memo;
        this.txtBeginAndEnd.Text = master.begin_date?.ToString("yyyy-MM-dd");
        this.txtBeginAndEnd.Text2 = master.end_date?.ToString("yyyy-MM-dd");
        string time = master.end_date?.ToString("HH:mm:ss");
        // An empty VIP type is changed to "Y" on the model itself, not just in the control, so
        // later saves see "Y".
        if (master.vip_type == string.Empty)
        {
            master.vip_type = "Y";
        }
        this.txtVipType.objNo.Text = master.vip_type;
        if (master.range_flag == "B")
        {
            radB.Checked = true;
        }
        else if (master.range_flag == "C")
        {
            radC.Checked = true;
        }
        else if (master.range_flag == "I")
        {
            radI.Checked = true;
        }
        // gift_type "0" selects the amount radio and "1" selects the quantity radio;
        // BaseInfoToModel maps them back the same way.
        if (master.gift_type == "0")
        {
            radAmt.Checked = true;
        }
        else if (master.gift_type == "1")
        {
            radNum.Checked = true;
        }
        this.txtBranchList.Text = master.branch_list;
        txtBuyAmt.Text = master.buy_amt.ToString();
        txtGiftScore.Text = master.gift_score.ToString();
        txtOperName.Text = CommonBLL.GetOperName(master.oper_man);
        txtOperDate.Text = PubClass.FormatDate(master.oper_date);
        txtConfirmName.Text = CommonBLL.GetOperName(master.confirm_man);
        txtConfirmDate.Text = PubClass.FormatDate(master.confirm_date);
        txtStopName.Text = CommonBLL.GetOperName(master.stop_man);
        // The stop date is shown as a date only, and a null stop date shows as empty.
        txtStopDate.Text = (master.stop_date == null) ? string.Empty : Convert.ToDateTime(master.stop_date).ToString("yyyy-MM-dd");
        return true;
    }
    #endregion

    #region 重置明细列
    /// <summary>
    /// 重置明细列
    /// </summary>
    /// <param name="planNo">促销方案号</param>
    /// <param name="rangeFlag">促销范围</param>
    public void ResetPromoteDetail(String planNo, String rangeFlag)
    {
        // An empty or null range flag gives no columns, and then the grid keeps its old columns
        // and data.
        List<DataControlField> columns = GetGridViewColumns(rangeFlag);
        if (columns.Count > 0)
        {
            // The column list is cleared first, so switching range never mixes brand, category and
            // item columns.
            this.gvList.Columns.Clear();
            foreach (DataControlField dataColumn in columns)
            {
                this.gvList.Columns.Add(dataColumn);
            }
            //补充一般性质列
            ColumnsSetting.SetGeneralColunms(gvList);
            //绑定数据
            DataTable dtMainDetail = GetDetailData(planNo, rangeFlag);
            // DataTableBing binds the grid from DtSource, the table that every other handler edits
            // and reads back.
            gvList.DtSource = dtMainDetail;
            gvList.DataTableBing();
        }
    }
    #endregion

    #region 将主表信息设置到控件上
    /// <summary>
    /// 复制控件
    /// </summary>
    /// <param name="MasterModel">单据对象</param>
    /// <returns>返回设置控件值的MasterModel</returns>
    private t_rm_vipscoregift_master CopySetControls(t_rm_vipscoregift_master MasterModel)
    {
        // The model is changed in place and also returned. Clearing sheet_no makes btnSave_Click
        // take a new number, and clearing approve_flag makes the copy editable.
        MasterModel.sheet_no = string.Empty;
        MasterModel.approve_flag = "0";
        MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
        MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
        MasterModel.oper_date = DateTime.Now;
        MasterModel.oper_man = GVar.OperId;
        MasterModel.oper_branch = GVar.LoginBranchNo;
        MasterModel.confirm_man = "";
        MasterModel.confirm_date = null;
        MasterModel.stop_man = "";
        MasterModel.stop_date = null;
        MasterModel.branch_list = "";
        return MasterModel;
    }
    #endregion

    #region 获取明细GridView字段列
    /// <summary>
    /// 获取明细GridView字段列
    /// </summary>
    /// <param name="ruleRange">促销范围</param>
    /// <returns>明细列</returns>
    private List<DataControlField> GetGridViewColumns(String ruleRange)
    {
        List<DataControlField> columns = new List<DataControlField>();

        // Returning an empty list tells ResetPromoteDetail to leave the grid unchanged.
        if (String.IsNullOrEmpty(ruleRange))
            return columns;

        // The row-number column comes first for every range, including "A".
        TemplateFieldEx rowNoCol = new TemplateFieldEx();
        rowNoCol.ColName = "row_number";
        rowNoCol.HeaderText = "行号";
        rowNoCol.ColFlag = 1;
        rowNoCol.HeaderStyle.Width = Unit.Pixel(35);
        columns.Add(rowNoCol);

        #region 整单商品码
        // All candidate columns are built here, but the switch below adds only the code and name
        // pair that fits the range.
        EditCellField itemNoCol = new EditCellField();
        itemNoCol.ColName = "item_no";
        itemNoCol.DataField = "item_no";
        itemNoCol.HeaderText = "货号";
        itemNoCol.HeaderStyle.Width = Unit.Pixel(120);

        BoundFieldEx itemNameCol = new BoundFieldEx();
        itemNameCol.ColName = "item_name";
        itemNameCol.DataField = "item_name";
        itemNameCol.HeaderText = "品名";
        itemNameCol.HeaderStyle.Width = Unit.Pixel(130);

        BoundFieldEx salePriceCol = new BoundFieldEx();
        salePriceCol.ColName = "sale_price";
        salePriceCol.DataField = "sale_price";
        salePriceCol.HeaderText = "零售价";
        salePriceCol.HeaderStyle.Width = Unit.Pixel(90);
        salePriceCol.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        salePriceCol.GlobalFormat = GlobalFormatType.PriceShow6;
        salePriceCol.PriceGrant = PriceGrantType.Sale;

        BoundFieldEx inPriceCol = new BoundFieldEx();
        inPriceCol.ColName = "in_price";
        inPriceCol.DataField = "in_price";
        inPriceCol.HeaderText = "进价";
        inPriceCol.HeaderStyle.Width = Unit.Pixel(90);
        inPriceCol.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        inPriceCol.GlobalFormat = GlobalFormatType.PriceShow6;
        inPriceCol.PriceGrant = PriceGrantType.In;
        #endregion

        #region 品牌
        EditCellField brandNoCol = new EditCellField();
        brandNoCol.ColName = "brand_no";
        brandNoCol.DataField = "brand_no";
        brandNoCol.HeaderText = "品牌编码";
        brandNoCol.HeaderStyle.Width = Unit.Pixel(90);
        // ByteCount 6 is set only on the brand code cell.
        brandNoCol.ByteCount = 6;

        BoundFieldEx brandNameCol = new BoundFieldEx();
        brandNameCol.ColName = "brand_name";
        brandNameCol.DataField = "brand_name";
        brandNameCol.HeaderText = "品牌名称";
        brandNameCol.HeaderStyle.Width = Unit.Pixel(130);
        #endregion

        #region 类别
        EditCellField clsCol = new EditCellField();
        clsCol.ColName = "cls_no";
        clsCol.DataField = "cls_no";
        clsCol.HeaderText = "类别编码";
        clsCol.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx clsNameCol = new BoundFieldEx();
        clsNameCol.ColName = "cls_name";
        clsNameCol.DataField = "cls_name";
        clsNameCol.HeaderText = "类别名称";
        clsNameCol.HeaderStyle.Width = Unit.Pixel(130);
        #endregion

        // The flag is upper-cased here only; the other handlers compare range_flag with exact
        // upper-case letters.
        switch (ruleRange.ToUpper())
        {
            // "A" and any flag not listed get only the row-number column.
            case "A":
                break;
            case "B":
                columns.Add(brandNoCol);
                columns.Add(brandNameCol);
                break;
            case "C":
                columns.Add(clsCol);
                columns.Add(clsNameCol);
                break;
            case "I":
                columns.Add(itemNoCol);
                columns.Add(itemNameCol);
                break;
        }

        return columns;
    }
    #endregion

    #region 取促销明细数据
    /// <summary>
    /// 取促销明细数据
    /// </summary>
    /// <param name="sheetNo">单据号码</param>
    /// <param name="rangeFlag">促销方式</param>
    public DataTable GetDetailData(String sheetNo, string rangeFlag)
    {
        // The loaded table is bound to the grid as it is returned, apart from the optional blank
        // row below.
        DataTable tDetail = _masterBll.GetDetail(sheetNo, rangeFlag);

        // A blank entry row is added only when the page is editable and IsNew is true, so the user
        // has a row to type a code into.
        if (IsRightToUpdate && IsNew)
        {
            tDetail.Rows.Add(SetColNumber(tDetail.NewRow()));
        }
        return tDetail;
    }
    #endregion

    #region 促销开单界面[SetColNumber]
    /// <summary>
    /// 设置空列为0
    /// </summary>
    /// <param name="row">处理行</param>
    /// <returns>填充0的行</returns>
    public DataRow SetColNumber(DataRow row)
    {
        // These are all the numeric detail columns this page knows about; a table lacking one of
        // them simply skips it.
        List<string> listColName = new List<string>();
        listColName.Add("full_amt");
        listColName.Add("full_qty");
        listColName.Add("send_amt");
        listColName.Add("reduce_amt");
        listColName.Add("spec_price");
        listColName.Add("add_amt");
        listColName.Add("limit_qty");
        listColName.Add("vip_num");
        listColName.Add("qty");

        // The row is changed in place and also returned, so callers may use either. The row must
        // come from NewRow or a table, because row.Table is read.
        foreach (string colName in listColName)
        {
            if (row.Table.Columns.Contains(colName))
            {
                // The format is picked by substring in this order: "amt", then "qty", then
                // "price", then "num". So "full_qty" uses NumberFormat, "spec_price" uses
                // PriceFormat and "vip_num" falls through to AmountFormat.
                if (colName.Contains("amt"))
                {
                    row[colName] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
                else if (colName.Contains("qty"))
                {
                    row[colName] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                }
                else if (colName.Contains("price"))
                {
                    row[colName] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                }
                else if (colName.Contains("num"))
                {
                    row[colName] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
            }
        }
        return row;
    }
    #endregion

    #region 重构促销方式的按鈕事件
    /// <summary>
    /// 重构促销方式的按鈕事件
    /// </summary>
    protected void hidbtnResetDetail_Click(object sender, EventArgs e)
    {
        // With no radio checked the flag stays "A", which builds a grid with only the row-number
        // column.
        string rangeFlag = "A";
        if (this.radB.Checked)
        {
            rangeFlag = "B";
        }
        else if (this.radC.Checked)
        {
            rangeFlag = "C";
        }
        else if (this.radI.Checked)
        {
            rangeFlag = "I";
        }
        // The grid is rebuilt from an empty sheet number rather than the current one, so rows
        // typed under the old range are not carried over.
        this.ResetPromoteDetail(string.Empty, rangeFlag);
        IsDetailDataChange = false;
        // range_flag is changed only on the model in view state. BaseInfoToModel never reads the
        // radios for it, so this handler is the only place the range changes after load.
        MasterModel.range_flag = rangeFlag;
        // Keeps the detail tab visible after OnPreRender.
        hidCurrentPage.Text = "2";
    }
    #endregion

    #region 增行btnRowAdd_Click
    /// <summary>
    /// 触发增行事件
    /// </summary>
    /// <param name="sender">发生事件的源</param>
    /// <param name="e">包含事件参数的对象</param>
    protected void btnRowAdd_Click(object sender, EventArgs e)
    {
        // This local variable hides the page's btnNO control inside this method. The handler acts
        // only for buttons whose CommandName is "gvList".
        Button btnNO = sender as Button;

        if (btnNO.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                //检查是否有空行，如果没有才可增行
                if (!IsAdd("gvList"))
                {
                    Alert("已存在空行！", Page);
                    return;
                }

                // The new row gets zeros in its numeric columns before binding, just like the
                // blank row from GetDetailData.
                gvList.DtSource.Rows.Add(SetColNumber(gvList.DtSource.NewRow()));
                gvList.DataTableBing();
            }
            else
            {
                Alert("当前状态下不能编辑明细！", Page);
            }
        }
    }
    #endregion

    #region 判断输入框里是否还容许增行IsAdd(string lable)
    /// <summary>
    /// 判断输入框里是否还容许增行
    /// </summary>
    /// <param name="lable">要判断的Lable</param>
    /// <returns>输入框中是否全是空值</returns>
    private bool IsAdd(string lable)
    {
        // The columns are checked in this order. The first column that exists in the table decides
        // the result, because both outcomes leave the loop.
        string[] checkCols = { "cls_no", "item_no", "brand_no", "full_amt" };
        DataRow row = null;
        // With no rows, or a label other than gvlist, row stays null and a row may always be
        // added.
        if (lable.ToLower().Equals("gvlist") && gvList.DtSource.Rows.Count > 0)
        {
            row = gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1];
        }
        // Only the last row is examined, since the other handlers keep any blank row at the end.
        if (row == null) return true;
        foreach (string colValue in checkCols)
        {
            int col = row.Table.Columns.IndexOf(colValue);
            if (col >= 0)
            {
                string strColValue = row[col].ToString().Trim();

                // full_amt is checked only when no code column exists; its value counts as empty
                // when it is zero. With a cls_no table, for example, the last row's cls_no decides
                // alone: empty gives false, so btnRowAdd_Click reports that an empty row already
                // exists.
                if (colValue == "full_amt" && SIString.TryDec(strColValue) == 0)
                {
                    return false;
                }

                if (colValue == "full_qty")
                {
                    if (SIString.TryDec(strColValue) != 0)
                    {
                        break;
                    }
                    return false;
                }

                // A non-empty code breaks out of the loop and the method returns true. An empty
                // one returns false at once, and if the table has no checked column at all the
                // method also returns true.
                if (!string.IsNullOrEmpty(strColValue))
                {
                    break;
                }
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 刪行btnRowDelete_Click
    /// <summary>
    /// 触发删行事件
    /// </summary>
    /// <param name="sender">发生事件的源</param>
    /// <param name="e">包含事件参数的对象</param>
    protected void btnRowDelete_Click(object sender, EventArgs e)
    {
        Button btnNO = sender as Button;

        if (btnNO.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                // hidIsDeleteRow holds a 1-based row position set on the client, so "3" removes
                // index 2 and a value below 1 is refused.
                int deleteRow = SIString.TryInt(hidIsDeleteRow.Text.ToString()) - 1;
                if (deleteRow < 0)
                {
                    Alert("请先选择要删除的行!", Page);
                    return;
                }

                // At least one row always stays, so the grid never binds an empty table here.
                if (gvList.DtSource.Rows.Count == 1)
                {
                    Alert("最后一行不能刪除!", Page);
                    return;
                }

                // An index past the end does nothing, and the hidden selection is kept.
                if (gvList.DtSource.Rows.Count > deleteRow)
                {
                    gvList.DtSource.Rows.RemoveAt(deleteRow);
                    gvList.DataTableBing();
                    hidIsDeleteRow.Text = string.Empty;
                }
            }
            else
            {
                Alert("当前状态下不能编辑明细！", Page);
            }
        }
    }
    #endregion

    #region 明细综合查询返回后事件按鈕btnSelects.Click
    /// <summary>
    /// 明细综合查询返回后事件按鈕btnSelects.Click
    /// </summary>
    protected void hidbtnSelects_Click(object sender, EventArgs e)
    {
        string selectRef = hidtxtSelects.Text.Trim();//选中的商品串，格式：编码。名称|编码。名称
        // An empty selection returns quietly, even on a read-only page, because this check comes
        // before the update-right check.
        if (selectRef == string.Empty)
        {
            return;
        }

        // Item codes are separated by commas. The brand and category branches below split the same
        // text again on '|'.
        string[] selectRefList = selectRef.Split(',');

        if (!IsRightToUpdate)
        {
            Alert("当前状态下不能编辑明细！", Page);
            return;
        }

        if (gvList.DtSource == null)
        {
            return;
        }
        #region 输入品牌时
        if (MasterModel.range_flag == "B")
        {
            selectRefList = selectRef.Split('|');
            BDItemBrandBll brandBll = new BDItemBrandBll();
            // A trailing row with an empty code is removed first, so the new codes follow the
            // filled rows and only one blank row is added again at the end.
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0 && SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["brand_no"]).Trim() == string.Empty)
            {
                gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
            }
            foreach (string brandNo in selectRefList)
            {
                #region 品牌
                if (!string.IsNullOrEmpty(brandNo))
                {
                    // Codes already in the grid are skipped, so picking the same brand twice adds
                    // it only once.
                    DataRow[] brandRows = gvList.DtSource.Select(" brand_no = '" + brandNo.Trim() + "'");
                    if (brandRows.Length <= 0)
                    {
                        DataRow row = gvList.DtSource.NewRow();
                        row["brand_no"] = brandNo;
                        row["brand_name"] = brandBll.getBrandName(brandNo);
                        this.SetColNumber(row);
                        gvList.DtSource.Rows.Add(row);
                    }
                }
                #endregion
            }
            // A fresh blank row is added at the end without zeroed numbers, so its numeric cells
            // stay null until it is edited.
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0)
            {
                gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
            }
        }
        #endregion

        #region 输入类别时
        if (MasterModel.range_flag == "C")
        {
            selectRefList = selectRef.Split('|');
            BDItemClsBll clsBll = new BDItemClsBll();
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0 && SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["cls_no"]).Trim() == string.Empty)
            {
                gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
            }
            foreach (string clsNo in selectRefList)
            {
                #region 类别
                if (!string.IsNullOrEmpty(clsNo))
                {
                    DataRow[] clsRows = gvList.DtSource.Select(" cls_no = '" + clsNo.Trim() + "'");
                    if (clsRows.Length <= 0)
                    {
                        DataRow row = gvList.DtSource.NewRow();
                        row["cls_no"] = clsNo;
                        row["cls_name"] = clsBll.GetClsName(clsNo);
                        this.SetColNumber(row);
                        gvList.DtSource.Rows.Add(row);
                    }
                }
                #endregion
            }
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0)
            {
                gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
            }

        }
        #endregion

        #region 商品
        // Item codes use the comma split made above, not the '|' split used for brands and
        // categories.
        if (MasterModel.range_flag == "I")
        {
            BDItemInfoBll itemBll = new BDItemInfoBll();
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0 && SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
            {
                gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
            }
            foreach (string itemNo in selectRefList)
            {
                if (!string.IsNullOrEmpty(itemNo))
                {
                    // Items for which GetItemStatusN returns true are skipped without a message.
                    if (itemBll.GetItemStatusN(itemNo))
                    {
                        continue;
                    }
                    DataRow[] itemRows = gvList.DtSource.Select(" item_no = '" + itemNo.Trim() + "'");
                    if (itemRows.Length <= 0)
                    {
                        DataRow row = gvList.DtSource.NewRow();
                        row["item_no"] = itemNo;
                        // Prices are looked up for the first branch in the '|' separated branch
                        // list. When the lookup returns no row, the item is still added with only
                        // its code and zeroed numbers.
                        string branchNo = txtBranchList.Text.Split('|')[0];
                        DataRow itemRow = itemBll.GetItemInfoForPromote(itemNo, branchNo);
                        if (itemRow != null)
                        {
                            row["item_name"] = itemRow["item_name"];
                            row["sale_price"] = Convert.ToDecimal(itemRow["sale_price"]).ToString(GVar.PriceFormat);
                            row["in_price"] = Convert.ToDecimal(itemRow["price"]).ToString(GVar.PriceFormat);
                        }
                        this.SetColNumber(row);
                        gvList.DtSource.Rows.Add(row);
                    }
                }
            }
            if (selectRefList.Length > 0 && gvList.DtSource.Rows.Count > 0)
            {
                gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
            }
        }
        #endregion

        // The table is rebound once after all the branches, marked as changed and left on the
        // detail tab.
        gvList.DataTableBing();
        IsDetailDataChange = true;
        this.hidSelectBrandOrCls.Text = "0";
        this.hidCurrentPage.Text = "2";
    }
    #endregion

    #region 获取当前页显示内容的Rowid最大值[Get_gvlistCol]
    /// <summary>
    /// 获取当前页显示内容的Rowid最大值
    /// </summary>
    /// <returns>当前页显示内容的Rowid最大值</returns>
    protected int Get_gvlistCol()
    {
        // The result is the largest positive row_id among all rows. For example, row_id values
        // "3", "" and "7" give 7. With no rows, no row_id column or no positive value, the result
        // is 0.
        if (gvList.DtSource.Rows.Count > 0)
        {
            int iRowId = 0;
            int iRowIdMax = 0;
            string searchColName = "row_id";
            foreach (DataRow iRow in gvList.DtSource.Rows)
            {
                int col = iRow.Table.Columns.IndexOf(searchColName);
                if (col >= 0)
                {
                    string rowIdText = iRow[col].ToString().Trim();

                    iRowId = SIString.TryInt(rowIdText);
                    if (iRowId > iRowIdMax)
                    {
                        iRowIdMax = iRowId;
                    }
                }
            }
            if (iRowIdMax > 0)
            {
                return iRowIdMax;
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
    #endregion

    #region 保存单据保存与数据库之间的转换
    #region 转到方法
    /// <summary>
    /// 保存单据
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The update right is checked before any input is parsed, so a read-only page never
        // reaches the save.
        if (!IsRightToUpdate)
        {
            Alert("当前状态下不能保存单据！", Page);
            return;
        }
        DateTime bDate = System.DateTime.Now;
        DateTime eDate = System.DateTime.Now;
        // Both dates must parse before they are compared. Start after end is refused, and so is a
        // start or end earlier than today; a date-only start of today passes.
        if (!DateTime.TryParse(this.txtBeginAndEnd.Text, out bDate))
        {
            Alert("有效开始日期有误,请重新输入！", Page);
            return;
        }
        if (!DateTime.TryParse(this.txtBeginAndEnd.Text2, out eDate))
        {
            Alert("有效结束日期有误,请重新输入！", Page);
            return;
        }
        if (bDate > eDate)
        {
            Alert("有效开始日期不能大于有效结束日期,请重新输入！", Page);
            return;
        }
        if (Convert.ToDateTime(this.txtBeginAndEnd.Text.Trim()) < DateTime.Today)
        {
            Alert("有效开始日期必须是今天或今天之后,请重新输入！", Page);
            return;
        }
        if (Convert.ToDateTime(this.txtBeginAndEnd.Text2.Trim()) < DateTime.Today)
        {
            Alert("有效结束日期必须是今天或今天之后,请重新输入！", Page);
            return;
        }
        if (this.txtVipType.objNo.Text.Trim() == string.Empty)
        {
            Alert("会员等级不能为空！", Page);
            return;
        }
        // "ALL" and "N" are refused by name, "Y" is accepted without a lookup, and any other code
        // must exist through RMVipTypeBll.
        if (this.txtVipType.objNo.Text.Trim().ToUpper() == "ALL" || this.txtVipType.objNo.Text.Trim().ToUpper() == "N")
        {
            Alert("所选会员等级不能为不做限制、非会员，只能为具体会员等级或所有会员！请重新输入", Page);
            return;
        }
        if (this.txtVipType.objNo.Text.Trim().ToUpper() != "ALL" && this.txtVipType.objNo.Text.Trim().ToUpper() != "N" && this.txtVipType.objNo.Text.Trim().ToUpper() != "Y")
        {
            RMVipTypeBll typeBll = new RMVipTypeBll();
            if (!typeBll.Exists(this.txtVipType.objNo.Text.Trim()))
            {
                Alert("输入会员等级不存在！请重新输入", Page);
                return;
            }
        }
        // A branch list is required, and the item lookups use its first entry.
        if (txtBranchList.Text.Trim() == string.Empty)
        {
            Alert("分店选择不能为空！", Page);
            return;
        }
        if (this.txtBuyAmt.Text.Trim() == "" || this.txtGiftScore.Text.Trim() == "")
        {
            Alert("买满金额、赠送积分项不能为空！", Page);
            return;
        }

        // The buy amount may be zero but the gift score must be above zero; both boxes were
        // checked as non-empty just above.
        if (Convert.ToDecimal(this.txtBuyAmt.Text.Trim()) < 0)
        {
            Alert("买满金额需大于等于零！", Page);
            return;
        }
        if (Convert.ToDecimal(this.txtGiftScore.Text.Trim()) <= 0)
        {
            Alert("赠送积分需大于零！", Page);
            return;
        }

        // Set before the detail check so a failing alert still leaves the user on the detail tab.
        hidCurrentPage.Text = "2";//保证不会是从基本信息进行输入的

        #region 保存之前做数据准确性的验证
        // DetailValid fails when no row has a code, and its message is shown through _msg.
        if (!this.DetailValid(ref _msg))
        {
            Alert(_msg, Page);
            return;
        }
        #endregion

        #region 保存数据
        // The header controls are copied into the view-state model only after every check has
        // passed.
        BaseInfoToModel(this.MasterModel);
        #region 前台分配控件值给MasterModel和MasterModel.Details

        // The detail layout comes from a detail query with an empty sheet number, and its rows are
        // then cleared so only the rows built below are saved.
        DataTable dtDetail = _masterBll.GetDetail(string.Empty);
        dtDetail.Rows.Clear();
        string varCode = string.Empty;
        DataRow rowNew;
        #region 品牌
        // Each grid row gives at most one var_code from whichever code column the range uses; rows
        // with an empty code, such as the trailing blank row, are skipped by the continue
        // statements.
        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            DataRow row = gvList.DtSource.Rows[i];

            if (gvList.DtSource.Columns.Contains("brand_no"))
            {
                varCode = SIString.TryStr(row["brand_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                rowNew = dtDetail.NewRow();
                rowNew["var_code"] = varCode;
                dtDetail.Rows.Add(rowNew);
            }
            #endregion

            #region 类别
            if (gvList.DtSource.Columns.Contains("cls_no"))
            {
                varCode = SIString.TryStr(row["cls_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                rowNew = dtDetail.NewRow();
                rowNew["var_code"] = varCode;
                dtDetail.Rows.Add(rowNew);
            }
            #endregion

            #region 商品
            if (gvList.DtSource.Columns.Contains("item_no"))
            {
                varCode = SIString.TryStr(row["item_no"]).Trim();
                if (varCode == string.Empty)
                {
                    continue;
                }
                rowNew = dtDetail.NewRow();
                rowNew["var_code"] = varCode;
                dtDetail.Rows.Add(rowNew);
            }
            #endregion
        }
        // Rows that passed DetailValid should always give a code here, but an empty result is
        // still refused before any save.
        if (dtDetail.Rows.Count <= 0)
        {
            Alert("明细解析数据为空，异常！", Page);
            return;
        }
        // A number is taken only for a new or copied sheet. It stays on the model even if the save
        // fails, so a retry reuses it.
        if (string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            MasterModel.sheet_no = PubClass.GetSheetNo("ZS");
        }
        string retMsg = string.Empty;
        // The master and the var_code rows are saved in one call; retMsg carries the message shown
        // for both success and failure.
        if (_masterBll.SavaData(this.MasterModel, dtDetail, ref retMsg))
        {
            hidIsSave.Text = "1";
            #region 保存成功后，setControls()重新绑定数据
            // After a save the grid is reloaded from storage under the saved number, which drops
            // blank and duplicate entry rows.
            DataTable dt = _masterBll.GetDetail(MasterModel.sheet_no, MasterModel.range_flag);

            gvList.DtSource = dt;
            gvList.DataTableBing();
            // When the client set HIsClose to "1", the parent window is closed instead of showing
            // the result message.
            if (this.HIsClose.Value.Equals("1"))
            {
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "close", "parent.close();", true);
            }
            else
            {
                Alert(retMsg, Page);
            }
            #endregion

        }
        else
        {
            // hidIsSave tells the client whether the last save succeeded.
            hidIsSave.Text = "0";
            Alert(retMsg, Page);
        }
        #endregion
        #endregion
    }
    #endregion

    #region 确定保存数据时是否正确[DetailValid(ref string retMsg)]
    /// <summary>
    /// 确认有效
    /// </summary>
    /// <param name="retMsg">错误提示</param>
    /// <returns>有效性</returns>
    public bool DetailValid(ref string retMsg)
    {
        // retMsg is cleared first, so a true result always comes with an empty message.
        retMsg = string.Empty;
        string colName = string.Empty;
        string varValue = string.Empty;

        string strErrBaseMsg = string.Empty;
        int rowEffect = 0;
        // Only the code and name pair for the current range is present, so each row is counted at
        // most once. Rows with an empty code are skipped by continue.
        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            DataRow row = gvList.DtSource.Rows[i];
            strErrBaseMsg = "第" + (i + 1).ToString() + "行中，";

            if (gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Columns.Contains("brand_name"))
            {
                #region 判断品牌编码不能为空
                if (SIString.TryStr(row["brand_no"]).Trim() == string.Empty)
                {
                    continue;
                }
                #endregion
                strErrBaseMsg += "品牌[" + SIString.TryStr(row["brand_name"]).Trim() + "]的";
                rowEffect++;
            }

            if (gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Columns.Contains("cls_name"))
            {
                #region 判断类别编码不能为空
                if (SIString.TryStr(row["cls_no"]).Trim() == string.Empty)
                {
                    continue;
                }
                #endregion
                strErrBaseMsg += "类别[" + SIString.TryStr(row["cls_name"]).Trim() + "]的";
                rowEffect++;
            }

            if (gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Columns.Contains("item_name"))
            {
                #region 判断商品编码不能为空
                if (SIString.TryStr(row["item_no"]).Trim() == string.Empty)
                {
                    continue;
                }
                #endregion
                strErrBaseMsg += "商品[" + SIString.TryStr(row["item_name"]).Trim() + "]的";
                rowEffect++;
            }
        }
        // A grid with no coded row is invalid; otherwise the method returns true whatever the row
        // count.
        if (rowEffect == 0)
        {
            retMsg = "明细中不存在有效数据！请输入！";
            return false;
        }
        return true;
    }
    #endregion

    #region 将基本信息转到model中
    /// <summary>
    /// 将控件数据转换到MasterModel中
    /// </summary>
    /// <param name="master">促销方案实体</param>
    /// <returns>执行是否成功</returns>
    private bool BaseInfoToModel(t_rm_vipscoregift_master master)
    {
        // Only editable header fields are copied; range_flag and the operator, confirm and stop
        // fields keep their model values.
        master.sheet_memo = this.txtMemo.Text.Trim();
        master.begin_date = Convert.ToDateTime(this.txtBeginAndEnd.Text);
        // The end date gets 23:59:59 so the whole last day is included, while a date-only start
        // stays at midnight.
        master.end_date = Convert.ToDateTime(this.txtBeginAndEnd.Text2 + " 23:59:59");
        master.vip_type = this.txtVipType.objNo.Text;
        master.branch_list = this.txtBranchList.Text;
        master.buy_amt = Convert.ToDecimal(this.txtBuyAmt.Text);
        master.gift_score = Convert.ToDecimal(this.txtGiftScore.Text);
        // Any state other than the quantity radio being checked saves gift_type "0".
        master.gift_type = (radNum.Checked) ? "1" : "0";
        return true;
    }
    #endregion

    #region GridView网格事件
    #region 网格的单元格编辑事件
    /// <summary>
    /// 网格的单元格编辑事件
    /// </summary>
    /// <param name="sender">发生事件的源</param>
    /// <param name="e">包含事件参数的对象</param>
    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Every cell edit marks the detail as changed, even one that is cancelled below.
        IsDetailDataChange = true;

        // The lookups below run only when the edited column is the code column for the current
        // range.
        if (MasterModel.range_flag == "B" && e.ColumnName == "brand_no")//品牌
        {
            BDItemBrandBll brandBll = new BDItemBrandBll();
            string itemBrand = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
            // Clearing a code also clears its name and zeroes the numbers, and the edit is kept.
            if (itemBrand == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                SetColNumber(e.CurrentRow);
                return;
            }
            else
            {
                // An unknown brand cancels the edit, so the grid keeps the previous cell value.
                if (!brandBll.Exists(itemBrand))
                {
                    Alert("该品牌不存在！", Page);
                    e.Cancel = true;
                    return;
                }
                DataTable dtBrand = brandBll.getBrandInfo(itemBrand);

                if (dtBrand != null && dtBrand.Rows.Count > 0)
                {
                    // The code is replaced by the stored brand code before the duplicate check, so
                    // the row holds the stored form after the edit.
                    itemBrand = SIString.TryStr(dtBrand.Rows[0]["item_brand"]);
                    DataRow[] brandRows = gvList.DtSource.Select(" brand_no = '" + itemBrand.Trim() + "'");
                    // More than one match counts as a duplicate, because the current row already
                    // holds the new code and matches itself.
                    if (brandRows.Length > 1)
                    {
                        Alert("页面已经存在[" + itemBrand.Trim() + "]品牌，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                    e.CurrentRow["brand_no"] = SIString.TryStr(dtBrand.Rows[0]["item_brand"]);
                    e.CurrentRow["brand_name"] = SIString.TryStr(dtBrand.Rows[0]["item_brandname"]);
                }
                SetColNumber(e.CurrentRow);
            }
        }

        if (MasterModel.range_flag == "C" && e.ColumnName == "cls_no")//类别
        {
            BDItemClsBll clsBll = new BDItemClsBll();
            string itemCls = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();
            if (itemCls == string.Empty)
            {
                e.CurrentRow["cls_name"] = string.Empty;
                SetColNumber(e.CurrentRow);
                return;
            }
            else
            {
                // Category existence is checked with the extra argument "0"; an unknown category
                // cancels the edit.
                if (!clsBll.Exists(itemCls, "0"))
                {
                    Alert("该类别不存在！", Page);
                    e.Cancel = true;
                    return;
                }
                DataTable dtCls = clsBll.GetClsInfo(itemCls);

                if (dtCls != null && dtCls.Rows.Count > 0)
                {
                    // Like the brand branch, the stored category code and name replace what was
                    // typed.
                    itemCls = SIString.TryStr(dtCls.Rows[0]["item_clsno"]);
                    DataRow[] clsRows = gvList.DtSource.Select(" cls_no = '" + itemCls.Trim() + "'");
                    if (clsRows.Length > 1)
                    {
                        Alert("页面已经存在[" + itemCls.Trim() + "]类别，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                    e.CurrentRow["cls_no"] = SIString.TryStr(dtCls.Rows[0]["item_clsno"]);
                    e.CurrentRow["cls_name"] = SIString.TryStr(dtCls.Rows[0]["item_clsname"]);
                }
                SetColNumber(e.CurrentRow);
            }
        }

        // Item input is first resolved by GetItemNoByBar, so the typed text and the stored item_no
        // can differ.
        if (MasterModel.range_flag == "I" && e.ColumnName == "item_no")//商品
        {
            string itemNo = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
            if (string.IsNullOrEmpty(itemNo))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }
            else
            {
                BDItemInfoBll itemBll = new BDItemInfoBll();

                SheetManageBLL sManageBll = new SheetManageBLL();
                // When the typed code resolves to nothing, the row is cleared rather than
                // cancelled, leaving it blank for new input.
                itemNo = sManageBll.GetItemNoByBar(itemNo);
                if (string.IsNullOrEmpty(itemNo))
                {
                    Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]不存在！", Page);
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    SetColNumber(e.CurrentRow);
                    return;
                }
                else
                {
                    // A branch is required because the access check, the status check and the
                    // price lookup are all made for the first listed branch.
                    string branchNo = txtBranchList.Text.Split('|')[0];
                    if (string.IsNullOrWhiteSpace(branchNo))
                    {
                        Alert("请先选择分店！", Page);
                        e.Cancel = true;
                        return;
                    }
                    DataRow[] itemRows = gvList.DtSource.Select(" item_no = '" + itemNo.Trim() + "'");
                    // Because the resolved code can differ from what the row holds, a single match
                    // is a duplicate only when it is a different row.
                    if (itemRows.Length > 1 || (itemRows.Length == 1 && itemRows[0] != e.CurrentRow))
                    {
                        Alert("页面已经存在[" + itemNo.Trim() + "]商品，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }

                    // The access check uses the operator's category, brand and grant-type settings
                    // together with the "JF" argument. On failure, the message from _SMBll is
                    // shown and the edit is cancelled.
                    if (!_SMBll.GetItemDataGrantBranch(itemNo, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, branchNo, "JF"))
                    {
                        Alert(_SMBll.AlterMessage, Page);
                        e.Cancel = true;
                        return;
                    }
                    // The status check runs before the existence check. Both cancel the edit with
                    // their own message.
                    if (itemBll.GetItemStatusByBranch(itemNo, branchNo))
                    {
                        Alert("该商品已淘汰或停售！", Page);
                        e.Cancel = true;
                        return;
                    }
                    else if (!itemBll.Exists(itemNo))
                    {
                        Alert("该商品不存在！", Page);
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        BDItemInfoBll itemInfoBll = new BDItemInfoBll();
                        DataRow itemRow = itemInfoBll.GetItemInfoForPromote(itemNo, branchNo);
                        if (itemRow != null)
                        {
                            // The stored code is saved in upper case with its name, sale price and
                            // purchase price, the last two formatted with PriceFormat.
                            e.CurrentRow["item_no"] = itemNo.ToUpper().Trim();
                            e.CurrentRow["item_name"] = itemRow["item_name"];
                            e.CurrentRow["sale_price"] = Convert.ToDecimal(itemRow["sale_price"]).ToString(GVar.PriceFormat);
                            e.CurrentRow["in_price"] = Convert.ToDecimal(itemRow["price"]).ToString(GVar.PriceFormat);
                        }
                        SetColNumber(e.CurrentRow);
                    }
                }
            }
        }
        // Editing any other column in a row with an empty code lands here: the name and var_value
        // are reset to zero and the method returns before a new row is added.
        if (MasterModel.range_flag == "B")//品牌打折
        {
            string itemBrand = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
            if (itemBrand == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }
        }
        else
        {
            if (MasterModel.range_flag == "C")//类别打折
            {
                string itemCls = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();
                if (itemCls == string.Empty)
                {
                    e.CurrentRow["cls_name"] = string.Empty;
                    e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    SetColNumber(e.CurrentRow);
                    return;
                }
            }
            else
            {
                if (MasterModel.range_flag == "I")//商品打折
                {
                    string itemNo = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
                    if (string.IsNullOrEmpty(itemNo))
                    {
                        e.CurrentRow["item_name"] = string.Empty;
                        e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                        e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                        e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                        SetColNumber(e.CurrentRow);
                        return;
                    }
                }
            }
        }
        // Every range except "A" keeps a blank row after the last one, so editing the last
        // displayed row adds one and stops further edit handling with BreakNow.
        if (MasterModel.range_flag != "A")
        {
            // The row index is compared with gvList.Rows, the rendered rows, not with the rows of
            // DtSource.
            if (e.RowIndex == gvList.Rows.Count - 1)
            {
                gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                gvList.DataTableBing();
                e.BreakNow = true;
                return;
            }
        }
    }
    #endregion

    #region 实现GridView中RowDataBound事件
    /// <summary>
    /// 绑定网格两个字段的值
    /// </summary>
    /// <param name="sender">发生事件的源</param>
    /// <param name="e">包含事件参数的对象</param>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        switch (e.Row.RowType)
        {
            case DataControlRowType.Footer://页脚
                break;
            case DataControlRowType.DataRow://数据行
                break;
            case DataControlRowType.Header://表头
                break;
            case DataControlRowType.Separator://分隔行

                break;
            case DataControlRowType.EmptyDataRow://空白行
                break;
            default:
                break;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// 明细时，不查询根据货号回车也没有查询
    /// </summary>
    protected void gvList_Bind()
    {
    }
    #endregion

    #region Private Field
    /// <summary>
    /// One business object serves the loading of the master and details and the saving of the
    /// sheet, shared by Page_Load, GetDetailData and btnSave_Click.
    /// </summary>
    private RmVipScoreGiftSheetBll _masterBll = new RmVipScoreGiftSheetBll();
    /// <summary>
    /// Used only for the item access check in gvList_CellEdit; its AlterMessage holds the text
    /// shown when that check fails.
    /// </summary>
    SheetManageBLL _SMBll = new SheetManageBLL();
    /// <summary>
    /// Receives the error message from DetailValid during btnSave_Click.
    /// </summary>
    private string _msg = string.Empty;
    #endregion
}
