/*
 * Backs the page that adds, edits or copies a count-based plan (计次方案) with four grids: deduction
 * items, promotion items, recharge branches and use branches. On the first request, Page_Load
 * fills the dropdowns through initUI, then GetData loads the plan named by the server_no query
 * value (as a copy when isCopy is "1") or sets defaults for a new plan. The grid handlers change
 * each grid's DtSource table and rebind it. btnInsert_Click builds a t_rm_vip_storedinfo from the
 * controls, checks the grid rows, runs validateBeforeSave and validateItemStockType, and then
 * inserts or updates. hidIsChanged is set to "1" by the selection handlers and back to "0" after a
 * successful save.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using System.Web.UI.WebControls;

/// <summary>
/// 修改计次方案基本信息
/// </summary>
public partial class ProCode_Vip_JCPlanDetail : BasePage
{
    readonly BDBranchInfoBll _bif = new BDBranchInfoBll();
    readonly BDBaseCodeBll _baseCodeBll = new BDBaseCodeBll();
    /// <summary>
    /// Reads and writes plan headers, plan item rows, branch lists, service lists and item lookups
    /// for this page.
    /// </summary>
    private readonly RmVipStoredInfoBll _storedInfoBll = new RmVipStoredInfoBll();
    private readonly BDBranchAreaBll _bab = new BDBranchAreaBll();
    /// <summary>
    /// Handles only the edit-time permission, duplicate-number and reference checks in
    /// btnInsert_Click.
    /// </summary>
    private readonly RmVipStoredBll _sBll = new RmVipStoredBll();

    /// <summary>
    /// Passed as the branch-type argument to GetStoredBranch and UpdateStoredBranch, so one call
    /// loads or writes the recharge-branch list (this value) and another the use-branch list.
    /// </summary>
    private const string BRANCH_FLAG_RECHARGE = "0";
    private const string BRANCH_FLAG_USE = "1";

    /// <summary>
    /// Held in ViewState so it survives postbacks; btnInsert_Click compares it with "方案新增" to
    /// decide whether a successful save clears the form for another entry.
    /// </summary>
    private string strTitle
    {
        get { return Convert.ToString(ViewState["strTitle"] ?? ""); }
        set { ViewState["strTitle"] = value; }
    }

    /// <summary>
    /// Client id of an element in the parent window that btnClose_Click clicks to refresh it; it
    /// defaults to "noRefreshid" when the query string gave none.
    /// </summary>
    public string Refreshid
    {
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }

    /// <summary>
    /// All setup runs only on the first request, because postbacks rely on ViewState and the grids'
    /// DtSource tables, and reloading would overwrite what the user typed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Pressing Enter while the save button has focus fires a client click on it, found
            // through its generated ClientID.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"];
            }
            // initUI must run before GetData, because GetData selects values in dropdowns that
            // initUI binds.
            initUI();
            GetData();
            // The three tab buttons ask the client function ShowIsDiv first and cancel their
            // postback when it returns false; the first tab is then shown by default.
            btnBranch.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnBranch')) return false;");
            btnItem.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnItem')) return false;");
            btnItemPro.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnItemPro')) return false;");
            RegisterJs("TabShowDiv('divBlock1','btnBranch');", Page);
        }
        // Set on every request, not only the first.
        Page.Title = "方案维护";
    }

    public void GetData()
    {
        //计次方案编码自动生成
        string jc_server_no_auto = PubClass.GetSystemValue("jc_server_no_auto", "0");
        // A server_no in the query string means edit mode, or copy mode when isCopy is "1";
        // otherwise the page opens a new plan.
        if (Request.QueryString["server_no"] != null)
        {
            bool isCopy = Request.QueryString["isCopy"] == "1";
            strTitle = "方案修改 ";
            cbxAdd.Checked = false;
            cbxAdd.Enabled = false;
            string server_no = Request.QueryString["server_no"];
            // hidServerNo decides the save path: blank means insert and a value means update of
            // that plan number.
            hidServerNo.Text = server_no;
            DataTable dataTable = _storedInfoBll.GetPlanByID1(server_no);
            if (dataTable.Rows.Count > 0)
            {
                //总部非统配，门店不可以修改总部的方案
                if ("0".Equals(dataTable.Rows[0]["limit_sendbranch"].ToString()) && GVar.LoginBranchNo != "0000" && GVar.OperId != "1001")
                {
                    // Saving is turned off when the stored plan has limit_sendbranch "0", the
                    // login branch is not "0000" and the operator id is not "1001"; any one of
                    // those failing leaves the button enabled.
                    btnSave.Enabled = false;
                }
                else
                {
                    btnSave.Enabled = true;
                }
                // A copy clears hidServerNo so the save takes the insert path, and the plan number
                // field is left empty for a new number, which is locked when auto numbering ("1")
                // is on.
                if (isCopy)
                {
                    strTitle = "方案复制 ";
                    hidServerNo.Text = "";
                    txtplan_no.Enabled = true;
                    if (jc_server_no_auto == "1")
                    {//自动,则不可修改编号
                        txtplan_no.Enabled = false;
                    }
                }
                else
                {
                    // In plain edit mode the number is shown but locked, because the update path
                    // keys on hidServerNo rather than on this textbox.
                    txtplan_no.Enabled = false;
                    txtplan_no.Text = dataTable.Rows[0]["server_no"].ToString();
                }
                txtplan_name.Text = dataTable.Rows[0]["server_name"].ToString();
                chkTY.Checked = SIString.TryStr(dataTable.Rows[0]["demo_flag"],"0").Trim() == "1";
                // The two change handlers called here only mark hidIsChanged; they run before the
                // values are selected.
                ddljctype_option_SelectChanged(null, null);
                ddljctype_option.SelectedValue = dataTable.Rows[0]["server_id"].ToString();
                ddlserverid_option_SelectChanged(null, null);
                ddlServerId.SelectedValue = dataTable.Rows[0]["service_id"].ToString();
                Ddljcstoredflag_option.SelectedValue = dataTable.Rows[0]["stored_flag"].ToString();
                // The stored-flag handler clears txtcomsum_count for a normal card, so it has to
                // run before the loaded consum_count is written below, or the loaded count would
                // be wiped.
                Ddljcstoredflag_option_SelectChanged(Ddljcstoredflag_option, new EventArgs());
                txtplan_flag.SelectedValue = dataTable.Rows[0]["stop_flag"].ToString();
                ckBeginFlag.Checked = SIString.TryStr(dataTable.Rows[0]["begin_flag"], "0").Trim() == "1";
                comsum_amt.Text = dataTable.Rows[0]["consum_amt"].ToString();
                cost_amt.Text = dataTable.Rows[0]["cost_amt"].ToString();
                single_cost_amt.Text = dataTable.Rows[0]["single_cost_amt"].ToString();
                txtcomsum_count.Text = dataTable.Rows[0]["consum_count"].ToString();
                ddlValidDays.Text = dataTable.Rows[0]["valid_days"].ToString();
                txtMemo.Text = dataTable.Rows[0]["memo"].ToString();
                lblOperName.Text = dataTable.Rows[0]["oper_name"].ToString();
                lblOperDate.Text = dataTable.Rows[0]["oper_date"].ToString();
                lblLastOperName.Text = dataTable.Rows[0]["last_oper_name"].ToString();
                lblLastOperDate.Text = dataTable.Rows[0]["last_oper_date"].ToString();

                // Applied after the loaded values so a non-normal card always shows "不限" and a
                // blank validity, with the count, validity and gift fields locked, whatever the
                // database row holds.
                if (Ddljcstoredflag_option.SelectedValue != JCPlanStoredFlag.NormalCard.ToString("d"))
                {
                    txtcomsum_count.Enabled = false;
                    ddlValidDays.Enabled = false;
                    txtcomsum_count.Text = "不限";
                    ddlValidDays.Text = "";
                    send_count.Enabled = false;
                    send_count.Text = string.Empty;
                    send_flag.Enabled = false;
                    send_flag.Checked = false;
                    limit_use_day.Enabled = limit_use_month.Enabled = true;
                }

                ddl_bonus.SelectedValue = dataTable.Rows[0]["bonus_type"].ToString();
                // SetBonusType must follow the selection so the label text and the visibility of
                // bonus_value match the loaded bonus type.
                SetBonusType();
                bonus_value.Text = dataTable.Rows[0]["bonus_value"].ToString();

                dpfm_type.SelectedValue = dataTable.Rows[0]["dpfm_type"].ToString();
                return_rate.Text = dataTable.Rows[0]["return_rate"].ToString();
                send_count.Text = dataTable.Rows[0]["send_count"].ToString();
                send_flag.Checked = SIString.TryStr(dataTable.Rows[0]["send_flag"],"0").Trim() == "1";
                limit_use_day.Text = dataTable.Rows[0]["limit_use_day"].ToString();
                limit_use_month.Text = dataTable.Rows[0]["limit_use_month"].ToString();
                txtBeginDateALL.Text = SIString.TryStr(dataTable.Rows[0]["begin_date"]);
                txtEndDateALL.Text = SIString.TryStr(dataTable.Rows[0]["end_date"]);
                // Both limit flags are stored as "1"/"0" strings; anything other than "1" leaves
                // the box unchecked.
                chkLimitSendBranch.Checked = "1".Equals(dataTable.Rows[0]["limit_sendbranch"].ToString());
                chkLimitUseBranch.Checked = "1".Equals(dataTable.Rows[0]["limit_usebranch"].ToString());

                // The is_sync_online column may be missing from the result; in that case, or when
                // its value is empty, "1" is selected.
                dropIsSyncOnLine.SelectedValue = dataTable.Columns.Contains("is_sync_online")
                   ? SIString.TryStr(dataTable.Rows[0]["is_sync_online"], "1")
                   : "1";
                txtGiftPackage.objNo.Text = dataTable.Rows[0]["gift_sheet_no"].ToString();
            }
            //方案商品
            DataTable dataTable2 = _storedInfoBll.GetPlanItemInfoByID(server_no, 0);
            // A plan without deduction items still gets a table with one blank row, so the grid
            // always has a row to edit.
            if (dataTable2 == null || dataTable2.Rows.Count == 0)
            {
                dataTable2 = GetNewTable();
            }
            gvStandard.DtSource = dataTable2;
            //可充值门店
            gvSBList.DtSource = _storedInfoBll.GetStoredBranch(server_no, BRANCH_FLAG_RECHARGE);
            //可使用门店
            gvUBList.DtSource = _storedInfoBll.GetStoredBranch(server_no, BRANCH_FLAG_USE);
            //方案促销商品
            DataTable dataTable3 = _storedInfoBll.GetPlanItemInfoByID(server_no, 1);
            // Same fallback as above, using the promotion layout whose blank row has quantity 999.
            if (dataTable3 == null || dataTable3.Rows.Count == 0)
            {
                dataTable3 = GetNewTablePro();
            }
            gvItemPro.DtSource = dataTable3;
        }
        else
        {
            // New-plan mode: the number is typed by hand unless jc_server_no_auto is "1", in which
            // case it is generated on save.
            strTitle = "方案新增";
            txtplan_no.Enabled = true;
            if (jc_server_no_auto == "1")
            {//自动,则不可修改编号
                txtplan_no.Enabled = false;
            }
            // New mode expects server_id in the query string and preselects it as the plan type.
            var server_id = Request.QueryString["server_id"].ToString();
            ddljctype_option_SelectChanged(null, null);
            ddljctype_option.SelectedValue = server_id;
            Ddljcstoredflag_option.SelectedValue = JCPlanStoredFlag.NormalCard.ToString("d");
            Ddljcstoredflag_option_SelectChanged(Ddljcstoredflag_option, new EventArgs());
            comsum_amt.Text = "";
            txtcomsum_count.Text = "";
            ddlValidDays.Text = "";
            txtplan_flag.SelectedValue = "0";
            cost_amt.Text = "";
            single_cost_amt.Text = "";
            // New plans start with the bonus type that keeps the default (bonus value hidden),
            // proportional dpfm_type and zeroed rates; these defaults must be changed before a
            // non-normal card can pass validateBeforeSave.
            ddl_bonus.SelectedValue = JCPlanBonusType.KeepTheSame.ToString("d");
            SetBonusType();
            bonus_value.Text = "0.0000";
            dpfm_type.SelectedValue = JCPlanDpfmType.Proportion.ToString("d");
            return_rate.Text = "0.0000";
            send_count.Text = string.Empty;
            send_flag.Checked = false;
            limit_use_day.Text = string.Empty;
            limit_use_month.Text = string.Empty;
            // A login branch other than "0000" must restrict recharge branches, so the box is
            // checked and locked, matching the first check in btnInsert_Click.
            if (!"0000".Equals(GVar.LoginBranchNo))
            {
                chkLimitSendBranch.Checked = true;
                chkLimitSendBranch.Enabled = false;
            }
            ckBeginFlag.Checked = false;//启用效期设置
            DataTable dataTable2 = GetNewTable();
            gvStandard.DtSource = dataTable2;

            DataTable dataTable3 = GetNewTablePro();
            gvItemPro.DtSource = dataTable3;

            gvSBList.DtSource = GetBranchNewTable();
            gvUBList.DtSource = GetBranchNewTable();
        }
        // Every grid is bound once at the end, after all four DtSource tables have been chosen on
        // either path.
        gvStandard.DataTableBing();
        gvItemPro.DataTableBing();
        gvSBList.DataTableBing();
        gvUBList.DataTableBing();
    }

    /// <summary>
    /// Builds the deduction-item grid layout with one blank row. The columns are untyped, so values
    /// are stored as given, and DataRow lookups by column name ignore case, so "item_no" below
    /// reaches the ITEM_NO column.
    /// </summary>
    protected DataTable GetNewTable()
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.Add("CONSUME_DEDUCT");
        dataTable.Columns.Add("ITEM_NO");
        dataTable.Columns.Add("ITEM_NAME");
        dataTable.Columns.Add("REAL_QTY");
        dataTable.Columns.Add("VALID_PRICE");
        dataTable.Columns.Add("SUB_AMT");
        dataTable.Columns.Add("sale_price");
        dataTable.Columns.Add("UNIT_NO");
        dataTable.Columns.Add("ITEM_SIZE");
        dataTable.Columns.Add("item_clsname");
        dataTable.Columns.Add("item_brandname");
        dataTable.Columns.Add("item_barcode");

        DataRow dataRow = dataTable.NewRow();
        // The blank row starts not deducted, with zero quantity, price and subtotal; the save loop
        // skips it because item_no is empty.
        dataRow["CONSUME_DEDUCT"] = false;
        dataRow["item_no"] = "";
        dataRow["ITEM_NAME"] = "";
        dataRow["item_no"] = "";
        dataRow["REAL_QTY"] = "0";
        dataRow["VALID_PRICE"] = "0";
        dataRow["SUB_AMT"] = "0";
        dataRow["sale_price"] = "0";
        dataRow["UNIT_NO"] = "";
        dataRow["ITEM_SIZE"] = "";
        dataRow["item_clsname"] = "";
        dataRow["item_brandname"] = "";
        dataRow["item_barcode"] = "";
        dataTable.Rows.Add(dataRow);
        return dataTable;
    }

    /// <summary>
    /// Builds the promotion-item layout with one blank row; unlike the deduction layout it has no
    /// CONSUME_DEDUCT, SUB_AMT or item_barcode columns.
    /// </summary>
    protected DataTable GetNewTablePro()
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.Add("ITEM_NO");
        dataTable.Columns.Add("ITEM_NAME");
        dataTable.Columns.Add("VALID_PRICE");
        dataTable.Columns.Add("sale_price");
        dataTable.Columns.Add("REAL_QTY");
        dataTable.Columns.Add("UNIT_NO");
        dataTable.Columns.Add("ITEM_SIZE");
        dataTable.Columns.Add("item_clsname");
        dataTable.Columns.Add("item_brandname");

        DataRow dataRow = dataTable.NewRow();
        dataRow["item_no"] = "";
        dataRow["ITEM_NAME"] = "";
        dataRow["VALID_PRICE"] = "0";
        dataRow["sale_price"] = "0";
        // 999 matches the default maximum pick-up quantity given to promotion items added through
        // hidbtnSelectsPro_Click.
        dataRow["REAL_QTY"] = "999";
        dataRow["UNIT_NO"] = "";
        dataRow["ITEM_SIZE"] = "";
        dataRow["item_clsname"] = "";
        dataRow["item_brandname"] = "";
        dataTable.Rows.Add(dataRow);
        return dataTable;
    }

    /// <summary>
    /// 返回空白的门店datatable
    /// </summary>
    /// <returns></returns>
    private DataTable GetBranchNewTable()
    {
        // The column names match the "branch_no<>''" filters and the branch_no/branch_name fields
        // filled by the branch selection handlers.
        DataTable dataTable2 = new DataTable();
        dataTable2.Columns.Add("branch_no");
        dataTable2.Columns.Add("branch_name");
        DataRow dataRow = dataTable2.NewRow();
        dataRow["branch_no"] = string.Empty;
        dataRow["branch_name"] = string.Empty;
        return dataTable2;
    }

    /// <summary>
    /// Saves the plan in fixed steps: recharge-branch rule, header fields, validity limit,
    /// deduction rows, promotion rows, then the insert or update path, which repeats the shared
    /// validation before any write. Every failed check shows an alert and returns before anything
    /// is written.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        //如果当前操作门店不是总部，那么顺填的就必须是该门店
        if (!"0000".Equals(GVar.LoginBranchNo) && !chkLimitSendBranch.Checked)
        {
            Alert("必须限制充值门店,请重新填写", Page);
            return;
        }
        if (chkLimitSendBranch.Checked)
        {
            // The filter works on a copy of the grid's table and keeps only rows with a non-blank
            // branch_no, so a blank row alone counts as no branch selected.
            DataTable dtLimitSendBranch =
                (new DataView(gvSBList.DtSource.Copy(), "branch_no<>''", "branch_no",
                DataViewRowState.CurrentRows)).ToTable();
            if (dtLimitSendBranch.Rows.Count <= 0)
            {
                Alert("必须选择限充值的门店,请选择", Page);
                return;
            }
        }
        // The amount fields turn blank text into 0, and text that TryDec cannot parse falls back
        // to 0. Blank valid_days becomes 0, while text that is not a number becomes -1, which
        // validateBeforeSave rejects for a normal card.
        t_rm_vip_storedinfo tbi = new t_rm_vip_storedinfo
        {
            server_name = txtplan_name.Text.Trim(),
            demo_flag = chkTY.Checked ? "1" : "0",
            server_id = ddljctype_option.SelectedValue.Trim(),
            service_id = ddlServerId.SelectedValue.Trim(),
            branch_no = GVar.LoginBranchNo,
            stored_flag = Ddljcstoredflag_option.SelectedValue.Trim(),
            consum_amt = string.IsNullOrEmpty(comsum_amt.Text.Trim()) ? 0 : SIString.TryDec(comsum_amt.Text.Trim(), 0),
            cost_amt = string.IsNullOrEmpty(cost_amt.Text.Trim()) ? 0 : SIString.TryDec(cost_amt.Text.Trim(), 0),
            single_cost_amt = string.IsNullOrEmpty(single_cost_amt.Text.Trim()) ? 0 : SIString.TryDec(single_cost_amt.Text.Trim(), 0),
            valid_days = string.IsNullOrEmpty(ddlValidDays.Text.Trim()) ? 0 : SIString.TryInt(ddlValidDays.Text.Trim(), -1),
            stop_flag = txtplan_flag.SelectedValue.Trim(),
            memo = txtMemo.Text.Trim(),
            begin_flag = ckBeginFlag.Checked ? "1" : "0",
            bonus_type = SIString.TryInt(ddl_bonus.SelectedValue),
            bonus_value = SIString.TryDec(bonus_value.Text),
            dpfm_type = SIString.TryStr(dpfm_type.SelectedValue),
            return_rate = SIString.TryDec(return_rate.Text.Trim()),
            send_count = SIString.TryInt(send_count.Text.Trim()),
            send_flag = send_flag.Checked ? "1" : "0",
            limit_use_day = SIString.TryInt(limit_use_day.Text.Trim()),
            limit_use_month = SIString.TryInt(limit_use_month.Text.Trim()),
            begin_date = !string.IsNullOrEmpty(txtBeginDateALL.Text)
                ? SIString.TryDateTime(txtBeginDateALL.Text)
                : null,
            end_date = !string.IsNullOrEmpty(txtEndDateALL.Text)
                ? SIString.TryDateTime(txtEndDateALL.Text + " 23:59:59")
                : null,
            limit_sendbranch = chkLimitSendBranch.Checked ? "1" : "0",
            limit_usebranch = chkLimitUseBranch.Checked ? "1" : "0",
            is_sync_online = dropIsSyncOnLine.SelectedValue,
            gift_sheet_no = txtGiftPackage.objNo.Text.Trim(),
        };

        // A validity above 9999 days is refused before any grid checks run, and focus returns to
        // that field.
        int num;
        if (tbi.valid_days.HasValue)
        {
            num = tbi.valid_days.Value;
            if (num > 9999)
            {
                Alert("有效期时间过长（最长9999）,请重新填写", Page);
                ddlValidDays.Focus();
                return;
            }
        }
        // Blank deduction rows are skipped. Each other row needs a quantity above 0 and a price of
        // at least 0. A rejected row reopens the item tab through TabShowDiv so the user sees the
        // offending row.
        var dtSub = gvStandard.DtSource;
        decimal decNeedPayAmount = 0;
        var anyItemValid = false;
        string[] selectDeductItems = null;
        //扣减商品
        if (!string.IsNullOrEmpty(hidtxtDeduct.Text))
        {
            // hidtxtDeduct carries the comma-separated item numbers the user marked for deduction;
            // empty entries are dropped by the split.
            selectDeductItems = hidtxtDeduct.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
        if (dtSub != null)
        {
            for (int i = 0; i < dtSub.Rows.Count; i++)
            {
                DataRow dataRow = dtSub.Rows[i];
                if (dataRow["item_no"] == null ||
                    string.IsNullOrEmpty(dataRow["item_no"].ToString()))
                    continue;
                if (SIString.TryDec(dataRow["real_qty"]) <= 0)
                {
                    Alert("请输入商品数量！", Page);
                    RegisterJs("TabShowDiv('divBlock2','btnItem');", Page);
                    return;
                }
                if (SIString.TryDec(dataRow["valid_price"]) < 0)
                {
                    Alert("请输入商品单价不能小于0！", Page);
                    RegisterJs("TabShowDiv('divBlock2','btnItem');", Page);
                    return;
                }
                // anyItemValid becomes true only after at least one row with an item number passes
                // both checks, and it later decides whether item rows are written and batch rules
                // checked.
                anyItemValid = true;
                decNeedPayAmount += SIString.TryDec(dataRow["sub_amt"]);
                if (selectDeductItems != null)
                {
                    // Each row's consume_deduct is rewritten from the hidden list on every save,
                    // so a row keeps the flag only if its item number is in the current list.
                    dataRow["consume_deduct"] = selectDeductItems.Contains(dataRow["item_no"]);
                }
                else
                {
                    dataRow["consume_deduct"] = false;
                }
            }
        }
        // Promotion rows are checked without skipping blank ones. The placeholder row (price 0,
        // quantity 999) passes every check, so any non-empty promotion table sets
        // hasValidPromotionItem.
        var hasValidPromotionItem = false;
        var dtPro = gvItemPro.DtSource;
        if (dtPro != null && dtPro.Rows.Count > 0)
        {
            for (int i = 0; i < dtPro.Rows.Count; i++)
            {
                var dr = dtPro.Rows[i];
                if (SIString.TryDec(dr["valid_price"]) < 0)
                {
                    Alert("请输入商品单价不能小于0！", Page);
                    RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);
                    return;
                }
                if (SIString.TryDec(dr["real_qty"]) <= 0)
                {
                    Alert("最大取货数量不能小于等于0！", Page);
                    RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);
                    return;
                }
                // The accepted maximum pick-up quantity is above 0 and at most 999999; for example
                // 1000000 is refused with this message.
                if (SIString.TryDec(dr["real_qty"]) > 999999)
                {
                    Alert(string.Format("最大取货数量不能大于{0}！", 999999), Page);
                    RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);
                    return;
                }
                hasValidPromotionItem = true;
           }
        }
        // Creator and last editor are both set to the current operator and time; on update,
        // UpRecords receives the same values.
        tbi.oper_id = GVar.OperId;
        tbi.oper_date = System.DateTime.Now;
        tbi.oper_lastid = GVar.OperId;
        tbi.oper_lastdate = System.DateTime.Now;

        // A blank hidServerNo means a new record, which also covers a copy because GetData cleared
        // it.
        if (hidServerNo.Text.Trim() == "")
        {
            var jc_server_no_auto = PubClass.GetSystemValue("jc_server_no_auto", "0");
            tbi.server_no = txtplan_no.Text;
            int jc_server_no = 0;
            if (jc_server_no_auto == "1")
            {//如果是自动生成编号
                // On success GetJCServerNo leaves the counter it used in jc_server_no, which is
                // written back only after the insert succeeds.
                string server_no = GetJCServerNo(out jc_server_no);
                // The number is the prefix (jc_server_no_pre) plus four digits. A counter above 9999
                // gives one character more and stops the save here.
                if (string.IsNullOrEmpty(server_no) || server_no.Length != PubClass.GetSystemValue("jc_server_no_pre", "JC").Length + 4)
                {
                    Alert("计次方案编号自动生成异常！", Page);
                    return;
                }
                tbi.server_no = server_no;
                // The generated number is also shown in the textbox, so the user sees which number
                // was taken.
                txtplan_no.Text = server_no;
            }
            // For a non-normal card the consumption count is stored as 0. For a normal card a
            // blank field gives 0, and Convert.ToInt32 raises an exception for text that is not an
            // integer instead of showing an alert.
            if (tbi.stored_flag != JCPlanStoredFlag.NormalCard.ToString("d"))
            {//方案类型非普通方案
                tbi.consum_count = 0;
            }
            else
            {
                tbi.consum_count = txtcomsum_count.Text.Trim() == "" ? 0 : Convert.ToInt32(txtcomsum_count.Text.Trim());
            }
            // 计次方案管理，总部能不能添加门店级的方案？
            if (PubClass.GetSystemValue("enable_hq_pos", "0") != "1" && gvSBList != null && gvSBList.Rows.Count > 0)
            {
                DataTable dtLimitSendBranch = (new DataView(gvSBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows)).ToTable();
                if (dtLimitSendBranch != null && dtLimitSendBranch.Rows.Count > 0)
                {
                    //系统参数 (控制：是否可以允许总部门店的记次方案时）
                    if (dtLimitSendBranch.AsEnumerable().Any(x => x.Field<string>("branch_no").Equals("0000")))
                    {
                        Alert("总部不允许添加计次方案，请重新选择其它门店！", this.Page);
                        return;
                    }
                }
            }
            // The shared validation runs after the number is settled, so its empty-number check
            // sees the final textbox value.
            if (!validateBeforeSave(tbi, dtSub))
            {
                return;
            }
            // The Exists call is the only uniqueness check on the insert path, and it runs before
            // any write.
            if (_storedInfoBll.Exists(tbi.server_no, string.Empty))
            {
                Alert("计次方案编号已存在，请重新输入！", Page);
                txtplan_no.Focus();
                return;
            }
            // Batch rules are checked only when at least one deduction row holds an item; an empty
            // grid skips them.
            if (anyItemValid && !validateItemStockType(dtSub))
            {
                return;
            }
            // Child records are written only after the header insert reports success: deduction
            // items, then each branch list whose box is checked (last argument true for insert),
            // then promotion items.
            if (_storedInfoBll.InsertNewRecords(tbi))
            {
                if (anyItemValid)
                {
                    _storedInfoBll.InsertNewRecordItemInfos(tbi.server_no, dtSub);
                }

                if (chkLimitSendBranch.Checked)
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_RECHARGE, gvSBList.DtSource, true);
                }

                if (chkLimitUseBranch.Checked)
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_USE, gvUBList.DtSource, true);
                }

                if (hasValidPromotionItem)
                {
                    _storedInfoBll.InsertNewRecordItemInfosPro(tbi.server_no, dtPro);
                }

                // After a new plan saved with the add-another box checked, the form is cleared for
                // the next entry; otherwise the saved number stays in hidServerNo, so the next
                // save on this page takes the update path.
                if (strTitle == "方案新增" && cbxAdd.Checked)
                {
                    SetNew();
                    hidServerNo.Text = "";
                }
                else
                {
                    hidServerNo.Enabled = false;
                    hidServerNo.Text = tbi.server_no;
                }
                // Storing the counter after a successful insert makes the next generated number
                // start after this one; a failed insert leaves the counter unchanged.
                if (jc_server_no_auto == "1")
                {//更新推荐SET
                    PubClass.SetSystemValue("jc_server_no", jc_server_no.ToString());
                }
                Alert("保存成功！", Page);
                hidIsChanged.Text = "0";
            }
            else
            {
                Alert("保存失败！", Page);
            }
            hidServerNo.Focus();
        }
        else
        {
            // The update path keys on the number kept in hidServerNo. The count uses TryInt with
            // 0, so "不限" on a non-normal card is stored as 0.
            tbi.server_no = hidServerNo.Text.Trim();
            tbi.consum_count = txtcomsum_count.Text == "" ? 0
                : SIString.TryInt(txtcomsum_count.Text, 0);
            // The plan's previous branch number comes from the query string and is passed on to
            // UpRecords through old_branch_no.
            var old_branch_no = Request.QueryString["branch_no"];
            tbi.old_branch_no = old_branch_no;

            if (!validateBeforeSave(tbi, dtSub))
            {
                return;
            }
            if (anyItemValid && !validateItemStockType(dtSub))
            {
                return;
            }
            // Permission to modify depends on the login branch, trade type, operator and area
            // settings; it is checked only after the field validation passes.
            if (!_sBll.CanModify(tbi.server_no, GVar.LoginBranchNo, GVar.TradeType, GVar.OperId, GVar.IsAreaOper, GVar.CBranchAearNo))
            {
                Alert("无权限修改该计次方案", Page);
                return;
            }

            // A plan number that matches more than one record is not updated.
            if (_sBll.IsDuplicate(tbi.server_no))
            {
                Alert(string.Format("方案编号[{0}]存在重复记录，请联系代理商修改编号！", tbi.server_no), Page);
                return;
            }
            // A plan already referenced by a count package cannot be switched to a demo plan
            // (demo_flag "1"); other edits to it are allowed.
            if (_sBll.IsReference(tbi.server_no) && tbi.demo_flag.Trim() == "1")
            {
                Alert(string.Format("方案编号[{0}]已被计次套餐引用，不允许修改为体验方案！", tbi.server_no), Page);
                return;
            }
            if (_storedInfoBll.UpRecords(tbi))
            {
                // The item rows are rewritten: RemoveRecordItemInfos is called first, then the
                // current deduction rows, and later the promotion rows, are inserted from the
                // grids.
                _storedInfoBll.RemoveRecordItemInfos(tbi.server_no);
                if (anyItemValid)
                {
                    _storedInfoBll.InsertNewRecordItemInfos(tbi.server_no, dtSub);
                }
                // On update each branch list is always written. An unchecked box passes null
                // instead of the grid table, and the last argument is false for the update case.
                if (chkLimitSendBranch.Checked)
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_RECHARGE, gvSBList.DtSource, false);
                }
                else
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_RECHARGE, null, false);
                }
                if (chkLimitUseBranch.Checked)
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_USE, gvUBList.DtSource, false);
                }
                else
                {
                    _storedInfoBll.UpdateStoredBranch(tbi.server_no, BRANCH_FLAG_USE, null, false);
                }
                if (hasValidPromotionItem)
                {
                    _storedInfoBll.InsertNewRecordItemInfosPro(tbi.server_no, dtPro);
                }
                Alert("保存成功！", Page);
                hidIsChanged.Text = "0";
            }
            else
            {
                Alert("保存失败！", Page);
            }
        }
        // With the add-another box checked, a startup script clicks a hidden button in the dialog
        // opener; the try/catch keeps the page quiet when the page was not opened as a dialog.
        if (cbxAdd.Checked)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> try{window.dialogArguments.aspnetForm.ctl00_MPContent_hidBtn.click();}catch(e){ }</script>", false);
        }
    }

    /// <summary>
    /// 取得最新的计次方案编码【取自规则，并判断当前编码是否重复，并递归循环】
    /// </summary>
    /// <param name="jc_server_no"></param>
    /// <returns></returns>
    private string GetJCServerNo(out int jc_server_no)
    {
        // Builds prefix plus the counter plus one, left-padded to four digits: prefix "JC" and
        // stored counter "41" give "JC0042". When that number already exists, the counter is saved
        // and the method calls itself, which reads the saved value and tries the next number,
        // until it finds a free one.
        string server_no = "";
        // 前缀 + 4位流水号（不足补0）
        string server_no_pre = PubClass.GetSystemValue("jc_server_no_pre", "JC");
        jc_server_no = SIString.TryInt(PubClass.GetSystemValue("jc_server_no", "0"), 0) + 1;
        server_no = server_no_pre + jc_server_no.ToString().PadLeft(4, '0');
        if (_storedInfoBll.Exists(server_no, string.Empty))
        {//当前方案编号重复，则重新取编号
            PubClass.SetSystemValue("jc_server_no", jc_server_no.ToString());
            return GetJCServerNo(out jc_server_no);
        }
        return server_no;
    }

    /// <summary>
    /// 验证对应商品信息是否存在批次
    /// </summary>
    /// <param name="dtItems"></param>
    /// <returns></returns>
    private bool validateItemStockType(DataTable dtItems)
    {
        // #public 计次方案可新增批次商品（严格模式） 选择了商品，save()前 【汇总】对应商品信息查询批次不为空
        var itemNos = dtItems.Select("item_no<>'' ").Select(d => d["item_no"].ToString()).ToArray();
        //查询到的批次不为空,说明对应货号存在批次
        DataTable dtItemInfo = _storedInfoBll.ValidateiItemBarcodeInfos(itemNos);
        // Item numbers returned by the batch query count as batch items, and the loop below checks
        // every grid row against that list.
        var itemBarcodes = dtItemInfo.Select("item_no<>'' ").Select(d => d["item_no"].ToString()).ToArray();
        for (var i = 0; i < dtItems.Rows.Count; i++)
        {
            //计次方案中选择允许录入计次商品批次的商品,需要录入批次号,否则不允许选择添加
            if (itemBarcodes.Contains(dtItems.Rows[i]["item_no"].ToString()))
            {
                // A batch item needs a non-blank item_barcode and any other item must leave it
                // blank. Blank placeholder rows have an empty barcode and pass, and the first
                // failing row stops the check with its item number in the alert.
                if (string.IsNullOrWhiteSpace(dtItems.Rows[i]["item_barcode"].ToString().Trim()))
                {
                    Alert(string.Format("货号{0}是批次商品，请输入批次！", dtItems.Rows[i]["item_no"].ToString()), Page);
                    return false;
                }
            }
            else
            {
                //当允许录入计次商品批次的商品修改中未选择批次时,对应商品是非效期非批次商品,不可输入非空批次
                if (!string.IsNullOrWhiteSpace(dtItems.Rows[i]["item_barcode"].ToString().Trim()))
                {
                    Alert(string.Format("货号{0}不是批次商品，不可输入批次！", dtItems.Rows[i]["item_no"].ToString()), Page);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Checks the header fields in a fixed order and stops at the first failure, showing an alert
    /// and moving focus to the field. It also enforces the cost floor and the rules between card
    /// type and bonus type, and sets bonus_value to 0 when the bonus type keeps the default.
    /// </summary>
    private bool validateBeforeSave(t_rm_vip_storedinfo tbi, DataTable dtItems)
    {
        //系统参数 (控制：计次方案需要根据规则自动生成方案编号）
        var jc_server_no_auto = PubClass.GetSystemValue("jc_server_no_auto", "0");
        // The plan number may only be blank when jc_server_no_auto is "1", because the insert path
        // then generates it.
        if (jc_server_no_auto == "0" && string.IsNullOrWhiteSpace(txtplan_no.Text))
        {
            Alert("方案编号不能为空！", Page);
            txtplan_no.Focus();
            return false;
        }
        if (string.IsNullOrWhiteSpace(txtplan_name.Text))
        {
            Alert("方案名称不能为空！", Page);
            txtplan_name.Focus();
            return false;
        }
        if (ddljctype_option.Text.Trim() == "")
        {
            Alert("请选择类型！", Page);
            ddljctype_option.Focus();
            return false;
        }

        // Start and end dates must be both set or both empty; when both are present the start may
        // not be later than the end.
        if (tbi.begin_date != null && tbi.end_date == null)
        {
            Alert("当前已设置开始时间,结束时间未设置,请设置结束时间！", Page);
            txtEndDateALL.Focus();
            return false;
        }

        if (tbi.begin_date == null && tbi.end_date != null)
        {
            Alert("当前已设置结束时间,开始时间未设置,请设置开始时间！", Page);
            txtBeginDateALL.Focus();
            return false;
        }
        if (tbi.begin_date != null && tbi.end_date != null)
        {
            DateTime? beginTime = SIString.TryDateTime(tbi.begin_date);
            DateTime? endTime = SIString.TryDateTime(tbi.end_date);
            if (beginTime > endTime)
            {
                Alert("当前设置开始时间大于结束时间,请检查开始时间或者结束时间！", Page);
                txtBeginDateALL.Focus();
                return false;
            }
        }
        if (Ddljcstoredflag_option.SelectedValue.Trim() == "")
        {
            Alert("请选择卡类型！", Page);
            Ddljcstoredflag_option.Focus();
            return false;
        }
        // Count, validity and gift-count rules apply only when the stored-flag value is "0"; other
        // card types skip this block.
        if (Ddljcstoredflag_option.SelectedValue == "0")
        {
            if (txtcomsum_count.Text.Trim() == "")
            {
                Alert("普通卡，请输入消费次数！", Page);
                txtcomsum_count.Focus();
                return false;
            }
            if (ddlValidDays.Text.Trim() == "")
            {
                Alert("普通卡，请输入有效天数！", Page);
                ddlValidDays.Focus();
                return false;
            }
            // A consumption count or validity below 0 is refused here, which covers the -1 that
            // btnInsert_Click stores for a validity it could not parse.
            if (SIString.TryInt(tbi.consum_count, -1) < 0)
            {
                Alert("请输入消费次数必须大于等于0！", Page);
                txtcomsum_count.Focus();
                return false;
            }
            if (SIString.TryInt(tbi.valid_days, -1) < 0)
            {
                Alert("有效天数必须大于等于0！", Page);
                ddlValidDays.Focus();
                return false;
            }
            if (SIString.TryInt(tbi.send_count) < 0)
            {
                Alert("赠送次数必须大于等于0！", Page);
                send_count.Focus();
                return false;
            }
        }
        if (SIString.TryInt(tbi.return_rate) < 0)
        {
            Alert("销售提成数值必须大于等于0！", Page);
            return_rate.Focus();
            return false;
        }
        if (SIString.TryInt(tbi.limit_use_day) < 0)
        {
            Alert("每天最多使用次数必须大于等于0！", Page);
            limit_use_day.Focus();
            return false;
        }
        if (SIString.TryInt(tbi.limit_use_month) < 0)
        {
            Alert("每月最多使用次数必须大于等于0！", Page);
            limit_use_month.Focus();
            return false;
        }

        // The consumption, plan-cost and single-use-cost amounts are parsed again from the
        // textboxes; each must be a valid decimal of at least 0, so a blank field is refused here
        // even though the header turned it into 0.
        decimal decVipAmount = 0;
        if (!decimal.TryParse(comsum_amt.Text.Trim(), out decVipAmount))
        {
            Alert("请输入有效的消费金额！", Page);
            comsum_amt.Focus();
            return false;
        }
        if (decVipAmount < 0)
        {
            Alert("消费金额不能小于0！", Page);
            comsum_amt.Focus();
            return false;
        }

        decimal decCostAmount = 0;
        if (!decimal.TryParse(cost_amt.Text.Trim(), out decCostAmount))
        {
            Alert("请输入有效的方案成本金额！", Page);
            cost_amt.Focus();
            return false;
        }
        if (decCostAmount < 0)
        {
            Alert("方案成本金额不能小于0！", Page);
            cost_amt.Focus();
            return false;
        }

        decimal decCostAmount2 = 0;
        if (!decimal.TryParse(single_cost_amt.Text.Trim(), out decCostAmount2))
        {
            Alert("请输入有效的单次成本金额！", Page);
            single_cost_amt.Focus();
            return false;
        }
        if (decCostAmount2 < 0)
        {
            Alert("单次成本金额不能小于0！", Page);
            single_cost_amt.Focus();
            return false;
        }

        // The item total here is price times quantity for every row, recomputed instead of taken
        // from sub_amt; blank rows add 0.
        decimal decNeedPayAmount = 0;
        for (var i = 0; i < dtItems.Rows.Count; i++)
        {
            decNeedPayAmount += SIString.TryDec(dtItems.Rows[i]["valid_price"])
                * SIString.TryDec(dtItems.Rows[i]["real_qty"]);
        }
        //检查实际售价是否大于成本价
        if (tbi.consum_amt < tbi.cost_amt + tbi.single_cost_amt * tbi.consum_count + decNeedPayAmount)
        {
            Alert("消费金额小于实际成本，请查看相关设置，可点击本页面的查看帮助来了解要怎么设置。", Page);
            return false;
        }

        JCPlanBonusType tTempEnumB;
        JCPlanDpfmType tTempEnumD;
        // If parsing fails, each variable holds its enum's default value, and the checks below
        // then act on that value.
        Enum.TryParse(ddl_bonus.SelectedValue, out tTempEnumB);
        Enum.TryParse(dpfm_type.SelectedValue, out tTempEnumD);
        // Non-normal cards may not use proportional bonus or proportional dpfm_type; both are
        // checked together and either one is refused.
        if (Ddljcstoredflag_option.SelectedValue != JCPlanStoredFlag.NormalCard.ToString("d"))
        {
            if (tTempEnumB == JCPlanBonusType.SetByProportion ||
                tTempEnumD == JCPlanDpfmType.Proportion)
            {
                Alert("只有普通卡才可以设置为按比率提成！", Page);
                return false;
            }
        }

        switch (tTempEnumB)
        {
            // When the bonus type keeps the default, the bonus value is set to 0 whatever the
            // hidden field holds.
            case JCPlanBonusType.KeepTheSame:
                tbi.bonus_value = 0;
                break;

            case JCPlanBonusType.SetByAmount:
                if (string.IsNullOrEmpty(bonus_value.Text)
                    || tbi.bonus_value < 0)
                {
                    Alert("请输入有效的技师提成数值！", Page);
                    bonus_value.Focus();
                    return false;
                }
                break;

            // A proportional bonus must be a ratio from 0 to 1, so 0.15 passes and 1.5 is refused;
            // an amount bonus only needs to be at least 0.
            case JCPlanBonusType.SetByProportion:
                if (string.IsNullOrEmpty(bonus_value.Text) || tbi.bonus_value < 0)
                {
                    Alert("请输入有效的技师提成比率！", Page);
                    bonus_value.Focus();
                    return false;
                }
                if (tbi.bonus_value > 1)
                {
                    Alert("技师提成比率不能大于1！", Page);
                    bonus_value.Focus();
                    return false;
                }
                break;
        }


        switch (tTempEnumD)
        {
            case JCPlanDpfmType.Amount:
                if (string.IsNullOrEmpty(return_rate.Text) || tbi.return_rate < 0)
                {
                    Alert("请输入有效的技师提成数值！", Page);
                    return_rate.Focus();
                    return false;
                }

                break;

            // The dpfm_type check applies the same rule to return_rate: at least 0 for an amount
            // and from 0 to 1 for a proportion.
            case JCPlanDpfmType.Proportion:
                if (string.IsNullOrEmpty(return_rate.Text) || tbi.return_rate < 0)
                {
                    Alert("请输入有效的技师提成比率！", Page);
                    return_rate.Focus();
                    return false;
                }
                if (tbi.return_rate > 1)
                {
                    Alert("技师提成比率不能大于1！", Page);
                    return_rate.Focus();
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Clears the header fields and resets the deduction and branch grids to blank tables so
    /// another plan can be entered. The stored-flag handler runs on index 0, and the count,
    /// validity and gift fields are then enabled again regardless of the card type it chose.
    /// </summary>
    public void SetNew()
    {
        hidServerNo.Text = "";
        txtplan_no.Text = "";
        txtplan_name.Text = "";
        chkTY.Checked = false;
        // The stored-flag handler is called directly because setting SelectedIndex from code does
        // not raise the change event.
        Ddljcstoredflag_option.SelectedIndex = 0;
        Ddljcstoredflag_option_SelectChanged(Ddljcstoredflag_option, new EventArgs());
        txtcomsum_count.Enabled = true;
        ddlValidDays.Enabled = true;
        txtcomsum_count.Text = "";
        comsum_amt.Text = "";
        txtcomsum_count.Text = "";
        ddlValidDays.Text = "";
        txtplan_flag.SelectedIndex = 0;
        txtMemo.Text = "";
        ckBeginFlag.Checked = false;//启用效期设置
        cost_amt.Text = "";
        single_cost_amt.Text = string.Empty;
        ddl_bonus.SelectedValue = JCPlanBonusType.KeepTheSame.ToString("d");
        send_count.Enabled = true;
        send_count.Text = string.Empty;
        dpfm_type.SelectedValue = JCPlanDpfmType.Proportion.ToString("d");
        return_rate.Text = "0.0000";
        send_flag.Enabled = true;
        send_flag.Checked = false;
        limit_use_day.Text = string.Empty;
        limit_use_month.Text = string.Empty;
        limit_use_day.Enabled = limit_use_month.Enabled = true;
        lblOperName.Text = "";
        lblOperDate.Text = "";
        lblLastOperName.Text = "";
        lblLastOperDate.Text = "";
        // Only the deduction and branch grids are reset here; gvItemPro keeps its current table.
        gvStandard.DtSource = GetNewTable();
        gvSBList.DtSource = GetBranchNewTable();
        gvUBList.DtSource = GetBranchNewTable();

        gvStandard.DataTableBing();
        gvSBList.DataTableBing();
        gvUBList.DataTableBing();
    }

    protected void btnExit_Click(object sender, EventArgs e)
    {
        // Returns to the plan list and passes on the menuId from the query string, URL-encoded.
        Response.Redirect("JCPlan.aspx?menuId=" + System.Web.HttpUtility.UrlEncode(Request.QueryString["menuId"]));
    }
    /// <summary>
    /// 关闭计次管理界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the parent window and clicks the element named by Refreshid, with its id escaped
        // for a JavaScript string. If that fails, the parent reloads its URL with a random filter
        // value added so the reload gets a new address each time.
        System.Web.UI.ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + System.Web.HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
    #region 初始化页面

    /// <summary>初始化页面。</summary>
    protected void initUI()
    {
        // Plan types are limited to those returned for the current operator under the "JC" code
        // group.
        DataTable dtJCType = _baseCodeBll.SelectJCTypeByOper("JC", GVar.OperId);
        ddljctype_option.DataTextField = "code_name";
        ddljctype_option.DataValueField = "code_id";
        ddljctype_option.DataSource = dtJCType;
        ddljctype_option.DataBind();

        Dictionary<string, string> dictConditions = new Dictionary<string, string>();
        // Data-grant conditions may supply a DataGrantBranch restriction, which narrows the
        // service list; without one an empty string is passed.
        GetDataGrantConditions(ref dictConditions);
        string DataGrantBranch = "";
        if (dictConditions.ContainsKey("DataGrantBranch")) DataGrantBranch = dictConditions["DataGrantBranch"];
        DataTable DtServiceInfo = _storedInfoBll.GetServiceInfo("", GVar.LoginBranchNo, GVar.OperId, GVar.IsAreaOper, GVar.CBranchAearNo, GVar.TradeType, DataGrantBranch);
        ddlServerId.DataTextField = "service_name";
        ddlServerId.DataValueField = "service_id";
        ddlServerId.DataSource = DtServiceInfo;
        ddlServerId.DataBind();

        Ddljcstoredflag_option.DataTextField = "Value";
        Ddljcstoredflag_option.DataValueField = "Key";
        // The stored-flag and bonus lists are bound from enum descriptions, with the numeric key
        // as value and the description as text; this is why the code compares them with
        // ToString("d").
        Ddljcstoredflag_option.DataSource = JalviNo.CalteNo.Common.Extensions.EnumExtension.GetEnumDescriptions(typeof(JCPlanStoredFlag));
        Ddljcstoredflag_option.DataBind();

        ddl_bonus.DataTextField = "Value";
        ddl_bonus.DataValueField = "Key";
        ddl_bonus.DataSource = JalviNo.CalteNo.Common.Extensions.EnumExtension.GetEnumDescriptions(typeof(JCPlanBonusType));
        ddl_bonus.DataBind();
        // Selected after binding so a fresh form starts with the bonus type that keeps the
        // default.
        ddl_bonus.SelectedValue = JCPlanBonusType.KeepTheSame.ToString("d");
    }
    #endregion

    /// <summary>
    /// Marks the form changed and sets the count fields by card type. A normal card enables count,
    /// validity, gift count and gift flag and clears the count text. Any other card locks them and
    /// shows "不限" for the count, while daily and monthly limits stay editable in both cases.
    /// </summary>
    protected void Ddljcstoredflag_option_SelectChanged(object sender, EventArgs e)
    {
        hidIsChanged.Text = "1";
        if (Ddljcstoredflag_option.SelectedValue == JCPlanStoredFlag.NormalCard.ToString("d"))
        {
            txtcomsum_count.Enabled = true;
            ddlValidDays.Enabled = true;
            txtcomsum_count.Text = "";
            send_count.Enabled = true;
            send_flag.Enabled = true;
            limit_use_day.Enabled = limit_use_month.Enabled = true;
        }
        else
        {
            txtcomsum_count.Enabled = false;
            ddlValidDays.Enabled = false;
            ddlValidDays.Text = "";
            txtcomsum_count.Text = "不限";
            send_count.Enabled = false;
            send_count.Text = string.Empty;
            send_flag.Enabled = false;
            send_flag.Checked = false;
            limit_use_day.Enabled = limit_use_month.Enabled = true;
        }
        // Only a warning: the combination of non-normal card and proportional bonus is refused
        // later by validateBeforeSave.
        if (Ddljcstoredflag_option.SelectedValue != JCPlanStoredFlag.NormalCard.ToString("d")
            && ddl_bonus.SelectedValue == JCPlanBonusType.SetByProportion.ToString("d"))
        {
            Alert("只有普通卡才可以设置为按比率提成！", Page);
        }
    }

    /// <summary>
    /// Type and service changes only mark the form as changed.
    /// </summary>
    protected void ddljctype_option_SelectChanged(object sender, EventArgs e)
    {
        hidIsChanged.Text = "1";
    }

    protected void ddlserverid_option_SelectChanged(object sender, EventArgs e)
    {
        hidIsChanged.Text = "1";
    }

    /// <summary>
    /// 获取对应编辑项扣减商品信息
    /// </summary>
    protected void gvStandard_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        // Keeps the item tab open after the postback caused by the edit.
        RegisterJs("TabShowDiv('divBlock2','btnItem');", Page);
        DataRow currentDataRow = e.CurrentRow;
        object newValue = currentDataRow[e.ColumnName];
        string errorMsg = string.Empty;

        var itemName = e.ColumnName.ToLower();
        switch (itemName)
        {
            // Clearing an item number resets the descriptive fields and zeroes price, quantity and
            // subtotal, so the row counts as blank in the save loop.
            case "item_no":
                if (newValue.ToString().Trim().Equals(string.Empty))
                {
                    //用于清除编号信息
                    currentDataRow["item_name"] = string.Empty;
                    currentDataRow["unit_no"] = string.Empty;
                    currentDataRow["item_clsname"] = string.Empty;
                    currentDataRow["item_brandname"] = string.Empty;
                    currentDataRow["item_size"] = string.Empty;
                    currentDataRow["valid_price"] = 0;
                    currentDataRow["sale_price"] = 0;
                    currentDataRow["real_qty"] = 0;
                    currentDataRow["sub_amt"] = 0;
                    return;
                }
                var szItemNo = SIString.TryStr(newValue).Trim();
                currentDataRow["item_no"] = szItemNo.Trim();
                // The item is looked up for the login branch, while the price comes from
                // GetSalePrice with branch "0000"; the same price fills both sale_price and
                // valid_price.
                DataRow drItem = _storedInfoBll.GetItemInfo(szItemNo.Trim(), "", GVar.LoginBranchNo, ref errorMsg);
                
                if (drItem != null)
                {
                   decimal salePrice = PubClass.GetSalePrice(szItemNo.Trim(), "0000");

                    currentDataRow["item_no"] = drItem["item_no"].ToString();
                    currentDataRow["item_name"] = drItem["item_name"].ToString();
                    currentDataRow["item_size"] = drItem["item_size"].ToString();
                    currentDataRow["unit_no"] = drItem["unit_no"].ToString();
                    currentDataRow["item_clsname"] = drItem["item_clsname"].ToString();
                    currentDataRow["item_brandname"] = drItem["item_brandname"].ToString();
                    currentDataRow["sale_price"] = salePrice; // 商品吊牌价
                    currentDataRow["valid_price"] = salePrice; // 商品单价
                }
                else
                {
                    // A failed lookup with a message shows it and cancels the edit; a failed
                    // lookup without a message leaves the typed item number in the row.
                    if (errorMsg.Length > 0)
                    {
                        Alert(errorMsg, Page);
                        e.Cancel = true;
                    }
                }
                break;

            // Editing the unit price also overwrites sale_price with it and recomputes the
            // subtotal: 12.5 × 4 gives sub_amt 50. Text that TryDec cannot parse becomes 0.
            case "valid_price":
                currentDataRow["sale_price"] = SIString.TryDec(currentDataRow["valid_price"], 0); // 商品吊牌价
                currentDataRow["valid_price"] = SIString.TryDec(currentDataRow["valid_price"], 0); // 商品单价
                currentDataRow["sub_amt"] = SIString.TryDec(currentDataRow["valid_price"], 0) *
                                            SIString.TryDec(currentDataRow["real_qty"], 0);
                break;

            // Editing the quantity recomputes the subtotal from the current price and normalizes
            // the price to a decimal.
            case "real_qty":
                currentDataRow["sub_amt"] = SIString.TryDec(currentDataRow["valid_price"], 0) *
                                            SIString.TryDec(currentDataRow["real_qty"], 0);
                currentDataRow["valid_price"] = SIString.TryDec(currentDataRow["valid_price"], 0);
                break;
        }
    }

    /// <summary>
    /// 获取对应编辑项促销商品信息
    /// </summary>
    protected void gvItemPro_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        // Same lookup and clearing rules as the deduction grid, but promotion rows have no
        // quantity or subtotal to reset or recompute.
        RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);
        DataRow currentDataRow = e.CurrentRow;
        object newValue = currentDataRow[e.ColumnName];
        string errorMsg = string.Empty;
        var itemName = e.ColumnName.ToLower();
        switch (itemName)
        {
            case "item_no":
                if (newValue.ToString().Trim().Equals(string.Empty))
                {
                    //用于清除编号信息
                    currentDataRow["item_name"] = string.Empty;
                    currentDataRow["unit_no"] = string.Empty;
                    currentDataRow["item_clsname"] = string.Empty;
                    currentDataRow["item_brandname"] = string.Empty;
                    currentDataRow["item_size"] = string.Empty;
                    currentDataRow["valid_price"] = 0;
                    currentDataRow["sale_price"] = 0;
                    return;
                }
                var szItemNo = SIString.TryStr(newValue).Trim();
                currentDataRow["item_no"] = szItemNo.Trim();
                DataRow drItem = _storedInfoBll.GetItemInfo(szItemNo.Trim(), "", GVar.LoginBranchNo, ref errorMsg);
                
                if (drItem != null)
                {
                    decimal salePrice = PubClass.GetSalePrice(szItemNo.Trim(), "0000");

                    currentDataRow["item_no"] = drItem["item_no"].ToString();
                    currentDataRow["item_name"] = drItem["item_name"].ToString();
                    currentDataRow["item_size"] = drItem["item_size"].ToString();
                    currentDataRow["unit_no"] = drItem["unit_no"].ToString();
                    currentDataRow["item_clsname"] = drItem["item_clsname"].ToString();
                    currentDataRow["item_brandname"] = drItem["item_brandname"].ToString();
                    currentDataRow["sale_price"] = salePrice; // 商品吊牌价
                    currentDataRow["valid_price"] = salePrice; // 商品单价
                }
                else
                {
                    if (errorMsg.Length > 0)
                    {
                        Alert(errorMsg, Page);
                        e.Cancel = true;
                    }
                }
                break;

            case "valid_price":
                currentDataRow["sale_price"] = SIString.TryDec(currentDataRow["valid_price"], 0); // 商品吊牌价
                currentDataRow["valid_price"] = SIString.TryDec(currentDataRow["valid_price"], 0); // 商品单价
                break;

            default: break;
        }
    }

    /// <summary>
    /// Applies the shared column settings before binding; the same pattern is used for the other
    /// grids.
    /// </summary>
    protected void gvItemPro_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvItemPro);
        gvItemPro.DataBind();
    }

    protected void gvStandard_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvStandard);
        gvStandard.DataBind();
    }

    /// <summary>
    /// 方案扣减商品列表删除操作入口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRowDelete_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock2','btnItem');", Page);

        // hidIsDeleteRow holds a 1-based row number: "3" removes index 2, and 0 gives -1 and the
        // alert. A number past the end of the table is ignored without a message.
        int deleteRowID = SIString.TryInt(hidIsDeleteRow.Text) - 1;
        if (deleteRowID < 0)
        {
            Alert("请先选择要删除的行!", Page);
            return;
        }

        if (gvStandard.DtSource.Rows.Count > deleteRowID)
        {
            var interceptRowsCount = gvStandard.DtSource.Rows.Count;
            gvStandard.DtSource.Rows.RemoveAt(deleteRowID);
            // Removing the only row puts a fresh blank-row table in its place, so the grid never
            // becomes empty.
            if (interceptRowsCount == 1)
            {
                gvStandard.DtSource = GetNewTable();
            }

            gvStandard.DataTableBing();
            // Clearing the hidden row number means the next delete needs a new selection.
            hidIsDeleteRow.Text = string.Empty;
        }
    }

    /// <summary>
    /// 方案促销商品列表删除操作入口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRowDeletePro_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);

        // Same 1-based selection and refill rules as the deduction-grid delete, applied to the
        // promotion grid and its blank layout.
        int deleteRowID = SIString.TryInt(hidIsDeleteRow.Text) - 1;
        if (deleteRowID < 0)
        {
            Alert("请先选择要删除的行!", Page);
            return;
        }

        if (gvItemPro.DtSource.Rows.Count > deleteRowID)
        {
            var interceptRowsCount = gvItemPro.DtSource.Rows.Count;
            gvItemPro.DtSource.Rows.RemoveAt(deleteRowID);
            if (interceptRowsCount == 1)
            {
                gvItemPro.DtSource = GetNewTablePro();
            }
            gvItemPro.DataTableBing();
            hidIsDeleteRow.Text = string.Empty;
        }
    }

    /// <summary>
    /// 添加扣减商品列表
    /// </summary>
    protected void hidbtnSelects_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock2','btnItem');", Page);
        // hidtxtSelects holds the chosen item numbers separated by commas; empty text ends the
        // handler without rebinding.
        var itemNos = hidtxtSelects.Text.Trim();
        if (itemNos == string.Empty)
        {
            return;
        }
        string[] strArray = itemNos.Split(new[] { ',' });
        BDItemInfoBll _itemInfoBll = new BDItemInfoBll();
        if (strArray.Length > 0 && gvStandard.DtSource.Rows.Count > 0)
        {
            // The blank placeholder row is removed before adding, so the new items do not sit
            // under an empty row.
            ClearEmptyRow();
            foreach (string sTmp in strArray)
            {
                // Empty entries are skipped, as are items for which GetItemStatusN returns true.
                if (!string.IsNullOrEmpty(sTmp) && !_itemInfoBll.GetItemStatusN(sTmp))
                {
                    // An item already in the grid is not added again; single quotes are doubled so
                    // the number is safe inside the filter string.
                    DataRow[] drExits = gvStandard.DtSource.Select(" item_no = '" + sTmp.Trim().Replace("'", "''") + "'");
                    if (drExits.Length <= 0)
                    {
                        DataRow dr = gvStandard.DtSource.NewRow();
                        DataRow itemInfoForJici = _itemInfoBll.GetItemInfoForJici(sTmp);
                        if (itemInfoForJici != null)
                        {
                            dr["item_no"] = itemInfoForJici["item_no"];
                            dr["item_name"] = itemInfoForJici["item_name"];
                            // Values from the lookup are formatted with the global number, price
                            // and amount formats before going into the untyped columns.
                            dr["real_qty"] = Convert.ToDecimal(itemInfoForJici["real_qty"]).ToString(GVar.NumberFormat);
                            dr["sale_price"] = Convert.ToDecimal(itemInfoForJici["sale_price"]).ToString(GVar.PriceFormat);
                            dr["valid_price"] = Convert.ToDecimal(itemInfoForJici["valid_price"]).ToString(GVar.PriceFormat);
                            dr["sub_amt"] = Convert.ToDecimal(itemInfoForJici["sub_amt"]).ToString(GVar.AmountFormat);
                            dr["unit_no"] = itemInfoForJici["unit_no"];
                            dr["item_size"] = itemInfoForJici["item_size"];
                            dr["item_clsname"] = itemInfoForJici["item_clsname"];
                            dr["item_brandname"] = itemInfoForJici["item_brandname"];
                            dr["consume_deduct"] = false;
                            dr["item_barcode"] = "";
                        }
                        gvStandard.DtSource.Rows.Add(dr);
                    }
                }
            }
            // Deduction flags are refreshed for every row from hidtxtDeduct after adding, using
            // the same rule as the save loop.
            string[] selectDeductItems = null;
            if (!string.IsNullOrEmpty(hidtxtDeduct.Text))
            {
                selectDeductItems = hidtxtDeduct.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            var dtSub = gvStandard.DtSource;
            if (dtSub != null)
            {
                for (int i = 0; i < dtSub.Rows.Count; i++)
                {
                    DataRow dataRow = dtSub.Rows[i];
                    if (selectDeductItems != null)
                    {
                        dataRow["consume_deduct"] = selectDeductItems.Contains(dataRow["item_no"]);
                    }
                    else
                    {
                        dataRow["consume_deduct"] = false;
                    }
                }
            }
            gvStandard.DataTableBing();
        }
    }

    /// <summary>
    /// 添加促销商品列表
    /// </summary>
    protected void hidbtnSelectsPro_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock3','btnItemPro');", Page);
        // Adds promotion items from hidtxtSelectsPro with the same empty-entry, status and
        // duplicate checks as the deduction list, but without deduction flags.
        var itemNos = hidtxtSelectsPro.Text.Trim();
        if (itemNos == string.Empty)
        {
            return;
        }
        string[] strArray = itemNos.Split(new[] { ',' });
        BDItemInfoBll _itemInfoBll = new BDItemInfoBll();
        if (strArray.Length > 0 && gvItemPro.DtSource.Rows.Count > 0)
        {
            ClearEmptyRowPro();
            foreach (string sTmp in strArray)
            {
                if (!string.IsNullOrEmpty(sTmp) && !_itemInfoBll.GetItemStatusN(sTmp))
                {
                    DataRow[] drExits = gvItemPro.DtSource.Select(" item_no = '" + sTmp.Trim().Replace("'", "''") + "'");
                    if (drExits.Length <= 0)
                    {
                        DataRow dr = gvItemPro.DtSource.NewRow();
                        DataRow itemInfoForJici = _itemInfoBll.GetItemInfoForJici(sTmp);
                        if (itemInfoForJici != null)
                        {
                            dr["item_no"] = itemInfoForJici["item_no"];
                            dr["item_name"] = itemInfoForJici["item_name"];
                            dr["sale_price"] = Convert.ToDecimal(itemInfoForJici["sale_price"]).ToString(GVar.PriceFormat);
                            dr["valid_price"] = Convert.ToDecimal(itemInfoForJici["valid_price"]).ToString(GVar.PriceFormat);
                            //商品取货数量
                            dr["real_qty"] = Convert.ToDecimal("999").ToString(GVar.NumberFormat);
                            dr["unit_no"] = itemInfoForJici["unit_no"];
                            dr["item_size"] = itemInfoForJici["item_size"];
                            dr["item_clsname"] = itemInfoForJici["item_clsname"];
                            dr["item_brandname"] = itemInfoForJici["item_brandname"];
                        }
                        gvItemPro.DtSource.Rows.Add(dr);
                    }
                }
            }
            gvItemPro.DataTableBing();
        }
    }

    /// <summary>
    /// Removes rows whose item number is blank. Stepping i back after RemoveAt re-checks the row
    /// that moved into that index: rows [A, blank, blank] lose index 1, then the next blank row,
    /// which moved to index 1, is checked and removed too.
    /// </summary>
    protected void ClearEmptyRow()
    {
        if (gvStandard.DtSource != null)
        {
            for (var i = 0; i < gvStandard.DtSource.Rows.Count; i++)
            {
                if (SIString.TryStr(gvStandard.DtSource.Rows[i]["item_no"], "") == "")
                {
                    gvStandard.DtSource.Rows.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Same rule as ClearEmptyRow, applied to the promotion grid.
    /// </summary>
    protected void ClearEmptyRowPro()
    {
        if (gvItemPro.DtSource != null)
        {
            for (var i = 0; i < gvItemPro.DtSource.Rows.Count; i++)
            {
                if (SIString.TryStr(gvItemPro.DtSource.Rows[i]["item_no"], "") == "")
                {
                    gvItemPro.DtSource.Rows.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Updates the label and input for the new bonus type, then warns about a proportional bonus on
    /// a non-normal card; that combination is refused at save time.
    /// </summary>
    protected void ddl_bonus_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetBonusType();
        if (Ddljcstoredflag_option.SelectedValue != JCPlanStoredFlag.NormalCard.ToString("d")
            && ddl_bonus.SelectedValue == JCPlanBonusType.SetByProportion.ToString("d"))
        {
            Alert("只有普通卡才可以设置为按比率提成！", Page);
        }
    }

    private void SetBonusType()
    {
        JCPlanBonusType tBonusType;
        // When parsing fails the enum's default value is used; a value matching none of the cases
        // leaves the label and visibility as they were.
        Enum.TryParse(ddl_bonus.SelectedValue, out tBonusType);

        switch (tBonusType)
        {
            case JCPlanBonusType.SetByAmount:
                lblBonusType.InnerText = "技师提成数值：";
                bonus_value.Visible = true;
                break;

            case JCPlanBonusType.SetByProportion:
                lblBonusType.InnerText = "技师提成比率：";
                bonus_value.Visible = true;
                break;

            case JCPlanBonusType.KeepTheSame:
                lblBonusType.InnerText = "";
                // The hidden value is not cleared here; validateBeforeSave sets it to 0 for this
                // bonus type.
                bonus_value.Visible = false;
                break;
        }
    }

    /// <summary>
    /// 当前表格结构
    /// </summary>
    protected void gvSBList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvSBList);
        gvSBList.DataBind();
    }

    /// <summary>
    /// 删除已选中列表
    /// </summary>
    protected void btnSBDelete_Click(object sender, EventArgs e)
    {
        // hidSBSelectRowID holds the client id of the selected row; an empty value means nothing
        // was selected.
        if (hidSBSelectRowID.Value == string.Empty)
        {//提示选择要删除的行
            Alert("请先选择需删除的对应行！", Page);
            return;
        }
        //得到当前选中需删除的行
        string[] strList = hidSBSelectRowID.Value.Split(new[] { '_' });
        // Takes the last "_" segment of the id, drops "ctl" and subtracts 2 to get the table
        // index: a value ending in "_ctl04" removes row 2.
        int deleteRowID = SIString.TryInt(strList[strList.Length - 1].Replace("ctl", string.Empty)) - 2;
        gvSBList.DtSource.Rows.RemoveAt(deleteRowID);
        gvSBList.DataTableBing();
        hidSBSelectRowID.Value = string.Empty;
        // When no non-blank branch is left after the delete, the recharge-limit box is unchecked
        // automatically.
        if (chkLimitSendBranch.Checked)
        {//如果所有都没有了，将本选项标记为自动重置
            DataTable dtLimitSendBranch = new DataView(gvSBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
            if (dtLimitSendBranch == null || dtLimitSendBranch.Rows.Count == 0)
            {
                chkLimitSendBranch.Checked = false;
            }
        }
    }

    /// <summary>
    /// 自动添加选择的新门店
    /// </summary>
    protected void hidSBBtnSelectNewBranch_Click(object sender, EventArgs e)
    {
        // The selected branch numbers and names arrive as two parallel "|"-separated lists,
        // matched by position, so the name at index i belongs to the number at index i.
        string[] strBranchNoList = hidNewSelBranchNo.Value.ToString().Split(new[] { '|' });
        string[] strBranchNameList = hidNewSelBranchName.Value.ToString().Split(new[] { '|' });
        for (int i = 0; i < strBranchNoList.Length; i++)
        {
            DataRow[] drExits =
                gvSBList.DtSource.Select("branch_no='" + strBranchNoList[i].Replace("'", "''") + "'");
            if (drExits.Length <= 0)
            {
                DataRow dr = gvSBList.DtSource.NewRow();
                dr["branch_no"] = strBranchNoList[i].ToString();
                dr["branch_name"] = strBranchNameList[i].ToString();
                gvSBList.DtSource.Rows.Add(dr);
                // Adding any new branch turns on the recharge-limit box.
                if (!chkLimitSendBranch.Checked)
                {
                    chkLimitSendBranch.Checked = true;
                }
            }
        }
        // The table is replaced by a copy without blank branch numbers, sorted by branch_no, which
        // drops any placeholder row and orders the grid.
        DataTable dtLimitSendBranch = new DataView(gvSBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
        gvSBList.DtSource = dtLimitSendBranch;
        gvSBList.DataTableBing();
    }

    /// <summary>
    /// 当前表格结构
    /// </summary>
    protected void gvUBList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvUBList);
        gvUBList.DataBind();
    }

    /// <summary>
    /// 删除已选中列表
    /// </summary>
    protected void btnUBDelete_Click(object sender, EventArgs e)
    {
        if (hidUBSelectRowID.Value == string.Empty)
        {
            //提示选择要删除的行
            Alert("请先选择需删除的对应行！", Page);
            return;
        }
        //得到当前选中需删除的行
        string[] strList = hidUBSelectRowID.Value.Split(new[] { '_' });
        // Same id-to-index rule as the recharge list: a value ending in "_ctl03" removes row 1.
        int deleteRowID = SIString.TryInt(strList[strList.Length - 1].Replace("ctl", string.Empty)) - 2;
        gvUBList.DtSource.Rows.RemoveAt(deleteRowID);
        gvUBList.DataTableBing();
        hidUBSelectRowID.Value = string.Empty;
        // When no non-blank branch is left, the use-limit box is unchecked automatically.
        if (chkLimitUseBranch.Checked)
        {//如果所有都没有了，将本选项标记为自动重置
            DataTable dtLimitSendBranch = new DataView(gvUBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
            if (dtLimitSendBranch == null || dtLimitSendBranch.Rows.Count == 0)
            {
                chkLimitUseBranch.Checked = false;
            }
        }
    }

    /// <summary>
    /// 自动添加选择的新门店
    /// </summary>
    protected void hidUBBtnSelectNewBranch_Click(object sender, EventArgs e)
    {
        // Reads the same hidden branch number and name fields as the recharge-branch handler; only
        // the target grid and checkbox differ.
        string[] strBranchNoList = hidNewSelBranchNo.Value.ToString().Split(new[] { '|' });
        string[] strBranchNameList = hidNewSelBranchName.Value.ToString().Split(new[] { '|' });
        for (int i = 0; i < strBranchNoList.Length; i++)
        {
            DataRow[] drExits =
                gvUBList.DtSource.Select("branch_no='" + strBranchNoList[i].Replace("'", "''") + "'");
            if (drExits.Length <= 0)
            {
                DataRow dr = gvUBList.DtSource.NewRow();
                dr["branch_no"] = strBranchNoList[i].ToString();
                dr["branch_name"] = strBranchNameList[i].ToString();
                gvUBList.DtSource.Rows.Add(dr);
                if (!chkLimitUseBranch.Checked)
                {
                    chkLimitUseBranch.Checked = true;
                }
            }
        }
        // As with the recharge list, blank branch rows are dropped and the remaining rows are
        // sorted by branch_no before rebinding.
        DataTable dtLimitSendBranch = new DataView(gvUBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
        gvUBList.DtSource = dtLimitSendBranch;
        gvUBList.DataTableBing();
    }
}
