/*
 * Code-behind for a Web Forms page that edits a VIP score rule sheet: header fields plus a detail
 * grid of multipliers, keyed by brand, category or item depending on the sheet's range flag.
 * Page_Load loads the sheet (or builds a default one) into ViewState, decides whether editing is
 * allowed, fills the header controls and rebuilds the grid for the range flag. Later postbacks
 * change the grid's in-memory DtSource table through row, selection, cell-edit and batch-value
 * handlers. btnSave_Click validates the header and detail, turns each filled row into a
 * var_code/var_value pair and saves through the sheet BLL. Hidden text boxes carry flags such as
 * edit rights, change state and the visible tab to the page script, and OnPreRender refreshes them
 * after every handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Vip_VipScoreRuleSheetSet : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HiddenField HIsClose;
    protected TextBox txtPlanNo;
    protected TextBox txtOperName;
    protected TextBox txtOperDate;
    protected RadioButton radC;
    protected RadioButton radB;
    protected RadioButton radI;
    protected TextBox txtConfirmName;
    protected Controls_UCCalendar txtBeginAndEnd;
    protected TextBox txtConfirmDate;
    protected Controls_UCBaseCode txtVipType;
    protected TextBox txtStopName;
    protected TextBox txtMemo;
    protected TextBox txtStopDate;
    protected TextBox txtBranchList;
    protected Button btnNO;
    protected Image Image4;
    protected ImageButton ImgGridMore;
    protected Button ImgGridInsert;
    protected Button ImgGridDelete;
    protected GridViewEx gvList;
    protected Label lbInfo;
    protected Button btnSave;
    protected Button btnSelectRow;
    protected Button hidbtnSelects;
    protected Button hidbtnResetDetail;
    protected Button btnCloseSave;
    protected TextBox hidtxtSelects;
    protected TextBox hidtxtSelectsRowID;
    protected TextBox hidtxtSelectsGvlistRowID;
    protected TextBox hidtxtRuleNo;
    protected TextBox hidtxtRangeFlag;
    protected TextBox hidtxtIsModeChange;
    /// <summary>
    /// Holds "2" when the detail tab should be shown after the postback; OnPreRender shows the
    /// base-info tab for any other value. Most detail handlers set it to "2" so the user stays on
    /// the grid.
    /// </summary>
    protected TextBox hidCurrentPage;
    protected TextBox hidRightToUpdate;
    /// <summary>
    /// Backing store for IsDetailDataChange, kept as "1"/"0" text so client script can read it.
    /// </summary>
    protected TextBox hidDetailDataChange;
    protected TextBox hidDetailDataExist;
    protected TextBox hidBranchNoList;
    protected TextBox hidCurMode;
    /// <summary>
    /// 1-based number of the row the client selected for deletion; btnRowDelete_Click reads it and
    /// clears it after a delete.
    /// </summary>
    protected TextBox hidIsDeleteRow;
    protected TextBox hidCurrSelectedRowId;
    protected TextBox hidCurrSelectedSendRowId;
    protected TextBox hidCurrSelectedbrandRowId;
    protected TextBox hidCurrSelectedBClsRowId;
    protected TextBox hidSelectItemOrSend;
    protected TextBox hidSelectBrandOrCls;
    protected TextBox hidIsSave;
    protected UpdatePanel UpdatePanel3;
    protected System.Web.UI.HtmlControls.HtmlInputText txtTimes;
    protected Button btnTimesOK;
    /// <summary>
    /// Loads the master and detail of a sheet and saves both; the same instance serves every
    /// handler of one request.
    /// </summary>
    private RmVipScoreRuleSheetBll _masterBll = new RmVipScoreRuleSheetBll();

    /// <summary>
    /// Used only for the item data-grant check in gvList_CellEdit; its AlterMessage is what the
    /// user sees when the check refuses an item.
    /// </summary>
    private SheetManageBLL _SMBll = new SheetManageBLL();
    /// <summary>
    /// Receives DetailValid's error text in btnSave_Click.
    /// </summary>
    private string _msg = string.Empty;

    /// <summary>
    /// Kept in ViewState so the header model survives postbacks; every handler reads range_flag and
    /// sheet_no from it, so it must be set in Page_Load before any postback handler runs, and the
    /// model type must be serializable for ViewState.
    /// </summary>
    public t_rm_vipscorerule_master MasterModel
    {
        get { return ViewState["MasterModel"] as t_rm_vipscorerule_master; }
        set { ViewState["MasterModel"] = value; }
    }

    /// <summary>
    /// Reads as true only when the hidden box holds exactly "1"; any other text, including empty,
    /// reads as false.
    /// </summary>
    public bool IsDetailDataChange
    {
        get
        {
            return hidDetailDataChange.Text == "1" ? true : false;
        }
        set
        {
            hidDetailDataChange.Text = value ? "1" : "0";
        }
    }

    /// <summary>
    /// Gates every detail-editing handler and decides in GetDetailData whether a blank input row is
    /// appended. Stored as "1"/"0" in a hidden box so it persists across postbacks.
    /// </summary>
    public bool IsRightToUpdate
    {
        get
        {
            return hidRightToUpdate.Text == "1" ? true : false;
        }
        set
        {
            hidRightToUpdate.Text = value ? "1" : "0";
        }
    }

    //报单标识，true-新单，false-修改、复制等操作
    public bool IsNew
    {
        // Returns false only when Page_Load stored "1", which happens when a sheet_no came in the
        // query string; a sheet created from scratch reads as true.
        get
        {
            if (this.ViewState["IsNew"] == "1")
                return false;
            else
                return true;
        }
    }

    /// <summary>
    /// All setup runs only on the first request; postbacks rely on ViewState, the hidden boxes and
    /// the grid's DtSource.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The branch list is read-only in the browser; btnSave_Click requires it to be
            // non-empty, and its first '|'-separated entry is the branch used for item lookups.
            txtBranchList.Attributes.Add("readonly", "readonly");

            // sheet_no selects an existing sheet; operType "2" makes a copy and "3" forces
            // browse-only for approved sheets.
            string sheetNoInQuery = Request.QueryString["sheet_no"];
            string operType = Request.QueryString["operType"];
            bool bBrowseOnly = false;

            if (!string.IsNullOrEmpty(sheetNoInQuery))
            {
                MasterModel = _masterBll.GetMaster(sheetNoInQuery);
                this.ViewState["IsNew"] = "1";
            }

            // Reached for a new sheet or when the lookup found nothing. The default is range C,
            // unapproved, VIP type Y, valid from today at 00:00:00 until 30 days later at
            // 23:59:59, owned by the current operator and login branch.
            if (MasterModel == null)
            {
                MasterModel = new t_rm_vipscorerule_master();
                MasterModel.sheet_no = string.Empty;
                MasterModel.range_flag = "C";
                MasterModel.approve_flag = "0";
                MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
                MasterModel.oper_date = DateTime.Now;
                MasterModel.oper_man = GVar.OperId;
                MasterModel.vip_type = "Y";
                MasterModel.oper_branch = GVar.LoginBranchNo;
            }
            else if (!GVar.LoginBranchNo.Equals("0000") && !GVar.BranchHeader.Equals("0000"))
            {
                if (MasterModel.oper_branch != GVar.LoginBranchNo)
                {
                    bBrowseOnly = true;
                    lbInfo.Text = "本积分规则单涉及多个分店，必须由总部或加盟总部进行编辑，分店只有浏览权限！";
                }
            }

            // Grid columns and the detail query both depend on the range flag, so a sheet without
            // one is rejected outright.
            if (MasterModel.range_flag.Trim() == string.Empty) throw new Exception("单据数据残缺！");

            //检查是否可修改标志位
            if (MasterModel.approve_flag == "1" || MasterModel.approve_flag == "2" || bBrowseOnly)
            {
                if (operType == "3" || (bBrowseOnly && operType != "2"))
                {
                    IsRightToUpdate = false;
                    gvList.IsEidt = false;

                    IsDetailDataChange = true;

                    txtOperDate.Enabled = false;
                    txtMemo.Enabled = false;
                    txtBeginAndEnd.ctlEnabled = false;
                    txtVipType.ctlEnabled = false;
                    this.radB.Enabled = false;
                    this.radC.Enabled = false;
                    this.radI.Enabled = false;
                    this.btnNO.Enabled = false;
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

            //将model数据显示到页面
            ModelToBaseInfo(MasterModel);
            //根据范围结果展现出明细
            ResetPromoteDetail(MasterModel.sheet_no, MasterModel.range_flag);

            if (!IsRightToUpdate)
            {
                gvList.IsEidt = false;
                gvList.AllowSorting = false;
            }

            // The copy is made after the source sheet's detail was loaded, so its rows stay in the
            // grid and are saved under a new sheet number, because CopySetControls empties
            // sheet_no.
            if (IsRightToUpdate && operType == "2")            //复制时对部份栏位进行清空
            {
                MasterModel = CopySetControls(MasterModel);
                ModelToBaseInfo(MasterModel);
            }

            string js = "initFileds();ShowMainDivByRadio('btnBaseInfo');initControls();";
            RegisterJs(js, this.Page);
        }
    }

    /// <summary>
    /// Runs after the postback handlers on every request, so the hidden flags and the sheet number
    /// shown reflect whatever those handlers changed.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        if (string.IsNullOrEmpty(MasterModel.range_flag))
            hidtxtRangeFlag.Text = string.Empty;
        else
            hidtxtRangeFlag.Text = MasterModel.range_flag.Trim();

        if (!string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            // The header text box shows the formatted sheet number; an unsaved sheet shows
            // nothing.
            txtPlanNo.Text = SIFunctions.FormatSheetNo(MasterModel.sheet_no);
        }
        else
        {
            txtPlanNo.Text = string.Empty;
        }



        // Marks the detail as non-empty when any row has a code in whichever of item_no, cls_no or
        // brand_no the current grid has; blank input rows do not count.
        bool _isExistItems = false;
        if (gvList.DtSource != null)
        {
            if (gvList.DtSource.Columns.Contains("item_no"))
            {
                if (gvList.DtSource.Select(" item_no <> '' ").Length > 0)
                {
                    _isExistItems = true;
                }
            }
            if (gvList.DtSource.Columns.Contains("cls_no"))
            {
                if (gvList.DtSource.Select(" cls_no <> '' ").Length > 0)
                {
                    _isExistItems = true;
                }
            }
            if (gvList.DtSource.Columns.Contains("brand_no"))
            {
                if (gvList.DtSource.Select(" brand_no <> '' ").Length > 0)
                {
                    _isExistItems = true;
                }
            }
        }

        hidDetailDataExist.Text = _isExistItems ? "1" : "0";

        // Both branches register the same script key, so only one tab-switch call is emitted per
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
    /// 将model数据显示到页面
    /// </summary>
    /// <param name="master"></param>
    /// <returns></returns>
    private bool ModelToBaseInfo(t_rm_vipscorerule_master master)
    {
        txtPlanNo.Text = master.sheet_no;
        txtMemo.Text = master.sheet_memo;

        txtBeginAndEnd.Text = master.begin_date?.ToString("yyyy-MM-dd");
        txtBeginAndEnd.Text2 = master.end_date?.ToString("yyyy-MM-dd");
        var _endTime = master.end_date?.ToString("HH:mm:ss");
        if (master.vip_type == string.Empty)
        {
            master.vip_type = "Y";
        }
        txtVipType.objNo.Text = master.vip_type;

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


        txtBranchList.Text = master.branch_list;
        txtOperName.Text = CommonBLL.GetOperName(master.oper_man);
        txtOperDate.Text = PubClass.FormatDate(master.oper_date);
        txtConfirmName.Text = CommonBLL.GetOperName(master.confirm_man);
        txtConfirmDate.Text = PubClass.FormatDate(master.confirm_date);
        txtStopName.Text = CommonBLL.GetOperName(master.stop_man);
        // A null stop date shows as blank; otherwise only the date part is shown.
        txtStopDate.Text = master.stop_date == null ? "" : Convert.ToDateTime(master.stop_date).ToString("yyyy-MM-dd");
        return true;
    }
    /// <summary>
    /// 根据范围结果展现出明细
    /// </summary>
    /// <param name="planNo"></param>
    /// <param name="rangeFlag"></param>
    public void ResetPromoteDetail(string planNo, string rangeFlag)
    {
        List<DataControlField> columns = GetGridViewColumns(rangeFlag);

        if (columns.Count > 0)
        {
            gvList.Columns.Clear();

            foreach (DataControlField col in columns)
            {
                gvList.Columns.Add(col);
            }

            //添加通用栏位
            ColumnsSetting.SetGeneralColunms(gvList);

            DataTable dt = GetDetailData(planNo, rangeFlag);
            gvList.DtSource = dt;
            gvList.DataTableBing();
        }
    }

    /// <summary>
    /// Resets identity, approval, validity dates, operator, confirm and stop details and the branch
    /// list, while keeping the range flag, VIP type and memo. The empty sheet_no makes
    /// btnSave_Click allocate a new number on save.
    /// </summary>
    private t_rm_vipscorerule_master CopySetControls(t_rm_vipscorerule_master MasterModel)
    {
        MasterModel.sheet_no = string.Empty;
        MasterModel.approve_flag = "0";//默认未审核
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
    /// <summary>
    /// 定义后台GridView表头
    /// </summary>
    /// <param name="ruleRange"></param>
    /// <returns></returns>
    private List<DataControlField> GetGridViewColumns(string ruleRange)
    {
        List<DataControlField> columns = new List<DataControlField>();
        if (string.IsNullOrEmpty(ruleRange)) return columns;

        TemplateFieldEx _rowColumn = new TemplateFieldEx();
        _rowColumn.ColName = "row_number";
        _rowColumn.HeaderText = "行号";
        _rowColumn.ColFlag = 1;
        _rowColumn.HeaderStyle.Width = Unit.Pixel(35);
        columns.Add(_rowColumn);

        EditCellField _itemNo = new EditCellField();
        _itemNo.ColName = "item_no";
        _itemNo.DataField = "item_no";
        _itemNo.HeaderText = "货号";
        _itemNo.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx _itemName = new BoundFieldEx();
        _itemName.ColName = "item_name";
        _itemName.DataField = "item_name";
        _itemName.HeaderText = "品名";
        _itemName.HeaderStyle.Width = Unit.Pixel(130);

        BoundFieldEx _salePrice = new BoundFieldEx();
        _salePrice.ColName = "sale_price";
        _salePrice.DataField = "sale_price";
        _salePrice.HeaderText = "零售价";
        _salePrice.HeaderStyle.Width = Unit.Pixel(90);
        _salePrice.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        _salePrice.GlobalFormat = GlobalFormatType.Amount;
        _salePrice.PriceGrant = PriceGrantType.Sale;

        BoundFieldEx _inPrice = new BoundFieldEx();
        _inPrice.ColName = "in_price";
        _inPrice.DataField = "in_price";
        _inPrice.HeaderText = "进价";
        _inPrice.HeaderStyle.Width = Unit.Pixel(90);
        _inPrice.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        _inPrice.GlobalFormat = GlobalFormatType.Amount;
        _inPrice.PriceGrant = PriceGrantType.InPrice;

        EditCellField _brandNo = new EditCellField();
        _brandNo.ColName = "brand_no";
        _brandNo.DataField = "brand_no";
        _brandNo.HeaderText = "品牌编码";
        _brandNo.HeaderStyle.Width = Unit.Pixel(90);
        _brandNo.ByteCount = 6;

        BoundFieldEx _brandName = new BoundFieldEx();
        _brandName.ColName = "brand_name";
        _brandName.DataField = "brand_name";
        _brandName.HeaderText = "品牌名称";
        _brandName.HeaderStyle.Width = Unit.Pixel(130);

        EditCellField _clsNo = new EditCellField();
        _clsNo.ColName = "cls_no";
        _clsNo.DataField = "cls_no";
        _clsNo.HeaderText = "类别编码";
        _clsNo.HeaderStyle.Width = Unit.Pixel(90);

        BoundFieldEx _clsName = new BoundFieldEx();
        _clsName.ColName = "cls_name";
        _clsName.DataField = "cls_name";
        _clsName.HeaderText = "类别名称";
        _clsName.HeaderStyle.Width = Unit.Pixel(130);

        // var_value is the multiplier column shared by all three ranges; DetailValid requires it
        // to be greater than 0 for every filled row.
        EditCellField _ratio = new EditCellField();
        _ratio.ColName = "var_value";
        _ratio.DataField = "var_value";
        _ratio.HeaderText = "倍数值";
        _ratio.HeaderStyle.Width = Unit.Pixel(90);
        _ratio.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        _ratio.GlobalFormat = GlobalFormatType.Amount;

        switch (ruleRange.ToUpper())
        {
            case "A"://全部
                break;
            case "B"://品牌
                columns.Add(_brandNo);
                columns.Add(_brandName);
                columns.Add(_ratio);
                break;
            case "C"://类别
                columns.Add(_clsNo);
                columns.Add(_clsName);
                columns.Add(_ratio);
                break;
            case "I":
                columns.Add(_itemNo);
                columns.Add(_itemName);
                columns.Add(_ratio);
                break;
        }
        return columns;
    }

    /// <summary>
    /// 从数据库中取明细数据（增加条数功能）
    /// </summary>
    /// <param name="sheetNo"></param>
    /// <param name="rangeFlag"></param>
    /// <returns></returns>
    public DataTable GetDetailData(string sheetNo, string rangeFlag)
    {
        DataTable _dtDetail = _masterBll.GetDetail(sheetNo, rangeFlag);
        if (IsRightToUpdate && IsNew)
        {
            _dtDetail.Rows.Add(SetColNumber(_dtDetail.NewRow()));
        }
        return _dtDetail;
    }

    /// <summary>
    /// 得到一条新的明细记录
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public DataRow SetColNumber(DataRow row)
    {
        List<string> _colAmountField = new List<string>();
        _colAmountField.Add("full_amt");
        _colAmountField.Add("full_qty");
        _colAmountField.Add("send_amt");
        _colAmountField.Add("reduce_amt");
        _colAmountField.Add("spec_price");
        _colAmountField.Add("add_amt");
        _colAmountField.Add("limit_qty");
        _colAmountField.Add("vip_num");
        _colAmountField.Add("qty");

        foreach (string _colName in _colAmountField)
        {
            if (row.Table.Columns.Contains(_colName))
            {
                if (_colName.Contains("amt"))
                {
                    row[_colName] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
                else if (_colName.Contains("qty"))
                {
                    row[_colName] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                }
                else if (_colName.Contains("price"))
                {
                    row[_colName] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                }
                else if (_colName.Contains("num"))
                {
                    row[_colName] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
            }
        }

        return row;
    }

    /// <summary>
    /// Called when the range radio changes: the range is taken from the checked radio ("A" when
    /// none is checked) and the grid is rebuilt from an empty sheet number, which discards the
    /// current detail rows. range_flag is updated afterwards so later handlers use the new range.
    /// </summary>
    protected void hidbtnResetDetail_Click(object sender, EventArgs e)
    {
        string _range = "A";
        if (radB.Checked)
            _range = "B";
        else if (radC.Checked)
            _range = "C";
        else if (radI.Checked)
            _range = "I";

        ResetPromoteDetail(string.Empty, _range);

        IsDetailDataChange = false;
        MasterModel.range_flag = _range;
        hidCurrentPage.Text = "2";
    }
    /// <summary>
    /// Only buttons whose CommandName is "gvList" act, and a blank row is appended only when IsAdd
    /// finds the last row filled in.
    /// </summary>
    protected void btnRowAdd_Click(object sender, EventArgs e)
    {
        Button _btn = sender as Button;
        if (_btn.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                if (!IsAdd("gvList"))
                {
                    Alert("已存在空行！", this.Page);
                    return;
                }
                else
                {
                    gvList.DtSource.Rows.Add(SetColNumber(gvList.DtSource.NewRow()));
                    gvList.DataTableBing();
                }
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
        }
    }
    /// <summary>
    /// Checks only the last row, and only the first column from the list that exists in the table,
    /// because of the break: in a brand grid brand_no is found first, so var_value is never checked
    /// there. A code column must be non-empty; full_amt or var_value must be non-zero. An empty
    /// table, or a label other than "gvlist", returns true.
    /// </summary>
    private bool IsAdd(string lable)
    {
        string[] _items = new string[] { "cls_no", "item_no", "brand_no", "full_amt", "var_value" };
        DataRow row = null; ;
        if (lable.ToLower().Equals("gvlist") && gvList.DtSource.Rows.Count > 0)
        {
            row = gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1];
        }
        if (row == null) return true;

        foreach (string _itemNo in _items)
        {
            int _colIndex = row.Table.Columns.IndexOf(_itemNo);
            if (_colIndex >= 0)
            {
                string val = row[_colIndex].ToString().Trim();
                if (_itemNo == "full_amt")
                {
                    if (SIString.TryDec(val) == 0)
                        return false;
                }
                else if (_itemNo == "full_qty")
                {
                    if (SIString.TryDec(val) == 0)
                        return false;
                }
                else if (_itemNo == "var_value")
                {
                    if (SIString.TryDec(val) == 0)
                        return false;
                }
                else if (string.IsNullOrEmpty(val))
                {
                    return false;
                }
                break;
            }
        }
        return true;
    }
    protected void btnRowDelete_Click(object sender, EventArgs e)
    {
        Button _btn = sender as Button;
        if (_btn.CommandName == "gvList")
        {
            if (IsRightToUpdate)
            {
                // The client sends a 1-based row number, so subtracting one gives the index; a
                // value of 0 or less means nothing was selected.
                int deleteRowCount = SIString.TryInt(hidIsDeleteRow.Text) - 1;
                if (deleteRowCount < 0)
                {
                    Alert("请先选择要删除的行!", this.Page);
                    return;
                }
                // At least one row must remain. An index past the end is ignored without a message
                // and leaves the selection in place.
                if (gvList.DtSource.Rows.Count == 1)
                {
                    Alert("最后一行不能刪除!", this.Page);
                    return;
                }
                if (gvList.DtSource.Rows.Count > deleteRowCount)
                {
                    gvList.DtSource.Rows.RemoveAt(deleteRowCount);
                    gvList.DataTableBing();
                    hidIsDeleteRow.Text = string.Empty;
                }
            }
            else
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
        }
    }

    /// <summary>
    /// 品牌与类别查询选择框的数据录入
    /// </summary>
    protected void hidbtnSelects_Click(object sender, EventArgs e)
    {
        string _selects = hidtxtSelects.Text.Trim();
        if (_selects == string.Empty)
        {
            return;
        }

        string[] _strArrSelects = _selects.Split(',');
        if (!IsRightToUpdate)
        {
            Alert("当前状态下不能编辑明细！", this.Page);
            return;
        }

        // The read-only check comes before the DtSource check, so a read-only page alerts even
        // when there is no grid data.
        if (gvList.DtSource == null) return;

        if (MasterModel.range_flag == "B")
        {
            _strArrSelects = _selects.Split('|');
            BDItemBrandBll brandBll = new EVMETOR.ISHOP4.BLL.BDItemBrandBll();

            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    // Only a trailing row with an empty code is dropped, so the new rows are
                    // inserted before the blank input row that is added back at the end.
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["brand_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }
            }

            foreach (string _no in _strArrSelects)
            {
                if (!string.IsNullOrEmpty(_no))
            {
                // Codes already in the grid are skipped, so selecting the same brand twice leaves
                // a single row.
                DataRow[] row = gvList.DtSource.Select(" brand_no = '" + _no.Trim() + "'");
                if (row.Length <= 0)
                {
                    DataRow _newRow = gvList.DtSource.NewRow();
                    _newRow["brand_no"] = _no;
                    _newRow["brand_name"] = brandBll.getBrandName(_no);
                    this.SetColNumber(_newRow);
                    gvList.DtSource.Rows.Add(_newRow);
                }
            }
            }
            // The re-added blank row is a plain NewRow without zeroed numeric columns, and it is
            // added only when the table is not empty.
            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
        }

        if (MasterModel.range_flag == "C")
        {
            _strArrSelects = _selects.Split('|');
            BDItemClsBll clsBll = new EVMETOR.ISHOP4.BLL.BDItemClsBll();

            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["cls_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }
            }

            foreach (string _no in _strArrSelects)
            {
                if (!string.IsNullOrEmpty(_no))
                {
                    DataRow[] row = gvList.DtSource.Select(" cls_no = '" + _no.Trim() + "'");
                    if (row.Length <= 0)
                    {
                        DataRow _newRow = gvList.DtSource.NewRow();
                        _newRow["cls_no"] = _no;
                        _newRow["cls_name"] = clsBll.GetClsName(_no);
                        this.SetColNumber(_newRow);
                        gvList.DtSource.Rows.Add(_newRow);
                    }
                }
            }

            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
        }

        if (MasterModel.range_flag == "I")
        {
            BDItemInfoBll infoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();//商品信息表

            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                    {
                        gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                    }
                }
            }

            foreach (string _no in _strArrSelects)
            {
                // Items for which GetItemStatusN returns true are skipped without a message.
                if (!string.IsNullOrEmpty(_no) && !infoBll.GetItemStatusN(_no))
                {
                    DataRow[] row = gvList.DtSource.Select(" item_no = '" + _no.Trim() + "'");
                    if (row.Length <= 0)
                    {
                        DataRow _newRow = gvList.DtSource.NewRow();
                        _newRow["item_no"] = _no;

                        // Item name and prices come from the first branch in the '|'-separated
                        // branch list; an empty list gives an empty branch number. When the lookup
                        // returns nothing, the row keeps only its item number.
                        string _branchNo = txtBranchList.Text.Split('|')[0];
                        DataRow _dr = infoBll.GetItemInfoForPromote(_no, _branchNo);  //获取Items表信息

                        if (_dr != null)
                        {
                            _newRow["item_name"] = _dr["item_name"];
                            _newRow["sale_price"] = Convert.ToDecimal(_dr["sale_price"]).ToString(GVar.PriceFormat);
                            _newRow["in_price"] = Convert.ToDecimal(_dr["price"]).ToString(GVar.PriceFormat);
                        }
                        this.SetColNumber(_newRow);
                        gvList.DtSource.Rows.Add(_newRow);
                    }
                }
            }

            if (_strArrSelects.Length > 0)
            {
                if (gvList.DtSource.Rows.Count > 0)
                {
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                }
            }
        }

        gvList.DataTableBing();
        IsDetailDataChange = true;
        hidSelectBrandOrCls.Text = "0";
        hidCurrentPage.Text = "2";
    }

    /// <summary>
    /// Returns the largest integer in the row_id column, or 0 for an empty table, a missing column
    /// or values that are all 0 or less; for example, row_id values 3, 7 and blank give 7.
    /// </summary>
    protected int Get_gvlistCol()
    {
        if (gvList.DtSource.Rows.Count > 0)
        {
            int col = 0, maxcol = 0;
            string columnName = "row_id";
            foreach (DataRow _row in gvList.DtSource.Rows)
            {
                int _colIndex = _row.Table.Columns.IndexOf(columnName);
                if (_colIndex >= 0)
                {
                    string val = _row[_colIndex].ToString().Trim();
                    col = SIString.TryInt(val);

                    if (col > maxcol) maxcol = col;
                }
            }
            if (maxcol > 0) return maxcol;
            else
                return 0;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 确认
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DateTime dtBegin = DateTime.Now;
        DateTime dtEnd = DateTime.Now;

        if (!DateTime.TryParse(txtBeginAndEnd.Text, out dtBegin))
        {
            Alert("有效开始日期有误,请重新输入！", this.Page);
            return;
        }

        if (!DateTime.TryParse(txtBeginAndEnd.Text2, out dtEnd))
        {
            Alert("有效结束日期有误,请重新输入！", this.Page);
            return;
        }

        if (dtBegin > dtEnd)
        {
            Alert("有效开始日期不能大于有效结束日期,请重新输入！", this.Page);
            return;
        }
        // Both the start and end dates must be today or later, so saving a sheet whose start date
        // has already passed requires the start date to be changed.
        if (Convert.ToDateTime(this.txtBeginAndEnd.Text.Trim()) < DateTime.Today)
        {
            Alert("有效开始日期必须是今天或今天之后,请重新输入！", this.Page);
            return;
        }
        if (Convert.ToDateTime(this.txtBeginAndEnd.Text2.Trim()) < DateTime.Today)
        {
            Alert("有效结束日期必须是今天或今天之后,请重新输入！", this.Page);
            return;
        }

        if (txtVipType.objNo.Text.Trim() == string.Empty)
        {
            Alert("会员等级不能为空！", this.Page);
            return;
        }

        // "ALL" and "N" are refused, "Y" is accepted without a lookup, and any other code must
        // exist as a VIP type.
        if (txtVipType.objNo.Text.Trim().ToUpper() == "ALL" || txtVipType.objNo.Text.Trim().ToUpper() == "N")
        {
            Alert("所选会员等级不能为不做限制、非会员，只能为具体会员等级或所有会员！请重新输入", this.Page);
            return;
        }
        if (txtVipType.objNo.Text.Trim().ToUpper() != "ALL" && txtVipType.objNo.Text.Trim().ToUpper() != "N" && txtVipType.objNo.Text.Trim().ToUpper() != "Y")
        {
            RMVipTypeBll vipTypeBll = new RMVipTypeBll();
            if (!vipTypeBll.Exists(txtVipType.objNo.Text.Trim()))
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
        // Set before DetailValid so that a detail error leaves the user on the detail tab.
        hidCurrentPage.Text = "2";
        if (!DetailValid(ref _msg))
        {
            Alert(_msg, this.Page);
            return;
        }

        BaseInfoToModel(MasterModel);

        // Called only to get an empty table with the saved detail layout; its rows are cleared and
        // refilled from the grid.
        DataTable dt = _masterBll.GetDetail(string.Empty);
        dt.Rows.Clear();

        string _itemNo = string.Empty;
        //遍历gvList
        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            DataRow row = gvList.DtSource.Rows[i];
            // Each grid has only one of the three code columns, so each row adds at most one
            // var_code/var_value pair, and rows with a blank code (such as the trailing input row)
            // are skipped.
            if (gvList.DtSource.Columns.Contains("brand_no"))
            {
                _itemNo = SIString.TryStr(row["brand_no"]).Trim();
                if (_itemNo == string.Empty) continue;

                DataRow _dr = dt.NewRow();
                _dr["var_code"] = _itemNo;
                _dr["var_value"] = SIString.TryStr(row["var_value"]).Trim();
                dt.Rows.Add(_dr);
            }
            if (gvList.DtSource.Columns.Contains("cls_no"))
            {
                _itemNo = SIString.TryStr(row["cls_no"]).Trim();
                if (_itemNo == string.Empty) continue;

                DataRow _dr = dt.NewRow();
                _dr["var_code"] = _itemNo;
                _dr["var_value"] = SIString.TryStr(row["var_value"]).Trim();
                dt.Rows.Add(_dr);
            }
            if (gvList.DtSource.Columns.Contains("item_no"))
            {
                _itemNo = SIString.TryStr(row["item_no"]).Trim();
                if (_itemNo == string.Empty) continue;

                DataRow _dr = dt.NewRow();
                _dr["var_code"] = _itemNo;
                _dr["var_value"] = SIString.TryStr(row["var_value"]).Trim();
                dt.Rows.Add(_dr);
            }
        }

        if (dt.Rows.Count <= 0)
        {
            Alert("明细解析数据为空，异常！", this.Page);
            return;
        }

        // A sheet number with the "JF" prefix is allocated only on the first save, or after a copy
        // cleared it; later saves reuse the number.
        if (string.IsNullOrEmpty(MasterModel.sheet_no))
        {
            MasterModel.sheet_no = PubClass.GetSheetNo("JF");
        }

        string backMsg = string.Empty;
        //保存
        if (_masterBll.SavaData(MasterModel, dt, ref backMsg))
        {
            this.hidIsSave.Text = "1";

            // After a successful save the grid is reloaded from the stored detail without a blank
            // input row. HIsClose "1" closes the parent window instead of showing the result
            // message.
            DataTable _dtDetail = _masterBll.GetDetail(MasterModel.sheet_no, MasterModel.range_flag);
            gvList.DtSource = _dtDetail;
            gvList.DataTableBing();
            if (HIsClose.Value.Equals("1"))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "close", "parent.close();", true);
            }
            else
            {
                Alert(backMsg, this.Page);
            }
        }
        else
        {
            this.hidIsSave.Text = "0";
            Alert(backMsg, this.Page);
        }
    }

    /// <summary>
    /// Rows with a blank code are skipped through continue, so blank input rows neither count nor
    /// fail. Each row with a code counts as valid and must have var_value above 0. For example, row
    /// 2 with a brand and multiplier 0 gives "第2行中，品牌[&lt;brand name&gt;]的倍数值不能小于等于0！". The check
    /// stops at the first bad row. A grid with no code column, such as range A, always ends with
    /// the no-valid-data message.
    /// </summary>
    public bool DetailValid(ref string retMsg)
    {
        retMsg = string.Empty;
        string _msg = string.Empty;

        int _validCount = 0;

        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            DataRow row = gvList.DtSource.Rows[i];
            _msg = "第" + (i + 1).ToString() + "行中，";

            if (gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Columns.Contains("brand_name"))
            {
                if (SIString.TryStr(row["brand_no"]).Trim() == string.Empty) continue;
                _msg = _msg + "品牌[" + SIString.TryStr(row["brand_name"]).Trim() + "]的";
                _validCount++;
            }
            if (gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Columns.Contains("cls_name"))
            {
                if (SIString.TryStr(row["cls_no"]).Trim() == string.Empty) continue;
                _msg = _msg + "类别[" + SIString.TryStr(row["cls_name"]).Trim() + "]的";
                _validCount++;
            }
            if (gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Columns.Contains("item_name"))
            {
                if (SIString.TryStr(row["item_no"]).Trim() == string.Empty) continue;
                _msg = _msg + "商品[" + SIString.TryStr(row["item_name"]).Trim() + "]的";
                _validCount++;
            }
            if (gvList.DtSource.Columns.Contains("var_value") && SIString.TryDec(row["var_value"]) <= 0)
            {
                _msg = _msg + "倍数值不能小于等于0！";
                retMsg = _msg;
                return false;
            }
        }

        if (_validCount == 0)
        {
            retMsg = "明细中不存在有效数据！请输入！";
            return false;
        }

        return true;
    }

    /// <summary>
    /// The begin date is parsed from the date text, so it starts at midnight; " 23:59:59" is
    /// appended to the end date so the last day counts in full. The range flag is not read from the
    /// radios here: it comes from MasterModel, which hidbtnResetDetail_Click keeps current. Always
    /// returns true.
    /// </summary>
    private bool BaseInfoToModel(t_rm_vipscorerule_master master)
    {
        master.sheet_memo = txtMemo.Text.Trim();

        master.begin_date = Convert.ToDateTime(txtBeginAndEnd.Text);
        master.end_date = Convert.ToDateTime(txtBeginAndEnd.Text2 + " 23:59:59");
        master.vip_type = txtVipType.objNo.Text;

        master.branch_list = txtBranchList.Text;

        return true;
    }

    /// <summary>
    /// Fires for each edited cell. The edited code column for the current range is checked against
    /// master data: a blank code clears the name, an unknown or duplicate code cancels the edit,
    /// and a valid code is replaced with the stored code and name. A second pass resets the
    /// multiplier of rows with a blank code. Finally, editing the last grid row appends a new blank
    /// row.
    /// </summary>
    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        IsDetailDataChange = true;

        if (MasterModel.range_flag == "B" && e.ColumnName == "brand_no")
        {
            BDItemBrandBll brandBll = new BDItemBrandBll();
            string _brandNo = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
            if (_brandNo == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                SetColNumber(e.CurrentRow);
                return;
            }

            if (!brandBll.Exists(_brandNo))
            {
                Alert("该品牌不存在！", this.Page);
                e.Cancel = true;
                return;
            }

            DataTable _dt = brandBll.getBrandInfo(_brandNo);
            if (_dt != null && _dt.Rows.Count > 0)
            {
                _brandNo = SIString.TryStr(_dt.Rows[0]["item_brand"]);
                DataRow[] row = gvList.DtSource.Select(" brand_no = '" + _brandNo.Trim() + "'");
                // The edited row already holds the code, so only more than one match means another
                // row has the same brand.
                if (row.Length > 1)
                {
                    Alert("页面已经存在[" + _brandNo.Trim() + "]品牌，请重新输入！", this.Page);
                    e.Cancel = true;
                    return;
                }

                e.CurrentRow["brand_no"] = SIString.TryStr(_dt.Rows[0]["item_brand"]);
                e.CurrentRow["brand_name"] = SIString.TryStr(_dt.Rows[0]["item_brandname"]);
            }

            SetColNumber(e.CurrentRow);
        }

        if (MasterModel.range_flag == "C" && e.ColumnName == "cls_no")
        {
            BDItemClsBll clsBll = new BDItemClsBll();
            string _clsNo = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();
            if (_clsNo == string.Empty)
            {
                e.CurrentRow["cls_name"] = string.Empty;
                SetColNumber(e.CurrentRow);
                return;
            }

            // The category lookup passes "0" as its second argument.
            if (!clsBll.Exists(_clsNo, "0"))
            {
                Alert("该类别不存在！", this.Page);
                e.Cancel = true;
                return;
            }

            DataTable _dt = clsBll.GetClsInfo(_clsNo);
            if (_dt != null && _dt.Rows.Count > 0)
            {
                _clsNo = SIString.TryStr(_dt.Rows[0]["item_clsno"]);
                DataRow[] row = gvList.DtSource.Select(" cls_no = '" + _clsNo.Trim() + "'");
                if (row.Length > 1)
                {
                    Alert("页面已经存在[" + _clsNo.Trim() + "]类别，请重新输入！", this.Page);
                    e.Cancel = true;
                    return;
                }

                e.CurrentRow["cls_no"] = SIString.TryStr(_dt.Rows[0]["item_clsno"]);
                e.CurrentRow["cls_name"] = SIString.TryStr(_dt.Rows[0]["item_clsname"]);
            }

            SetColNumber(e.CurrentRow);
        }

        if (MasterModel.range_flag == "I" && e.ColumnName == "item_no")
        {
            string _sourcItemNo = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
            if (string.IsNullOrEmpty(_sourcItemNo))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            BDItemInfoBll infoBll = new BDItemInfoBll();//商品信息表
            SheetManageBLL sheetBll = new SheetManageBLL();
            //获得商品编码
            _sourcItemNo = sheetBll.GetItemNoByBar(_sourcItemNo);
            if (string.IsNullOrEmpty(_sourcItemNo))
            {
                Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]不存在！", this.Page);
                e.CurrentRow["item_no"] = string.Empty;
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }

            string _branchNo = this.txtBranchList.Text.Split('|')[0];
            DataRow[] row = gvList.DtSource.Select(" item_no = '" + _sourcItemNo.Trim() + "'");
            // After barcode resolution the edited row may not yet hold the item number, so a
            // single match that is not the edited row also counts as a duplicate.
            if (row.Length > 1 || (row.Length == 1 && row[0] != e.CurrentRow))
            {
                Alert("页面已经存在[" + _sourcItemNo.Trim() + "]商品，请重新输入！", this.Page);
                e.Cancel = true;
                return;
            }
            // Checks in order: data grant for the first branch under document type "JF", then
            // discontinued or stopped status at that branch, then existence. Each refusal cancels
            // the edit.
            if (!_SMBll.GetItemDataGrantBranch(_sourcItemNo, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant,
                GVar.DataGrantType, _branchNo, "JF"))
            {
                Alert(_SMBll.AlterMessage, this.Page);
                e.Cancel = true;
                return;
            }
            if (infoBll.GetItemStatusByBranch(_sourcItemNo, _branchNo))
            {
                Alert("该商品已淘汰或停售！", this.Page);
                e.Cancel = true;
                return;
            }

            if (!infoBll.Exists(_sourcItemNo))
            {
                Alert("该商品不存在！", this.Page);
                e.Cancel = true;
                return;
            }

            BDItemInfoBll _bll = new BDItemInfoBll();//商品信息表
            DataRow _dr = _bll.GetItemInfoForPromote(_sourcItemNo, _branchNo);  //获取Items表信息

            if (_dr != null)
            {
                // The stored item number is saved upper-cased, and prices use PriceFormat.
                e.CurrentRow["item_no"] = _sourcItemNo.ToUpper().Trim();
                e.CurrentRow["item_name"] = _dr["item_name"];
                e.CurrentRow["sale_price"] = Convert.ToDecimal(_dr["sale_price"]).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(_dr["price"]).ToString(GVar.PriceFormat);
            }

            SetColNumber(e.CurrentRow);
        }

        // Runs for every column edit, including var_value: a row whose code is blank gets its name
        // cleared and its multiplier reset to zero, and the method returns before the new-row
        // step.
        if (MasterModel.range_flag == "B")
        {
            string _brandNo = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
            if (_brandNo == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }
        }
        else if (MasterModel.range_flag == "C")
        {
            string _clsNo = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();
            if (_clsNo == string.Empty)
            {
                e.CurrentRow["cls_name"] = string.Empty;
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }
        }
        else if (MasterModel.range_flag == "I")
        {
            string _sourcItemNo = SIString.TryStr(e.CurrentRow["item_no"]).Trim();

            if (string.IsNullOrEmpty(_sourcItemNo))
            {
                e.CurrentRow["item_name"] = string.Empty;
                e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                e.CurrentRow["var_value"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                SetColNumber(e.CurrentRow);
                return;
            }
        }

        // When the edited row is the last grid row, a blank row is appended and the grid rebound.
        // BreakNow is set because the rows were rebuilt in the middle of the edit event.
        if (MasterModel.range_flag != "A")
        {
            if (e.RowIndex == gvList.Rows.Count - 1)
            {
                gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                gvList.DataTableBing();
                e.BreakNow = true;
            }
        }
    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        DataControlRowType rowType = e.Row.RowType;
    }
    protected void gvList_Bind()
    {

    }

    /// <summary>
    /// Copies the value typed in txtTimes into var_value of every row that has a code for the
    /// checked range; blank rows are skipped. The value is copied as typed, and DetailValid checks
    /// it on save. When no radio is checked, every row receives the value.
    /// </summary>
    protected void btnPatchTimes_Click(object sender, EventArgs e)
    {
        if (!IsRightToUpdate)
        {
            Alert("当前状态下不能编辑明细！", this.Page);
            return;
        }
        string str = txtTimes.Value.ToString();

        if (gvList.DtSource == null) return;
        if (!gvList.DtSource.Columns.Contains("var_value")) return;

        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
        {
            if (radI.Checked && gvList.DtSource.Rows[i]["item_no"].ToString().Trim() == string.Empty)
            {
                continue;
            }
            else if (radC.Checked && gvList.DtSource.Rows[i]["cls_no"].ToString().Trim() == string.Empty)
            {
                continue;
            }
            else if (radB.Checked && gvList.DtSource.Rows[i]["brand_no"].ToString().Trim() == string.Empty)
            {
                continue;
            }
            else
            {
                gvList.DtSource.Rows[i]["var_value"] = str;
            }
        }
        gvList.DataTableBing();
        IsDetailDataChange = true;
        hidCurrentPage.Text = "2";
    }
}
