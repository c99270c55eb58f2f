/*
 * Looks up a member card, checks it against card type, accrual flag, branch, area or group scope
 * and validity window, then either deducts points (optionally redeeming selected gifts with a cash
 * part) or clears points up to an appointed date. btnQuery_Click loads the member and the grid of
 * redeemable gifts. btnScore_Click re-reads the member, repeats the same checks, validates stock,
 * batches and per-member limits, and calls ScoreDec or ClearVipPointByDate. For the ZFB, WXF and
 * SPY pay types, the member, gift list and amounts are parked in Session while a modal payment
 * page opens; hidPayBack_Click later reads them back and finishes through UpdateResidualAmt. Grid
 * events wire batch selection, and two AjaxPro methods serve client-side stock and pre-save
 * checks.
 */
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using System.Data;
using System.Text.RegularExpressions;
using EVMETOR.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxPro;

/// <summary>
///积分兑换礼品
/// </summary>
public class ProCode_Vip_ScoreToGoods : BasePage {

    #region 控件区
    protected UpdatePanel UpdatePanel1;
    protected TextBox tbStatus;
    protected TextBox tbParam;
    protected TextBox hidNotCheckMod;
    protected TextBox hidItemBatch;
    protected Image Image8;
    protected HtmlGenericControl sp_basic;
    protected DropDownList ddlCondition;
    protected TextBox txtCondition;
    /// <summary>
    /// Hidden flag set to "1" by btnQuery_Click when the jf_change_zero setting is neither "0" nor
    /// empty, telling the client side that zero-score gift redemption is allowed.
    /// </summary>
    protected HiddenField hidOpenZeroChange;
    /// <summary>
    /// Postback target whose click handler finishes a deduction after a dialog payment, using the
    /// Session entries saved by btnScore_Click.
    /// </summary>
    protected Button hidPayBack;
    /// <summary>
    /// Carries the payment sheet number from btnScore_Click across the payment dialog to
    /// hidPayBack_Click, which reads it and then blanks it so it is used once.
    /// </summary>
    protected TextBox hidFlowId;
    protected Button btnQuery;
    protected Button btnScore;
    protected TextBox txtPwd;
    protected TextBox memo;
    /// <summary>
    /// Mode selector: when checked, points are deducted by an amount; otherwise rdoAppointDate
    /// selects clearing points by date, and Page_Load enables and disables the matching inputs.
    /// </summary>
    protected HtmlInputRadioButton rdoPoint;
    protected TextBox score;
    protected HtmlInputRadioButton rdoAppointDate;
    protected TextBox txtAppointDate;
    protected TextBox card_id;
    protected TextBox cardtype;
    protected TextBox card_no;
    protected TextBox card_pwd;
    protected TextBox vip_name;
    protected TextBox vip_name_hidden;
    protected TextBox acc_num;
    protected TextBox now_acc_num;
    protected TextBox now_acc_num_2;
    protected TextBox card_status;
    /// <summary>
    /// When checked, the deduction redeems the gifts listed in SelItem and the score comes from
    /// tbScore instead of score.
    /// </summary>
    protected HtmlInputCheckBox cbGoods;
    /// <summary>
    /// Total gift score entered for the selected gifts; btnScore_Click converts it with
    /// Convert.ToDecimal, so empty or non-numeric text throws and ends in the generic failure
    /// alert.
    /// </summary>
    protected TextBox tbScore;
    protected TextBox tbCash;
    protected DropDownList ddlPayType;
    protected GridViewEx gvList;
    protected TextBox SelID;
    /// <summary>
    /// Pipe-separated gift selection, one comma-separated record per gift; btnScore_Click reads
    /// positions 0 to 9 of each record: item no, quantity, score, stock type, barcode, produce
    /// date, valid date, cash, type text and flow id.
    /// </summary>
    protected TextBox SelItem;
    /// <summary>
    /// Clicked by the member selection popup through its client id; its handler only reports that
    /// no valid member was found.
    /// </summary>
    protected Button btnZero;
    #endregion

    #region 变量区
    /// <summary>
    /// Business-layer helpers created per page instance, so each request gets fresh ones; the two
    /// RMVipInfoBll fields are used for different calls but are separate objects of the same type.
    /// </summary>
    RMVipGoodBll _rmVipGoodBll = new RMVipGoodBll();
    RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    PCPriceFlowMasterBll _pcBll = new PCPriceFlowMasterBll();
    private BDPaymentInfoBll _bib = new BDPaymentInfoBll();
    #endregion

    /// <summary>
    /// 获取是否按门店管理会员资料
    /// </summary>
    /// <returns></returns>
    public string VipManageByArea {
        // Read from ViewState, which Page_Load fills on the first request; any value other than
        // "0" turns on the branch-classification scope check in both button handlers.
        get {
            if (ViewState["vip_manage_by_area"] == null)
                return "0";
            else
                return ViewState["vip_manage_by_area"].ToString();
        }
    }

    #region 事件区

    protected void Page_Load(object sender, EventArgs e) {
        // Registered on every request, postbacks included, so the client proxies for the
        // [AjaxMethod] members stay available after partial updates.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_ScoreToGoods), this.Page);
        if (!IsPostBack) {
            // Pressing Enter (key code 13) in the search box clicks the query button and cancels
            // the default submit, so Enter runs a member lookup rather than posting the form some
            // other way.
            txtCondition.Attributes.Add("onkeydown",
                "if(event.keyCode == 13){document.getElementById('"
                + btnQuery.ClientID + "').click(); return false;}");
            // Cached in ViewState once so later postbacks reuse the same setting without reading
            // it again; default "0" when the setting is missing.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            ddlPayType.DataSource = _bib.GetPayCode(false);
            ddlPayType.DataTextField = "pay_name";
            ddlPayType.DataValueField = "pay_way";
            ddlPayType.DataBind();
            // Preselects the "RMB" pay way; if the bound list has no item with that value, the
            // SelectedValue assignment throws.
            if (ddlPayType != null && ddlPayType.Items.Count > 0) { ddlPayType.SelectedValue = "RMB"; }
            // With nameOrPhone_ShowType at "0" (also the default), both name boxes become
            // read-only, and clicking either one calls showhidden_name to swap which of the two is
            // shown.
            string vShowNameOrPhone = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            if (vShowNameOrPhone.Equals("0")) {
                this.vip_name.Enabled = true;
                vip_name.Attributes.Add("readOnly", "true");
                vip_name.Attributes.Add("onclick", "showhidden_name('vip_name_hiddenshow','vip_name_show');");
                vip_name_hidden.Attributes.Add("readOnly", "true");
                vip_name_hidden.Attributes.Add("onclick", "showhidden_name('vip_name_show','vip_name_hiddenshow');");
            }
        }

        // Runs on every request, so the enabled state always follows the radio buttons after each
        // postback: date mode disables the score box, unchecks and disables the gift checkbox, and
        // enables the date box, while point mode does the reverse.
        if (rdoAppointDate.Checked) {
            score.Enabled = false;
            txtAppointDate.Enabled = true;
            cbGoods.Checked = false;
            cbGoods.Attributes.Add("disabled", "disabled");
        }
        else {
            score.Enabled = true;
            txtAppointDate.Enabled = false;
            cbGoods.Attributes.Remove("disabled");
        }

    }

    /// <summary>
    /// 数据转换到UI
    /// </summary>
    /// <param name="model">实体</param>
    private void ShowDataToUI(t_rm_vip_info model) {
        // Copies the member's lookup result into the read-only display boxes. The password box is
        // blanked so a value typed earlier never carries over to the next member.
        card_id.Text = model.card_id;
        card_no.Text = model.card_no;
        vip_name.Text = model.vip_name;
        cardtype.Text = model.Type_Name;
        vip_name_hidden.Text = model.vip_name_hidden;
        // Available points are accrued minus deducted, each treated as 0 when null: acc_num 500
        // and dec_num 120 display as 380. SetDataList later parses this text to filter gifts.
        now_acc_num.Text = PubClass.FormatAmount(((model.acc_num ?? 0) - (model.dec_num ?? 0)));
        acc_num.Text = PubClass.FormatAmount(model.acc_num);
        card_pwd.Text = "";
        // The status string is parsed with Convert.ToInt16 and cast to CardStatus. Values without
        // a case of their own, including 1, fall to the default label "无效".
        switch ((CardStatus)Convert.ToInt16(model.card_status)) {
            case CardStatus.Normal://0:// "正常";
                card_status.Text = "正常";
                break;
            case CardStatus.Frost://2:// "挂失";
                card_status.Text = "挂失";
                break;
            case CardStatus.Disable://3:// "作废";
                card_status.Text = "作废";
                break;
            case CardStatus.Blacklist://4:// "黑名单";
                card_status.Text = "黑名单";
                break;
            default://"1"/"其他":// "无效/未激活";
                card_status.Text = "无效";
                break;
        }
    }

    /// <summary>
    /// 清空ui
    /// </summary>
    private void ClearUI() {
        // Blanks every member and score field and unchecks gift mode before a new member is shown
        // or after a failed lookup, so values from the previous card cannot feed a deduction.
        card_id.Text = "";
        card_no.Text = "";
        vip_name.Text = "";
        vip_name_hidden.Text = "";
        now_acc_num.Text = "";
        now_acc_num_2.Text = "";
        acc_num.Text = "";
        card_status.Text = "";
        tbStatus.Text = "";
        cardtype.Text = "";
        cbGoods.Checked = false;
        tbScore.Text = "";
        score.Text = "";
    }

    /// <summary>
    /// 设置左边可兑换礼品列表
    /// </summary>
    private void SetDataList() {
        // Uses the displayed available points, so it must run after ShowDataToUI has filled
        // now_acc_num; SIString.TryDec turns blank text into its fallback value rather than
        // throwing.
        decimal score = SIString.TryDec(now_acc_num.Text.ToString().Trim());
        // Gifts are fetched for the login branch and limited by the member's available points, so
        // the grid offers only gifts the balance can cover.
        DataTable data = _rmVipGoodBll.GetScoreGoods(GVar.LoginBranchNo, score);
        if (data.Rows.Count > 0) {
            this.gvList.DtSource = data;
            this.gvList.DataTableBing();
        }
        else {
            // An empty result still gets one blank row before binding, so the grid renders a
            // single empty row rather than no rows.
            DataRow dr = data.NewRow();
            data.Rows.Add(dr);
            this.gvList.DtSource = data;
            this.gvList.DataTableBing();
        }
    }
    #endregion

    #region 页面按钮事件

    #region 客户选择 -- btnQuery_Click
    /// <summary>
    /// 客户选择
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e) {
        #region 条件过滤
        // The trimmed search text is used as the card_id key. An empty value only shows the
        // "请输入会员ID" alert and never opens the selection popup.
        string tempStr = txtCondition.Text.Trim();
        if (!string.IsNullOrEmpty(tempStr)) {
            // The filter carries the operator's area, branch, trade type and sales-permission
            // context, so GetVipInfo applies the same visibility rules that btnScore_Click and
            // CheckSaveValue use with identical keys.
            Dictionary<string, string> dicWhere = new Dictionary<string, string>();
            dicWhere.Add("card_id", tempStr);
            dicWhere.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            dicWhere.Add("vipManageByArea", VipManageByArea);
            dicWhere.Add("isVipOnly", GVar.IsVipOnly);
            dicWhere.Add("currentBranchTradeType", GVar.TradeType);
            dicWhere.Add("loginBranchNo", GVar.LoginBranchNo);
            dicWhere.Add("areaNo", GVar.CBranchAearNo);
            dicWhere.Add("oper_id", GVar.OperId);
            //权限控制
            dicWhere.Add("sale_flag", GVar.Sale_flag.ToString());
            dicWhere.Add("sale_id", GVar.Sale_id);
            //权限控制
            var objVipInfo = _objVipInfoBll.GetVipInfo(dicWhere);
            if (objVipInfo != null) {
                #region 如果卡类别为空，则提示卡类别不正确
                // The checks run in a fixed order: card type must exist, the card must accrue
                // points, the operator's scope must cover the card, and the validity window must
                // include now. The first failure alerts, refocuses the search box and returns
                // before the UI is touched.
                if (string.IsNullOrEmpty(objVipInfo.Type_Name)) {
                    RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                #endregion
                #region 不是积分卡提示
                if (objVipInfo.AccingFlag != "1") {
                    RegisterJs2("SHOW", "alert('此卡不是积分卡！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                #endregion
                bool is_vip_group = CommonBLL.GetSystemValue("vipgroup_flag") == "1";//是否启用会员群组
                bool is_vip_query = CommonBLL.GetSystemValue("vipquery_flag") == "1";
                #region 是否可以操作本配送区域内的会员
                // Operator id "1001" skips every scope check. All other operators go through
                // exactly one branch: area scope when VipManageByArea is not "0", else group scope
                // when both settings are on and the login branch is not "0000", else the franchise
                // check when IsVipOnly is "0", else the issuing branch must equal the login
                // branch.
                if (GVar.OperId != "1001") {
                    if (VipManageByArea != "0") {

                        DataTable dtVipBranch = _objBranchBll.SelectBranchSome(objVipInfo.branch_no);
                        DataTable dtLoginBranch = _objBranchBll.SelectBranchSome(GVar.LoginBranchNo);
                        bool bSameAear = false;
                        // Same area means both branches share branch_clsno, or an area operator
                        // sees a member whose branch_clsno starts with CBranchAearNo. For example,
                        // a member branch class "0103" passes for area prefix "01". If either
                        // lookup returns no rows, bSameAear stays false.
                        if (dtVipBranch != null && dtVipBranch.Rows.Count != 0 && dtLoginBranch != null && dtLoginBranch.Rows.Count != 0) {
                            if (dtVipBranch.Rows[0]["branch_clsno"].ToString() == dtLoginBranch.Rows[0]["branch_clsno"].ToString()
                                || (GVar.IsAreaOper && dtVipBranch.Rows[0]["branch_clsno"].ToString().StartsWith(GVar.CBranchAearNo))) {
                                bSameAear = true;
                            }
                        }
                        if (!bSameAear) {
                            // Outside the area, franchise logins can still pass through a
                            // headquarters relation. When TradeType is not "3", the member's
                            // branch_header must equal the login branch; when it is "3", the
                            // login's BranchHeader must equal the member branch or that branch's
                            // header.
                            if (GVar.IsBranchLeague) {
                                DataTable dtBranch = _objBranchBll.SelectBranchSome(objVipInfo.branch_no);
                                if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                    // Rows[0] is read without a row-count check, so an unknown
                                    // member branch throws here.
                                    if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                                else {
                                    if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                            }
                            else {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属区域！')", this.Page);
                                txtCondition.Focus();
                                return;
                            }
                        }
                    }
                    else if (is_vip_query && is_vip_group != false && GVar.LoginBranchNo != "0000") {
                        // Group scope compares group_id from GetVipBranchGroupMes for the member
                        // branch and the login branch; if either lookup is empty, the groups count
                        // as different and the franchise fallback below applies.
                        DataTable dtVipBranch = _objVipTypeBll.GetVipBranchGroupMes(objVipInfo.branch_no);
                        DataTable dtLoginBranch = _objVipTypeBll.GetVipBranchGroupMes(GVar.LoginBranchNo);
                        bool bSameGroup = false;
                        if (dtVipBranch != null && dtVipBranch.Rows.Count != 0 && dtLoginBranch != null && dtLoginBranch.Rows.Count != 0) {
                            if (dtVipBranch.Rows[0]["group_id"].ToString() == dtLoginBranch.Rows[0]["group_id"].ToString()) {
                                bSameGroup = true;
                            }
                        }
                        if (!bSameGroup) {
                            if (GVar.IsBranchLeague) {
                                DataTable dtBranch = _objBranchBll.SelectBranchSome(objVipInfo.branch_no);
                                if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                    if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                                else {
                                    if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                            }
                            else {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属群组范围！')", this.Page);
                                txtCondition.Focus();
                                return;
                            }
                        }
                    }
                    else if (GVar.IsVipOnly == "0") {
                        // In this branch, non-franchise logins pass with no check. Franchise
                        // logins with TradeType other than "3" also accept a member issued by the
                        // login branch itself, which the area and group fallbacks above do not.
                        if (GVar.IsBranchLeague) {
                            DataTable dtBranch = _objBranchBll.SelectBranchSome(objVipInfo.branch_no);
                            if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                if (dtBranch.Rows[0]["branch_no"].ToString() != GVar.LoginBranchNo && dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                    RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    txtCondition.Focus();
                                    return;
                                }
                            }
                            else {
                                if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                    RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    txtCondition.Focus();
                                    return;
                                }
                            }
                        }
                    }
                    else {
                        // This last branch applies only when IsVipOnly is not "0": the member must
                        // have been issued by the login branch itself.
                        if (objVipInfo.branch_no != GVar.LoginBranchNo) {
                            RegisterJs2("SHOW", "alert('所选会员不属于当前登录门店！')", this.Page);
                            txtCondition.Focus();
                            return;
                        }
                    }
                }
                #endregion
                #region 判断积分是否过期
                // The card must be inside its validity window right now. A start date after now or
                // an end date before now both count as expired.
                if (objVipInfo.vip_start_date > DateTime.Now || objVipInfo.vip_end_date < DateTime.Now) {
                    RegisterJs2("SHOW", "alert('会员卡积分已过期！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                #endregion
                // The UI is cleared before the new member is shown so fields the model does not
                // set, such as tbScore and the gift checkbox, start empty. The gift grid is then
                // rebuilt from the new balance.
                ClearUI();
                ShowDataToUI(objVipInfo);
                //选择的会员，带出对应的可兑换礼品
                SetDataList();
                objVipInfo = null;
                // Focus goes to the input that the active mode uses next: the score box in point
                // mode, the date box in clear-by-date mode.
                if (rdoPoint.Checked) {
                    score.Focus();
                }
                else {
                    txtAppointDate.Focus();
                }
                if (CommonBLL.GetSystemValue("jf_change_zero") != "0" && CommonBLL.GetSystemValue("jf_change_zero") != "") {
                    hidOpenZeroChange.Value = "1";
                }
            }
            else { //如果输入的查询条件没有找到会员信息，则显示会员选择窗口
                // No member matched, so the selection popup opens with the search text pre-filled.
                // It receives the client ids of the query button and search box to write the pick
                // back and re-run the lookup, plus btnZero's id for the no-result case. The search
                // text is encoded through ToScriptQueryValue so it fits the URL and the JavaScript
                // literal.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + btnQuery.ClientID + "&txtShow=" + txtCondition.ClientID + "&txtNO=" + txtCondition.ClientID + "&txtName=&txtQuery=" + ToScriptQueryValue(tempStr) + "&zero=" + btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
                txtCondition.Focus();
                ClearUI();
            }
        }
        else {
            //如果没有输入查询条件，给出提示信息
            txtCondition.Focus();
            // Uses a separate script key from the other alerts so it is registered under its own
            // name.
            RegisterJs2("SHOW2", "alert('请输入会员ID！')", this.Page);
        }
        #endregion
    }
    #endregion

    #region 积分兑换 -- btnScore_Click
    /// <summary>
    /// 积分冲减操作
    /// </summary>
    protected void btnScore_Click(object sender, EventArgs e) {
        try {
            // payAmt sums the cash part of the selected gifts. It stays 0 outside gift mode, and
            // only a positive value starts the payment-dialog path further down.
            decimal payAmt = 0;
            string payType = this.ddlPayType.SelectedValue;
            string payFlowNo = "";
            List<t_rm_vip_good> list = null;
            Dictionary<string, string> itemMainItem = new Dictionary<string, string>();
            decimal thisScore = 0;
            string appointDate = string.Empty;
            string tempMsg = string.Empty;
            if (cbGoods.Checked) {
                //礼品兑换积分为0，不允许兑换
                if (CommonBLL.GetSystemValue("jf_change_zero") == "0" && Convert.ToDecimal(tbScore.Text) == 0) {
                    Alert("没有设置允许0积分兑换礼品,礼品兑换积分为0，不允许兑换！", Page);
                    return;
                }
                //在没有选择礼品的情况下，不允许兑换
                if (SelItem.Text.Trim() == "") {
                    Alert("没有选择礼品，不允许兑换！", Page);
                    return;
                }
                // item_batch at "1" means batch-managed gifts must carry a batch barcode. Missing
                // ones are collected in itemBatchEmp and refused after the stock and limit checks.
                string itemBatch = PubClass.GetSystemValue("item_batch").Trim();
                string itemNoneBatch = "";
                string itemBatchEmp = "";
                thisScore = Convert.ToDecimal(tbScore.Text);
                // The trailing pipe is trimmed before splitting, so "A1,2,...|B2,1,...|" gives two
                // records rather than an extra empty one.
                string[] resultSplit = SelItem.Text.Trim().TrimEnd('|').Split('|');
                list = new List<t_rm_vip_good>();
                Dictionary<string, string> cminfo_itemnoAndmainItemno = new Dictionary<string, string>();
                Dictionary<string, int> cminfo_itemnoAndInum = new Dictionary<string, int>();
                Dictionary<string, int> itemnumberGroupByMainItem = new Dictionary<string, int>();
                // Builds three lookups from the selection: flow id to item no, flow id to
                // quantity, and quantity summed per item no. Because Dictionary.Add throws on a
                // repeated flow id, a duplicate record fails the whole operation through the outer
                // catch.
                foreach (var mitem in resultSplit) {
                    string[] mi = mitem.Split(',');
                    cminfo_itemnoAndmainItemno.Add(mi[9], mi[0]);
                    cminfo_itemnoAndInum.Add(mi[9], mi[1].TryInt());
                    if (itemnumberGroupByMainItem.ContainsKey(mi[0])) {
                        // Quantities of the same item in several records add up. For example, item
                        // A1 picked twice with 2 and 3 gives A1 a total of 5.
                        itemnumberGroupByMainItem[mi[0]] += mi[1].TryInt();
                    }
                    else {
                        itemnumberGroupByMainItem.Add(mi[0], mi[1].TryInt());
                    }
                }
                // The same quantities are keyed by flow id as a decimal, because
                // GetDataByFlowIdAndCardId takes decimal flow ids to check per-member limits.
                Dictionary<decimal, int> cminfo_FlowIdAndInum = new Dictionary<decimal, int>();
                foreach (var fi in resultSplit) {
                    string[] fii = fi.Split(',');
                    cminfo_FlowIdAndInum.Add(fii[9].TryDec(), fii[1].TryInt());
                }
                // Maps each selected item to its main item. Entries keyed "item#main" hold a
                // conversion weight that is used when several items share one stock item.
                itemMainItem = _pcBll.GetAutoConvertMainItems(cminfo_itemnoAndmainItemno.Values.ToArray());
                foreach (string itemInfo in resultSplit) {
                    string[] info = itemInfo.Split(',');
                    //记录实际需要扣除积分的礼品总数量
                    decimal total = 0;
                    //记录当前兑换是否为管理批次商品
                    bool isBatchItem = info[3] != null ? info[3] == "P" : false;
                    t_rm_vip_good itemModel = new t_rm_vip_good();
                    itemModel.item_no = info[0].Trim();
                    itemModel.vg_num = Convert.ToInt16(info[1]);
                    itemModel.vg_vip_num = Convert.ToDecimal(info[2]);
                    itemModel.item_barcode = isBatchItem ? info[4] : "";
                    itemModel.produce_date = isBatchItem ? info[5] : "";
                    itemModel.valid_date = isBatchItem ? info[6] : "";
                    itemModel.vg_vip_cash = Convert.ToDecimal(info[7]);
                    // The type text is stored as a code: "商品" becomes "0" and anything else, "礼券"
                    // included, becomes "1".
                    itemModel.vg_type = info[8] == "商品" ? "0" : "1";
                    itemModel.flow_id = info[9].TryDec();
                    //记录选择礼品兑换总额
                    payAmt += Convert.ToDecimal(info[7]);
                    //新增礼券类型
                    if (info[8] == "礼券") {
                        string message = string.Empty;
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        parameters.Add("card_id", txtCondition.Text.Trim());
                        parameters.Add("sendCertCode", itemModel.item_no);
                        parameters.Add("sendCertQty", itemModel.vg_num.ToString());
                        parameters.Add("sendCertCnt", "1");
                        parameters.Add("operDesc", "礼券兑换");
                        new RMVipInfoBll().ResidualGiftValidate(parameters, ref message);
                        if (!string.IsNullOrEmpty(message)) {
                            Alert(message, this.Page);
                            return;
                        }
                        list.Add(itemModel);
                    }
                    else {
                        //根据批次和礼品编码查询批次库存
                        decimal qty = 0;
                        // Batch stock is read by barcode from GVar.StockNo, or, when that is
                        // empty, from the login branch number with "01" appended. For example,
                        // branch "B12" reads stock "B1201". Other items use the branch stock
                        // quantity.
                        if (isBatchItem && !string.IsNullOrEmpty(itemModel.item_barcode)) {
                            qty = _pcBll.GetBarcodeStockQty(itemModel.item_no, string.IsNullOrEmpty(GVar.StockNo) ? GVar.LoginBranchNo + "01" : GVar.StockNo,
                            itemModel.item_barcode);
                        }
                        else {
                            qty = _pcBll.GetStockQty(info[0], GVar.LoginBranchNo);
                        }
                        //库存是否不足
                        total = Convert.ToInt32(info[1]);
                        // For items that convert to a main item, the quantity to compare is the
                        // summed selection of the main item and all its sibling items, divided by
                        // the weight stored under "item#main" (default 1). For example, siblings
                        // C1 = 2 and C2 = 4 with weight 2 give a total of 3 against C1's stock.
                        if (itemMainItem.ContainsKey(itemModel.item_no)) {
                            string pItem = itemMainItem[itemModel.item_no];
                            List<string> cItems = itemMainItem.Where(i => i.Value == pItem).Select(i => i.Key).ToList();
                            string key = itemModel.item_no + "#" + pItem;
                            var itemweight = itemMainItem.ContainsKey(key) ? itemMainItem[key].TryDec(1) : 1;
                            total = itemnumberGroupByMainItem.Where(i => cItems.Any(c => c == i.Key) || i.Key == pItem).Sum(i => i.Value);
                            total = total / itemweight;
                        }
                        BDItemInfoBll bdItemBll = new BDItemInfoBll();
                        bool isItemStock = bdItemBll.GetItemStock(info[0]);
                        // Only items whose GetItemStock result is true are checked for stock;
                        // shortfalls go into itemNoneBatch as a comma-separated list.
                        if (isItemStock && total > qty) {
                            itemNoneBatch = itemNoneBatch + info[0] + ",";
                        }
                        //批次是否不足
                        if (itemBatch == "1") {
                            if (isBatchItem && string.IsNullOrEmpty(itemModel.item_barcode)) {
                                itemBatchEmp = itemBatchEmp + itemModel.item_no + ",";
                            }
                        }
                        list.Add(itemModel);
                    }
                }
                //判断库存不足时是否允许兑换礼品
                if (!string.IsNullOrEmpty(itemNoneBatch) && PubClass.GetSystemValue("pos_non_stock_sale", "1") == "0") {
                    cbGoods.Checked = false;
                    tbScore.Text = "";
                    score.Text = "";
                    Alert("以下礼品[" + itemNoneBatch.TrimEnd(',') + "]当前库存不足不允许兑换!", Page);
                    return;
                }
                //库存提示
                string prompt = PubClass.GetSystemValue("prompt_zero", "0");

                //库存不足提示
                if (!string.IsNullOrEmpty(itemNoneBatch)) {
                    // prompt_zero "1" only warns and carries on. "2" blocks when
                    // prompt_zero_OnlyHQ is "0", or when the stock number starts with "0000"; in
                    // every other case it carries on without a message.
                    if (prompt == "1" || prompt == "2") {

                        if (prompt == "1") {
                            Alert("以下礼品[" + itemNoneBatch.TrimEnd(',') + "]当前库存不足!", Page);
                        }
                        else if (prompt == "2") {
                            string onlyHQ = PubClass.GetSystemValue("prompt_zero_OnlyHQ", "0");
                            //是否提示
                            if (onlyHQ == "0") {
                                cbGoods.Checked = false;
                                tbScore.Text = "";
                                score.Text = "";
                                Alert("以下礼品[" + itemNoneBatch.TrimEnd(',') + "]当前库存不足不允许兑换!", Page);
                                return;
                            }
                            //是否是总公司库存管理
                            else if (GVar.StockNo.StartsWith("0000")) {
                                cbGoods.Checked = false;
                                tbScore.Text = "";
                                score.Text = "";
                                Alert("以下礼品[" + itemNoneBatch.TrimEnd(',') + "]当前库存不足不允许兑换!", Page);
                                return;
                            }
                        }
                    }
                }
                //选择商品是否允许兑换                
                DataTable vipgoods = _rmVipGoodBll.GetDataByFlowIdAndCardId(cminfo_FlowIdAndInum.Select(p => p.Key).ToArray(), txtCondition.Text);
                if (vipgoods != null && vipgoods.Rows != null && vipgoods.Rows.Count > 0) {
                    for (int i = 0; i < vipgoods.Rows.Count; i++) {
                        if (SIString.TryInt(vipgoods.Rows[i]["vip_limit_qty"], 0) != 0) {
                            // The row's flow_id text must match the keys built from the selection;
                            // if it does not, the indexer throws and the outer catch reports the
                            // failure.
                            if (SIString.TryInt(vipgoods.Rows[i]["vip_limit_qty"], 0) < SIString.TryInt(vipgoods.Rows[i]["item_num"], 0) + cminfo_itemnoAndInum[vipgoods.Rows[i]["flow_id"].ToString()]) {
                                Alert("礼品[" + vipgoods.Rows[i]["item_no"].ToString() + "]兑换数量超出会员限领数量!", Page);
                                return;
                            }
                        }
                    }
                }
                //批次是为空
                if (!string.IsNullOrEmpty(itemBatchEmp)) {
                    Alert("以下礼品[" + itemBatchEmp.TrimEnd(',') + "]批次信息为空不允许兑换!", Page);
                    return;
                }
            }
            else {
                // Without gift mode, point mode takes the amount from score. Date mode leaves
                // thisScore at 0 and only checks that the date text has the digit layout
                // yyyy-MM-dd.
                if (rdoPoint.Checked) {
                    thisScore = Convert.ToDecimal(score.Text);
                }
                else {
                    appointDate = txtAppointDate.Text.Trim();
                    if (!Regex.IsMatch(appointDate, @"^\d{4}-\d{2}-\d{2}$")) {
                        Alert("清除指定日期请输入正确的日期格式(yyyy-MM-dd)!", this.Page);
                        return;
                    }
                }
            }

            // The member is fetched again with the same filter as btnQuery_Click, so the deduction
            // uses current balances and status, not the values on screen.
            Dictionary<string, string> dicVipWhere = new Dictionary<string, string>();
            dicVipWhere.Add("card_id", txtCondition.Text.Trim());
            dicVipWhere.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            dicVipWhere.Add("vipManageByArea", VipManageByArea);
            dicVipWhere.Add("isVipOnly", GVar.IsVipOnly);
            dicVipWhere.Add("currentBranchTradeType", GVar.TradeType);
            dicVipWhere.Add("loginBranchNo", GVar.LoginBranchNo);
            dicVipWhere.Add("areaNo", GVar.CBranchAearNo);
            dicVipWhere.Add("oper_id", GVar.OperId);
            //权限控制
            dicVipWhere.Add("sale_flag", GVar.Sale_flag.ToString());
            dicVipWhere.Add("sale_id", GVar.Sale_id);
            //权限控制
            var acc = _objVipInfoBll.GetVipInfo(dicVipWhere);
            if (acc != null) {
                //积分密码验证
                string scorePassWord = PubClass.GetSystemValue("score_dh_pwd", "0");
                // Only when score_dh_pwd is "1" must the typed password match the card's stored
                // password after trimming both.
                if ("1".Equals(scorePassWord) && acc.pass.ToString().Trim() != txtPwd.Text.Trim()) {
                    Alert("输入的密码不正确，请重新输入！", Page);
                    txtPwd.Focus();
                    return;
                }
                #region 如果卡类别为空，则提示卡类别不正确
                if (string.IsNullOrEmpty(acc.Type_Name)) {
                    RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                #endregion
                #region 不是积分卡提示
                if (acc.AccingFlag != "1") {
                    RegisterJs2("SHOW", "alert('此卡不是积分卡！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                #endregion
                #region 如果会员卡状态限制
                // The message is filled for every status, but it is shown, and the deduction
                // refused, only when card_status is not "0".
                string jFMess = "当前会员卡的状态为：{0}，不能冲减积分！";
                switch ((CardStatus)Convert.ToInt16(acc.card_status)) {
                    case CardStatus.Frost://2:// "挂失";
                        jFMess = string.Format(jFMess, "挂失");
                        break;
                    case CardStatus.Disable://3:// "作废";
                        jFMess = string.Format(jFMess, "作废");
                        break;
                    case CardStatus.Blacklist://4:// "黑名单";
                        jFMess = string.Format(jFMess, "黑名单");
                        break;
                    case CardStatus.Invalidauth: //5
                    default: //其他
                        jFMess = string.Format(jFMess, "无效");
                        break;
                }

                if (acc.card_status != "0") {
                    RegisterJs2("SHOW", string.Format("alert('{0}')", jFMess), this.Page);
                    return;
                }
                #endregion
                // Point mode needs available points (accrued minus deducted, nulls as 0) of at
                // least thisScore: 380 available refuses 400. Date mode only refuses a zero
                // balance.
                decimal leftScore = Convert.ToDecimal((acc.acc_num ?? 0) - (acc.dec_num ?? 0));
                if (rdoPoint.Checked) {
                    if (leftScore < thisScore) {
                        RegisterJs2("SHOW", "alert('当前积分不足冲减！')", this.Page);
                        return;
                    }
                }
                else {
                    if (leftScore == 0) {
                        Alert("会员剩余积分为0！", this.Page);
                        return;
                    }
                }
                bool is_vip_group = CommonBLL.GetSystemValue("vipgroup_flag") == "1";//是否启用会员群组
                bool is_vip_query = CommonBLL.GetSystemValue("vipquery_flag") == "1";
                #region 是否可以操作本配送区域内的会员
                if (GVar.OperId != "1001") {
                    if (VipManageByArea != "0") {
                        DataTable dtVipBranch = _objBranchBll.SelectBranchSome(acc.branch_no);
                        DataTable dtLoginBranch = _objBranchBll.SelectBranchSome(GVar.LoginBranchNo);
                        bool bSameAear = false;
                        if (dtVipBranch != null && dtVipBranch.Rows.Count != 0 && dtLoginBranch != null && dtLoginBranch.Rows.Count != 0) {
                            if (dtVipBranch.Rows[0]["branch_clsno"].ToString() == dtLoginBranch.Rows[0]["branch_clsno"].ToString()
                                || (GVar.IsAreaOper && dtVipBranch.Rows[0]["branch_clsno"].ToString().StartsWith(GVar.CBranchAearNo))) {
                                bSameAear = true;
                            }
                        }
                        if (!bSameAear) {
                            if (GVar.IsBranchLeague) {
                                DataTable dtBranch = _objBranchBll.SelectBranchSome(acc.branch_no);
                                if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                    if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                                else {
                                    if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                            }
                            else {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属区域！')", this.Page);
                                txtCondition.Focus();
                                return;
                            }
                        }
                    }
                    else if (is_vip_query && is_vip_group != false && GVar.LoginBranchNo != "0000") {
                        DataTable dtVipBranch = _objVipTypeBll.GetVipBranchGroupMes(acc.branch_no);
                        DataTable dtLoginBranch = _objVipTypeBll.GetVipBranchGroupMes(GVar.LoginBranchNo);
                        bool bSameGroup = false;
                        if (dtVipBranch != null && dtVipBranch.Rows.Count != 0 && dtLoginBranch != null && dtLoginBranch.Rows.Count != 0) {
                            if (dtVipBranch.Rows[0]["group_id"].ToString() == dtLoginBranch.Rows[0]["group_id"].ToString()) {
                                bSameGroup = true;
                            }
                        }
                        if (!bSameGroup) {
                            if (GVar.IsBranchLeague) {
                                DataTable dtBranch = _objBranchBll.SelectBranchSome(acc.branch_no);
                                if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                    if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                                else {
                                    if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                        txtCondition.Focus();
                                        return;
                                    }
                                }
                            }
                            else {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属群组范围！')", this.Page);
                                txtCondition.Focus();
                                return;
                            }
                        }
                    }
                    else if (GVar.IsVipOnly == "0") {
                        if (GVar.IsBranchLeague) {
                            DataTable dtBranch = _objBranchBll.SelectBranchSome(acc.branch_no);
                            if (GVar.TradeType != "3") {// 加盟店功能优化（未登录的情况下，该门店不参与交易扣率和自动调拨）
                                if (dtBranch.Rows[0]["branch_no"].ToString() != GVar.LoginBranchNo && dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo) {
                                    RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    txtCondition.Focus();
                                    return;
                                }
                            }
                            else {
                                if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString() && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString()) {
                                    RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                    txtCondition.Focus();
                                    return;
                                }
                            }
                        }
                    }
                    else {
                        if (acc.branch_no != GVar.LoginBranchNo) {
                            RegisterJs2("SHOW", "alert('所选会员不属于当前登录门店！')", this.Page);
                            txtCondition.Focus();
                            return;
                        }
                    }
                }
                #endregion

                // The record is rewritten for the deduction: branch and operator become the
                // current login, and now_acc_num drops by thisScore (for example, 380 minus 50
                // leaves 330).
                acc.card_id = txtCondition.Text;
                acc.branch_no = GVar.LoginBranchNo;
                acc.oper_id = GVar.OperId;
                acc.memo = memo.Text;
                acc.acc_num = acc.acc_num;
                acc.now_acc_num = acc.now_acc_num - thisScore;
                //记录会员日
                acc.vip_date = DateTime.Now;
                //兑换礼品
                if (payAmt > 0) {
                    payFlowNo = CommonBLL.GetSheetNo("PT", acc.branch_no);
                    // For these three pay types nothing is written yet: the member, gift list and
                    // the score and cash amounts go to Session, the dialog opens, and the method
                    // returns. Other pay types fall through and pass the sheet number straight to
                    // ScoreDec.
                    if (payType == "ZFB" || payType == "WXF" || payType == "SPY") {
                        hidFlowId.Text = payFlowNo;
                        //此处需判断支付方式，如果支付宝直接弹出支付宝付款页面，如果微信直接弹出微信付款页面
                        Session["model"] = acc;
                        Session["lstGood"] = list;
                        Dictionary<string, decimal> otherInfos = new Dictionary<string, decimal> { { "thisScore", thisScore }, { "payCash", payAmt } };
                        Session["otherInfos"] = otherInfos;
                        switch (payType) {
                            case "ZFB":
                                OpenZFB(payAmt, payFlowNo, acc.card_id);
                                break;
                            case "WXF":
                                OpenWZF(payAmt, payFlowNo, acc.card_id);
                                break;
                            case "SPY":
                                OpenSPY(payAmt, payFlowNo, acc.card_id);
                                break;
                        }
                        return;
                    }
                }

                #region 更新会员日
                bool flag = true;
                // The member day is updated first unless TradeVersions is "A". A zero-row result
                // sets flag to false, which suppresses the success message even when the deduction
                // itself succeeds.
                if (PubClass.GetSystemValue("TradeVersions").Trim() != "A") {
                    //更新会员日
                    flag = _rmVipInfoBll.UpdateVipDate(acc.card_id + ",", acc.vip_date) > 0;
                }
                #endregion
                int intRes = 0;
                // Point mode deducts points and records the gift lines with any cash and sheet
                // number; date mode clears points by appointDate and ignores the gift list.
                if (rdoPoint.Checked) {
                    intRes = _rmVipInfoBll.ScoreDec(acc, list, thisScore, GVar.OperGuid, out tempMsg, payAmt, payType, payFlowNo);
                }
                else {
                    //清空积分
                    intRes = _rmVipInfoBll.ClearVipPointByDate(appointDate, payFlowNo, GVar.LoginBranchNo, GVar.OperId, acc, ref tempMsg);
                }
                // Result codes: 0 is success and resets the inputs, 1 shows the message returned
                // by the business layer, and 3 reports a score mismatch for the gifts. Other codes
                // produce no message.
                if (intRes == 0 && flag != false) {
                    cbGoods.Checked = false;
                    score.Text = "";
                    memo.Text = "";
                    Alert("操作成功！", Page);
                }
                else if (intRes == 1)
                    Alert(string.Format("操作失败,{0}!", tempMsg), Page);
                else if (intRes == 3) {
                    Alert("商品对应积分有问题，请重试！", Page);
                }
                // Re-runs the lookup with the search text still in place, so the balance and the
                // gift grid show the post-deduction state.
                btnQuery_Click(null, null);
                acc = null;
                score.Focus();
            }
            else { //如果输入的查询条件没有找到会员信息，则显示会员选择窗口
                // Same member selection popup as in btnQuery_Click, but without the zero-result
                // button id.
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + this.btnQuery.ClientID + "&txtShow=" + this.txtCondition.ClientID + "&txtNO=" + this.txtCondition.ClientID + "&txtName=&txtQuery=" + ToScriptQueryValue(this.txtCondition.Text.Trim()) + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
                txtCondition.Focus();
                ClearUI();
            }
        }
        catch (Exception ex) {
            // Every exception in this handler, including number conversions and missing dictionary
            // keys, ends as one alert with the exception message, and nothing further runs.
            Alert(string.Format("操作失败：{0}", ex.Message), this.Page);
            return;
        }
    }
    #region 选择支付方式
    /// <summary>
    /// 思迅Pay支付
    /// </summary>
    /// <param name="payAmt"></param>
    protected void OpenSPY(decimal payAmt, string flowNo, string vip) {
        // Both the merchant number and the API address must be configured; if either is empty the
        // dialog is not opened, and btnScore_Click has already returned without deducting.
        string sispshop = PubClass.GetSystemValue("sisspay_shopno", "");
        if (string.IsNullOrEmpty(sispshop)) {
            RegisterJs2("SHOW7", "alert('思迅支付商户号未设置,请到后台设置！')", this.Page);
            return;
        }
        string sispapi = PubClass.GetSystemValue("sisspay_sisspayapi", "");
        if (string.IsNullOrEmpty(sispapi)) {
            RegisterJs2("SHOW7", "alert('思迅支付服务器地址未设置,请到后台设置！')", this.Page);
            return;
        }
        // The amount goes to the dialog only in the form produced by Encrypt. menuId and the card
        // id are encoded with ToScriptQueryValue, and Math.random adds a changing filter value so
        // each dialog URL differs.
        string zpa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string js = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + js + " window.showModalDialog('../../CommonPage/SpyPay.aspx?menuId=" + ToScriptQueryValue(Request.QueryString["menuId"].ToString()) + "&zpa=" + zpa + "&flow=" + flowNo + "&vip=" + ToScriptQueryValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=思迅PAY付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 将查询参数值编码后放入脚本字符串
    /// </summary>
    private static string ToScriptQueryValue(string value) {
        // URL-encodes first so the value is a valid query component ("a b" becomes "a+b"), then
        // escapes it for a JavaScript string literal, because the URL sits inside quoted script.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    /// <summary>
    /// 支付宝支付
    /// </summary>
    /// <param name="payAmt"></param>
    protected void OpenZFB(decimal payAmt, string flowNo, string vip) {
        // Same dialog setup as OpenSPY, minus the configuration checks. The shared "SHOW" startup
        // key means only one such script is registered per response.
        string zpa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string js = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + js + " window.showModalDialog('../../CommonPage/ZfbPay.aspx?menuId=" + ToScriptQueryValue(Request.QueryString["menuId"].ToString()) + "&zpa=" + zpa + "&flow=" + flowNo + "&vip=" + ToScriptQueryValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=支付宝付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 微信支付
    /// </summary>
    protected void OpenWZF(decimal payAmt, string flowNo, string vip) {
        // Same pattern, except the encrypted amount is sent as wpa instead of zpa.
        string wpa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string js = "var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + js + " window.showModalDialog('../../CommonPage/WzfPay.aspx?menuId=" + ToScriptQueryValue(Request.QueryString["menuId"].ToString()) + "&wpa=" + wpa + "&flow=" + flowNo + "&vip=" + ToScriptQueryValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=微信支付付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 支付完成后，返回结果给客户端，用来判断此时是否需要更新余额等
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidPayBack_Click(object sender, EventArgs e) {
        // The sheet number is read and then blanked at once, so a second postback from this button
        // sees an empty number.
        string payFlowNo = hidFlowId.Text;
        hidFlowId.Text = "";
        // Relies on btnScore_Click having stored all three Session entries in this session; if
        // otherInfos is missing, reading its keys throws.
        t_rm_vip_info model = Session["model"] as t_rm_vip_info;
        List<t_rm_vip_good> lstGood = Session["lstGood"] as List<t_rm_vip_good>;
        Dictionary<string, decimal> others = Session["otherInfos"] as Dictionary<string, decimal>;
        decimal thisScore = others["thisScore"];
        decimal payCash = others["payCash"];
        UpdateResidualAmt(model, lstGood, thisScore, payCash, payFlowNo);
    }
    /// <summary>
    /// 支付完成后扣减积分并更新会员日
    /// </summary>
    /// <param name="model"></param>
    protected void UpdateResidualAmt(t_rm_vip_info model, List<t_rm_vip_good> lstGood, decimal thisScore, decimal payCash, string payFlowNo) {
        // Reads the pay type from the posted drop-down, so it reflects the selection at the time
        // of this postback.
        string payType = this.ddlPayType.SelectedValue;
        #region 更新会员日
        string tempMod;
        //更新会员日
        bool flag = true;
        if (PubClass.GetSystemValue("TradeVersions").Trim() != "A") {
            // Same member-day update as the direct path; a zero-row result hides the success
            // message.
            flag = _rmVipInfoBll.UpdateVipDate(model.card_id + ",", model.vip_date) > 0;
        }
        #endregion
        // Runs the deduction deferred by btnScore_Click with the saved score, cash and sheet
        // number.
        int intRes = _rmVipInfoBll.ScoreDec(model, lstGood, thisScore, GVar.OperGuid, out tempMod, payCash, payType, payFlowNo);
        if (intRes == 0 && flag != false) {
            cbGoods.Checked = false;
            score.Text = "";
            memo.Text = "";
            ShowDataToUI(model);
            Alert("操作成功！", Page);
        }
        else if (intRes == 1)
            Alert(string.Format("操作失败,{0}!", tempMod), Page);
        // Fields are redrawn from the Session model whatever the result; the model is the one read
        // before the deduction was made.
        ShowDataToUI(model);
        model = null;
        score.Focus();
    }
    #endregion


    /// <summary>
    /// 判断是否需要提示库存不足
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string IsNonStockAlert(string good) {
        // When shortages already block redemption (pos_non_stock_sale "0"), the client gets no
        // warning here, because btnScore_Click refuses the request on the server.
        if (PubClass.GetSystemValue("pos_non_stock_sale", "1") == "0") {
            return "";
        }
        //礼品无库存提醒
        if (PubClass.GetSystemValue("pos_non_stock_alert", "0") == "1") {
            string checkedItems = good.TrimEnd('|');
            string[] resultSplit = checkedItems.Split('|');
            string itemNoneBatch = "";
            foreach (var item in resultSplit) {
                var info = item.Split(',');
                //查询库存数量
                decimal qty = 0;
                //记录当前兑换是否为管理批次商品
                bool isBatchItem = info[3] != null ? info[3] == "P" : false;
                //根据批次和礼品编码查询批次库存
                if (isBatchItem && !string.IsNullOrEmpty(info[4])) {
                    // Uses the ForWeight stock queries and compares each record's own quantity,
                    // without the main-item grouping btnScore_Click applies, so the two checks can
                    // disagree for converted items.
                    qty = _pcBll.GetBarcodeStockQtyForWeight(info[0], GVar.StockNo, info[4]);
                }
                else {
                    qty = _pcBll.GetStockQtyForWeight(info[0], GVar.LoginBranchNo);
                }
                //库存是否不足
                BDItemInfoBll bdItemBll = new BDItemInfoBll();
                bool isItemStock = bdItemBll.GetItemStock(info[0]);
                // Convert.ToInt32 throws on a non-integer quantity; that exception is not caught
                // here and reaches the AjaxPro caller.
                if (isItemStock && Convert.ToInt32(info[1]) > qty) {
                    itemNoneBatch = itemNoneBatch + info[0] + ",";
                }
            }
            if (!string.IsNullOrEmpty(itemNoneBatch)) {
                return "请注意，以下礼品[" + itemNoneBatch.TrimEnd(',') + "]当前库存不足,是否继续";
            }
        }
        return "";
    }
    #endregion
    #endregion

    #region 事件区
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e) {
        GridViewEx grid = this.gvList;
        // item_batch at "0" hides the barcode and date columns; any other value keeps them and
        // wires batch selection on "P" rows.
        string itemBatch = PubClass.GetSystemValue("item_batch").Trim();
        if (e.Row.RowType == DataControlRowType.DataRow) {
            string clientID = string.Empty;
            string batchControlID = string.Empty;
            string validControlID = string.Empty;
            string itemNoValue = string.Empty;
            string barcodeValue = string.Empty;
            for (int rowIndex = 0; rowIndex < e.Row.Cells.Count; rowIndex++) {
                // Stops once the cell position goes past the defined columns, since later cells
                // have no column to match.
                if (rowIndex >= grid.Columns.Count) {
                    return;
                }

                IDataField field = grid.Columns[rowIndex] as IDataField;
                if (field != null) {
                    DataRowView rv = e.Row.DataItem as DataRowView;
                    //库存类别隐藏
                    if (field.ColName.ToLower() == "stock_type") {
                        ((TemplateFieldEx)field).HeaderStyle.CssClass = "hideCol";
                        ((TemplateFieldEx)field).ItemStyle.CssClass = "hideCol";
                    }
                    if (field.ColName.ToLower() == "item_barcode") {
                        if (itemBatch == "0") {

                            ((EditClickCellField)field).HeaderStyle.CssClass = "hideCol";
                            ((EditClickCellField)field).ItemStyle.CssClass = "hideCol";

                        }
                        else if (rv != null) {

                            // Batch rows get a double-click that opens the batch picker. The
                            // picker receives the barcode, the item no from cell 1, and the client
                            // ids of the barcode box, the next cell (valid date) and the one after
                            // it (produce date); the script then focuses the barcode box after 300
                            // ms.
                            if (rv.Row["stock_type"].ToString() == "P") {
                                if (grid.Columns[rowIndex] is EditClickCellField) {
                                    clientID = e.Row.Cells[rowIndex].Controls[0].ClientID;
                                    batchControlID = e.Row.Cells[rowIndex + 2].Controls[0].ClientID;
                                    validControlID = e.Row.Cells[rowIndex + 1].Controls[0].ClientID;
                                    barcodeValue = e.Row.Cells[rowIndex].Text;
                                    itemNoValue = e.Row.Cells[1].Text;
                                    e.Row.Cells[rowIndex].Attributes.Add("OnDblClick",
                            "PopWindow('../../CommonPage/ItemBatchSelect.aspx?mutilFlag=0&callback=GetUseScore&MasterSel=1&barcodeTxtValue=" +
                            barcodeValue + "&txtNoValue=" + itemNoValue + "&validDateTxtId=" + validControlID + "&produceDateTxtId=" +
                            batchControlID + "&barcodeTxtId=" + clientID +
                            "','dialogHeight=452px;dialogWidth=581px;title=商品批次选择;center=yes; scroll=no; resizable=no; status=no','" +
                            clientID + "');setTimeout(function(){TextFocus('" + clientID + "')},300);");
                                }
                            }
                            else {
                                (e.Row.Cells[rowIndex].Controls[0] as WebControl).Attributes.Add("readonly", "readonly");
                            }

                        }
                    }
                    else if (field.ColName.ToLower() == "produce_date" || field.ColName.ToLower() == "valid_date") {
                        if (itemBatch == "0") {

                            ((EditCellField)field).HeaderStyle.CssClass = "hideCol";
                            ((EditCellField)field).ItemStyle.CssClass = "hideCol";

                        }
                    }
                }
            }
        }
    }

    public void gvListCheck(GridViewCellEventArgs e) {
    }

    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e) {
        DataRow dr = e.CurrentRow;
        string branchNo = string.Empty;
        // Only batch-managed rows are checked; editing any other row or column changes nothing.
        if (dr["stock_type"].ToString() != "P") {
            return;
        }
        switch (e.ColumnName.ToLower()) {
            case "item_barcode":
                // Stock is looked up at the row's branch with "01" appended, or at the login
                // branch when branch_no is "ALL". For example, branch "B12" gives "B1201".
                branchNo = dr["branch_no"].ToString() == "ALL" ? GVar.LoginBranchNo + "01" : dr["branch_no"].ToString() + "01";
                //数据验证
                if (dr["item_barcode"].ToString().Trim() == string.Empty) {
                    dr.SetField("produce_date", "");
                    dr.SetField("valid_date", "");
                    Alert("该商品为管理批次商品,请输入批次！", Page);
                }
                else {
                    bool boolIsWeight = true;
                    //批次校验：只有批次为符合规格条码没有库存控制时查询，其他情况下按批次查询
                    DataTable dt = null;
                    if (boolIsWeight) {
                        // On a match, the row is overwritten with the stored barcode and dates in
                        // their canonical form. A batch stock below vg_num only warns, giving the
                        // available count (negatives shown as 0), and the batch is kept.
                        dt = _rmVipGoodBll.GetBatchItemForWeight(branchNo.Trim(), dr["item_no"].ToString().Trim(), dr["item_barcode"].ToString().Trim());
                    }
                    else {
                        dt = _rmVipGoodBll.GetBatchItem(branchNo.Trim(),
                            dr["item_no"].ToString().Trim(), dr["item_barcode"].ToString().Trim());
                    }
                    if (dt.Rows.Count > 0) {
                        dr["item_barcode"] = dt.Rows[0]["item_barcode"].ToString().Trim();
                        dr["produce_date"] = dt.Rows[0]["produce_date"].ToString().Trim();
                        dr["valid_date"] = dt.Rows[0]["valid_date"].ToString().Trim();
                        if (SIString.TryDec(dt.Rows[0]["stock_qty"].ToString()) < SIString.TryDec(dr["vg_num"])) {
                            Alert(@"该商品批次不够，最多只可以兑换【" + (SIString.TryDec(dt.Rows[0]["stock_qty"].ToString()) > 0 ? SIString.TryDec(dt.Rows[0]["stock_qty"].ToString()) : 0) + "】个", Page);
                        }
                    }
                    else {
                        Alert("商品批次不正确，请重新输入！", Page);
                    }
                }
                break;
        }
    }
    #endregion

    #region AJAX方法
    #region AJAX判断保存不正确区
    /// <summary>
    /// AJAX判断保存不正确区
    /// </summary>
    /// <param name="cardid"></param>
    /// <param name="score"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string CheckSaveValue(string cardid, string score, string password) {
        try {
            // Returns "1" when the pre-save checks let the save go ahead; any other return value
            // is a message for the client to show.
            decimal thisScore = SIString.TryDec(score.Trim());
            #region 查询验证
            // Same member filter as the button handlers, so the AJAX check sees the member exactly
            // as the save will.
            Dictionary<string, string> dicWhere = new Dictionary<string, string>();
            dicWhere.Add("card_id", cardid.Trim());
            dicWhere.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            dicWhere.Add("vipManageByArea", VipManageByArea);
            dicWhere.Add("isVipOnly", GVar.IsVipOnly);
            dicWhere.Add("currentBranchTradeType", GVar.TradeType);
            dicWhere.Add("loginBranchNo", GVar.LoginBranchNo);
            dicWhere.Add("areaNo", GVar.CBranchAearNo);
            dicWhere.Add("oper_id", GVar.OperId);
            dicWhere.Add("sale_flag", GVar.Sale_flag.ToString());
            dicWhere.Add("sale_id", GVar.Sale_id);
            t_rm_vip_info acc = _objVipInfoBll.GetVipInfo(dicWhere);
            if (acc != null) {
                //积分密码验证
                string scorePassWord = PubClass.GetSystemValue("score_dh_pwd", "0");
                if ("1".Equals(scorePassWord) && acc.pass.ToString().Trim() != password.Trim()) {
                    return "输入的密码不正确，请重新输入！";
                }
                #region 如果卡类别为空，则提示卡类别不正确
                if (string.IsNullOrEmpty(acc.Type_Name)) {
                    return "alert('此卡卡类别不存在！')";
                }
                #endregion
                #region 不是积分卡提示
                if (acc.AccingFlag != "1") {
                    return "alert('此卡不是积分卡！')";
                }
                #endregion
                #region 如果会员卡状态限制

                string jFMess = "当前会员卡的状态为：{0}，不能冲减积分！";
                switch ((CardStatus)Convert.ToInt16(acc.card_status)) {
                    case CardStatus.Frost://2:// "挂失";
                        jFMess = string.Format(jFMess, "挂失");
                        break;
                    case CardStatus.Disable://3:// "作废";
                        jFMess = string.Format(jFMess, "作废");
                        break;
                    case CardStatus.Blacklist://4:// "黑名单";
                        jFMess = string.Format(jFMess, "黑名单");
                        break;
                    case CardStatus.Invalidauth: //5    // "无效/未激活";
                    default://其他
                        jFMess = string.Format(jFMess, "无效");
                        break;
                }

                // Card status and balance problems only register an alert script here; they do not
                // change the returned value.
                if (acc.card_status != "0") {
                    RegisterJs2("SHOW", string.Format("alert('{0}')", jFMess), this.Page);
                }
                #endregion
                // Available points are accrued minus deducted with nulls as 0, compared with the
                // score parsed by SIString.TryDec.
                decimal leftScore = Convert.ToDecimal((acc.acc_num ?? 0) - (acc.dec_num ?? 0));
                if (leftScore < thisScore) {
                    RegisterJs2("SHOW", "alert('当前积分不足冲减！')", this.Page);
                }
            }
            else {
                return "当前会员ID无效！";
            }
            #endregion
            return "1";
        }
        catch (Exception ex) {
            // Any exception becomes a failure message string instead of propagating to the AjaxPro
            // caller.
            return string.Format("操作失败：{0}", ex.Message);
        }
    }
    protected void btnZero_Click(object sender, EventArgs e) {
        // Runs when the member selection popup reports no result through this button's client id.
        Alert("未查询到有效会员", this.Page);
    }
    #endregion
    #endregion
}
