/*
 * Handles reversing stored value on a member's value card: an operator looks up a card, picks an
 * amount and a pay way, and the page takes that amount back off the card balance or off one
 * special-purpose charge row. The query handler loads the card and fills the labels and the grid
 * of reversible charges. The add handler re-reads the card, runs a chain of configuration and
 * balance checks, then either settles at once through UpdateResidualAmt or opens a mobile refund
 * dialog and leaves the settlement to hidPayBack_Click. After a successful reversal a
 * comma-separated print record is kept in hidPrintModel, which the print handler splits to build a
 * receipt. The hidden fields hidVipMakeBranch, hidFlowId and hidPrintModel carry state between
 * these postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using System.Web;
using EVMETOR.Common;
using System.Text;
using System.Web.UI;
using JalviNo.CalteNo.Domain;
using System.Runtime.InteropServices;
using JalviNo.CalteNo.Application.Common;
using System.Linq;
using JalviNo.CalteNo.Application;

public partial class ProCode_VIP_ValueCardRefund : BasePage
{
    /// <summary>
    /// Shared business object used for card lookup, for decrypting and encrypting balances, for
    /// saving the reversal and for loading the grid's reversible rows.
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    RMVipSaveSetBll _saveBll = new RMVipSaveSetBll();
    /// <summary>
    /// Supplies the pay codes bound to ddlPayType on first load.
    /// </summary>
    BDPaymentInfoBll _bib = new BDPaymentInfoBll();
    string tradeVersion = "";
    /// <summary>
    /// Win32 call that reads one key from an INI file into the buffer; the print handler uses it to
    /// read the POS font size.
    /// </summary>
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

    #region 页面控件

    /// <summary>
    /// Written once on first load, so it survives postbacks; falls back to "0" when it is missing
    /// and is passed into every card lookup as vipManageByArea.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] != null)
            {
                return ViewState["vip_manage_by_area"].ToString();
            }
            else
            {
                return "0";
            }
        }
    }
    /// <summary>
    /// True only when sav_chain_flag was "1" on first load. When true, a card issued at another
    /// branch may only have a special-purpose charge reversed, never its general balance.
    /// </summary>
    public bool _isSelfSav
    {
        get
        {
            if (ViewState["isSelfSav"] != null)
            {
                return (bool)ViewState["isSelfSav"];
            }
            else
            {
                return false;
            }
        }
    }
    #endregion

    #region 页面加载事件
    /// <summary>
    /// On first load, sets up masked fields, system flags in ViewState, pay types and the
    /// salesperson box; the header script is registered on every request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With setting "0", name, phone and mobile boxes turn read-only and a click swaps
            // between the masked and the plain copy through the client function showhidden_name.
            string nameOrPhone_ShowType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            if (nameOrPhone_ShowType.Equals("0"))
            {
                vip_name.Enabled = true;
                vip_name.Attributes.Add("readOnly", "true");
                vip_name.Attributes.Add("onclick", "showhidden_name('vip_name_hiddenshow','vip_name_show');");
                vip_name_hidden.Attributes.Add("readOnly", "true");
                vip_name_hidden.Attributes.Add("onclick", "showhidden_name('vip_name_show','vip_name_hiddenshow');");
                vip_tel.Enabled = true;
                vip_tel.Attributes.Add("readOnly", "true");
                vip_tel.Attributes.Add("onclick", "showhidden_name('vip_tel_hiddenshow','vip_tel_show');");
                vip_tel_hidden.Attributes.Add("readOnly", "true");
                vip_tel_hidden.Attributes.Add("onclick", "showhidden_name('vip_tel_show','vip_tel_hiddenshow');");
                mobile.Enabled = true;
                mobile.Attributes.Add("readOnly", "true");
                mobile.Attributes.Add("onclick", "showhidden_name('mobile_hiddenshow','mobile_show');");
                mobile_hidden.Attributes.Add("readOnly", "true");
                mobile_hidden.Attributes.Add("onclick", "showhidden_name('mobile_show','mobile_hiddenshow');");

            }
            // Pressing Enter in the card box clicks the query button, so typing a card number and
            // Enter runs btnQ_Click.
            cardid.Attributes.Add("onkeydown", "if(event.keyCode == 13){document.getElementById('" + btnQ.ClientID + "').click();}");
            // Kept in ViewState because the VipManageByArea property reads it on every later
            // postback.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            ddlPayType.DataSource = _bib.GetPayCode(true);
            ddlPayType.DataTextField = "pay_name";
            ddlPayType.DataValueField = "pay_way";
            ddlPayType.DataBind();
            // Preselects the RMB pay way, which the list must contain once it has items.
            if (ddlPayType != null && ddlPayType.Items.Count > 0)
            {
                ddlPayType.SelectedValue = "RMB";
            }
            tradeVersion = PubClass.GetSystemValue("TradeVersions", "");
            // Stored as a bool; _isSelfSav casts it back on later postbacks.
            ViewState["isSelfSav"] = PubClass.GetSystemValue("sav_chain_flag", "0") == "1";

            // The salesperson text is display-only; the chosen number is read from objNo when
            // saving.
            txtSaleman.objTextShow.Style.Value = "width:109px";
            txtSaleman.objTextShow.Enabled = false;
            txtSaleman.objbtnNO.Style.Value = "position:relative;left:-40px";
            // The grid starts empty until a card is found.
            gvList.ResetEmptyData();
        }
        // Runs outside the IsPostBack block so the fixed grid header is reapplied after every
        // round trip.
        RegisterJs2("", "SetHeader('div_RootHeader','gvList', 'divList')", Page);
    }

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQ_Click(object sender, EventArgs e)
    {
        // The card box may hold a card ID or number; an empty box only prompts for input.
        string cardNoOrID = cardid.Text.Trim();
        if (!string.IsNullOrEmpty(cardNoOrID))
        {
            bool isAreaLogin = GVar.IsAreaOper;
            string areaNo = GVar.CBranchAearNo;
            // Lookup scope: the same keys are built again in btnAdd_Click and UpdateResidualAmt so
            // all three lookups resolve a card under the same area, branch, operator and
            // salesperson rules.
            Dictionary<string, string> conditionStr = new Dictionary<string, string>();
            conditionStr.Add("card_id", cardNoOrID);
            conditionStr.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            conditionStr.Add("vipManageByArea", VipManageByArea);
            conditionStr.Add("isVipOnly", GVar.IsVipOnly);
            conditionStr.Add("currentBranchTradeType", GVar.TradeType);
            conditionStr.Add("loginBranchNo", GVar.LoginBranchNo);
            conditionStr.Add("areaNo", GVar.CBranchAearNo);
            conditionStr.Add("oper_id", GVar.OperId);
            conditionStr.Add("sale_flag", GVar.Sale_flag.ToString());
            conditionStr.Add("sale_id", GVar.Sale_id);
            // Null means no card is visible under those rules, which leads to the selection popup
            // below.
            t_rm_vip_info model = _objVipInfoBll.GetVipInfo(conditionStr);
            if (model != null)
            {
                // A card whose type has no name is refused before anything is shown.
                if (string.IsNullOrEmpty(model.Type_Name))
                {
                    RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                    cardid.Focus();
                    return;
                }
                else if (model.SavingFlag != "1")
                {
                    RegisterJs2("SHOW", "alert('此卡不是储值卡！')", this.Page);
                    card_type.Text = "";
                    txtvip_type.Value = "ALL";
                    cardid.Focus();
                    return;
                }
                // Fills the labels and rebinds the grid of reversible charges for this card.
                ShowDataToUI(model);
                // Keeps the issuing branch for the chain check in btnAdd_Click.
                hidVipMakeBranch.Text = model.branch_no;
                model = null;
                recharge_amt.Focus();
            }
            else
            {
                // Opens the member selection popup with the typed text as its query; the popup
                // gets the client IDs of cardid and btnQ to return a choice and rerun the query,
                // plus btnZero, whose handler only shows a no-member alert.
                string _scriptStr = "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + btnQ.ClientID + "&txtShow=" + cardid.ClientID + "&txtNO=" + cardid.ClientID + "&txtName=&txtQuery=" + EncodeScriptUrlValue(cardNoOrID) + "&zero=" + this.btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>";
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", _scriptStr, false);
                cardid.Focus();
                // Clears any card left on screen so the labels never show a card other than the
                // one typed.
                ClearUI();
            }
        }
        else
        {
            cardid.Focus();
            RegisterJs2("SHOW2", "alert('请输入会员ID！')", this.Page);
        }
        // Amounts are cleared after every query, so an amount typed for one card never carries
        // over to another.
        recharge_amt.Text = "";
        pay_amt.Text = "";
    }

    /// <summary>
    /// 显示会员信息
    /// </summary>
    /// <param name="model"></param>
    private void ShowDataToUI(t_rm_vip_info model)
    {
        // card_id is set before the grid is rebound because DataBindGridView reads this label to
        // load the card's rows.
        card_id.Text = model.card_id;
        card_no.Text = model.card_no;
        vip_name.Text = model.vip_name;
        card_type.Text = model.Type_Name;
        txtvip_type.Value = model.card_type;
        vip_tel.Text = model.vip_tel;
        mobile.Text = model.mobile;

        vip_name_hidden.Text = model.vip_name_hidden;
        vip_tel_hidden.Text = model.vip_tel_hidden;
        mobile_hidden.Text = model.mobile_hidden;

        // card_status is converted to a number and matched to CardStatus; any value outside the
        // four listed ones shows as invalid.
        switch (Convert.ToInt16(model.card_status))
        {
            case (int)CardStatus.Valid:
                card_status.Text = "正常";
                break;
            case (int)CardStatus.Lost:
                card_status.Text = "挂失";
                break;
            case (int)CardStatus.Cancel:
                card_status.Text = "作废";
                break;
            case (int)CardStatus.Blacklist:
                card_status.Text = "黑名单";
                break;
            default:
                card_status.Text = "无效";
                break;
        }
        use_num.Text = PubClass.FormatNum(model.use_num.ToString());
        // The balance is stored encrypted and is decrypted to a decimal before it is formatted.
        residual_amt.Text = PubClass.FormatAmount(_objVipInfoBll.Decrypt(model.residual_amt));
        // A null accumulated-points value shows as zero.
        now_acc_num.Text = model.now_acc_num.HasValue ? PubClass.FormatAmount(model.now_acc_num.ToString()) : PubClass.FormatAmount("0");
        // Resets to the first page so a new card never opens on a page number left from the
        // previous one.
        gvList.CurrentPageIndex = 0;
        gvList.DataTableBing();
    }

    private void ClearUI()
    {
        // Clears masked copies and the issuing branch too, and sets the type filter back to ALL,
        // so no part of the old card stays on screen.
        card_id.Text = "";
        card_no.Text = "";
        txtvip_type.Value = "ALL";
        card_type.Text = "";
        vip_name.Text = "";
        vip_tel.Text = "";
        mobile.Text = "";
        card_status.Text = "";
        use_num.Text = "";
        residual_amt.Text = "";
        now_acc_num.Text = "";
        hidVipMakeBranch.Text = "";
        vip_name_hidden.Text = "";
        vip_tel_hidden.Text = "";
        mobile_hidden.Text = "";
    }
    #endregion

    /// <summary>
    /// 增加!!!
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Both amounts must parse; reversal amount is recharge_amt and refunded cash is pay_amt.
        decimal pay_amtDecimal = new decimal(0);
        decimal recharge_amtDecimal = new decimal(0);
        if (!decimal.TryParse(recharge_amt.Text.Trim(), out recharge_amtDecimal) || !decimal.TryParse(pay_amt.Text.Trim(), out pay_amtDecimal))
        {
            recharge_amt.Focus();
            RegisterJs2("SHOW3", "alert('请输入有效的反充金额和实退金额！')", this.Page);
            return;
        }
        // A negative amount is refused; zero is handled separately below.
        if (recharge_amtDecimal < 0)
        {
            recharge_amt.Focus();
            RegisterJs2("SHOW3", "alert('反充值：反充金额不能为负数！')", this.Page);
            return;
        }
        // With vip_sav_amt_equal set to "1" the two amounts must match exactly, e.g. reversal 50
        // and refund 45 is refused.
        if (CommonBLL.GetSystemValue("vip_sav_amt_equal").Equals("1"))
        {
            if (recharge_amtDecimal != pay_amtDecimal)
            {
                pay_amt.Focus();
                RegisterJs2("SHOW4", "alert('反充金额与实退金额必须相等!\\r\\n您可以在[会员管理]->[储值业务]关闭此限制！')", this.Page);
                return;
            }
        }
        // Zero is accepted only when the VipReverseShowSpecZero setting is "1" and the client has
        // set hidSpec to "1"; if either is different, zero is refused.
        if (recharge_amtDecimal == 0)
        {
            if (!string.Equals("1", CommonBLL.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.VipReverseShowSpecZero)) || !string.Equals("1", hidSpec.Value))
            {
                recharge_amt.Focus();
                RegisterJs2("SHOW3", "alert('反充金额不能为0！')", this.Page);
                return;
            }
        }
        // When saving_grant_set is "1", franchise stores (TradeType "8") always need a saving
        // grant row, and self-run stores ("3") need one only when is_selfsup_grant is "1"; only
        // the presence of rows is checked.
        if (CommonBLL.GetSystemValue("saving_grant_set").Equals("1"))
        {
            if (GVar.TradeType == "8" || (GVar.TradeType == "3" && CommonBLL.GetSystemValue("is_selfsup_grant").Equals("1")))
            {
                RMVipInfoBll bll = new RMVipInfoBll();
                DataTable grantDt = bll.GetSavingGrant(GVar.LoginBranchNo);
                t_sys_saving_grant grantInfo = new t_sys_saving_grant();
                if (grantDt == null || grantDt.Rows.Count == 0)
                {
                    var errMsg = GVar.TradeType == "8" ? "加盟店" : "自营店";
                    RegisterJs2("SHOW", string.Format("alert('{0}没有设置储值卡充值权限，请在总部[会员管理——储值业务——储值授权]进行设置！')", errMsg), this.Page);
                    return;
                }
            }
        }

        // Chain rule on the issuing branch saved by the query: a card issued elsewhere is refused
        // unless the checked grid row is a special-purpose charge. An empty hidVipMakeBranch skips
        // this check.
        if (_isSelfSav && !string.IsNullOrEmpty(hidVipMakeBranch.Text.Trim()) && !hidVipMakeBranch.Text.Trim().Equals(GVar.LoginBranchNo) && !HasCheckedSpecificCharge())
        {
            RegisterJs2("SHOW3", "alert('本门店已开启储值连锁，该会员发卡门店非本门店，不允许充值！')", this.Page);
            return;
        }

        bool isAreaLogin = GVar.IsAreaOper;
        string areaNo = GVar.CBranchAearNo;
        // The card is looked up again from the cardid box, not from the labels, so the checks
        // below run against fresh stored data for whatever the box now holds.
        Dictionary<string, string> conditionStr = new Dictionary<string, string>();
        conditionStr.Add("card_id", cardid.Text.Trim());
        conditionStr.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        conditionStr.Add("vipManageByArea", VipManageByArea);
        conditionStr.Add("isVipOnly", GVar.IsVipOnly);
        conditionStr.Add("currentBranchTradeType", GVar.TradeType);
        conditionStr.Add("loginBranchNo", GVar.LoginBranchNo);
        conditionStr.Add("areaNo", GVar.CBranchAearNo);
        conditionStr.Add("oper_id", GVar.OperId);
        conditionStr.Add("sale_flag", GVar.Sale_flag.ToString());
        conditionStr.Add("sale_id", GVar.Sale_id);
        t_rm_vip_info model = _objVipInfoBll.GetVipInfo(conditionStr);
        if (model != null)
        {
            if (string.IsNullOrEmpty(model.Type_Name))
            {
                RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                cardid.Focus();
                return;
            }
            else if (model.SavingFlag != "1")
            {
                RegisterJs2("SHOW", "alert('此卡不是储值卡！')", this.Page);
                card_type.Text = "";
                txtvip_type.Value = "ALL";
                cardid.Focus();
                return;
            }
            else if (model.card_status != "0")
            {
                RegisterJs2("SHOW6", "alert('会员卡状态不正常，不允许反充值！')", this.Page);
                cardid.Focus();
                return;
            }
            else if (model.use_num <= 0 && model.use_num != null)
            {
                RegisterJs2("SHOW6", "alert('会员卡限用次数小于或等于零，不允许反充值！')", this.Page);
                cardid.Focus();
                return;
            }
            else if (model.sav_start_date > DateTime.Now || model.sav_end_date < DateTime.Now)
            {
                RegisterJs2("SHOW6", "alert('会员卡已过期！')", this.Page);
                cardid.Focus();
                return;
            }
            else if (GVar.IsAreaOper && !_objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000") && GVar.LoginBranchNo.Trim().Equals("0000"))
            {
                RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", this.Page);
                return;
            }
            else
            {
                // A limit that fails to parse becomes 0, and 0 means no limit; with limit 500 a
                // reversal of 600 is refused and 500 is accepted.
                decimal topLimit = SIString.TryDec(CommonBLL.GetSystemValue("vip_save_toplimit").Trim(), new decimal(0));
                decimal amt_add_decimal = new decimal(0);
                amt_add_decimal = Convert.ToDecimal(recharge_amt.Text.Trim());
                decimal residual_amt_decimal = _objVipInfoBll.Decrypt(model.residual_amt);
                decimal resultAmt = residual_amt_decimal + amt_add_decimal;
                if (topLimit > 0 && amt_add_decimal > topLimit)
                {
                    Alert(string.Format("反充金额不能大于储值卡单次充值上限 {0} !", topLimit), this.Page);
                    return;
                }
            }

            // A new sheet number with prefix "PT" is taken for the card's branch and kept in
            // hidFlowId so a deferred mobile refund can settle under the same number.
            string pt = ddlPayType.SelectedValue.Trim();
            string flow = CommonBLL.GetSheetNo("PT", model.branch_no);
            hidFlowId.Text = flow;
            bool hasSpecificCharge = false;
            decimal specificChargeAmt = 0;
            string specificChargeNo = string.Empty;
            string specificChargeName = string.Empty;
            // Only the first checked row counts: cell 10 is the special-purpose flag, 11 the
            // available amount, 8 the number and 9 the name.
            if (gvList != null && gvList.Rows != null && gvList.Rows.Count > 0)
            {
                foreach (GridViewRow gr in gvList.Rows)
                {
                    if (gr.Cells.Count > 0 && gr.Cells[0].Controls.Count > 0 && gr.Cells[0].Controls[0] is CheckBox && (gr.Cells[0].Controls[0] as CheckBox).Checked)
                    {
                        hasSpecificCharge = "1".Equals(gr.Cells[10].Text);
                        specificChargeAmt = SIString.TryDec(gr.Cells[11].Text);
                        specificChargeNo = SIString.TryStr(gr.Cells[8].Text);
                        specificChargeName = SIString.TryStr(gr.Cells[9].Text);
                        break;
                    }
                }
            }

            // A row with this particular name always settles in RMB, whatever pay way was chosen.
            if (specificChargeName == "PLUS会员购物返利")
            {
                ddlPayType.SelectedValue = "RMB";
            }

            // General balance: the reversal cannot exceed the decrypted balance, e.g. balance 100
            // and reversal 120 gives -20 and is refused. A checked row with an amount also caps
            // the reversal at that amount.
            if (!hasSpecificCharge)
            {
                decimal vipAmt = _objVipInfoBll.Decrypt(model.residual_amt) - recharge_amtDecimal;
                if (vipAmt < 0)
                {
                    Alert(string.Format("反充金额不能大于卡内余额！"), this.Page);
                    return;
                }

                if (specificChargeAmt > 0 && recharge_amtDecimal > specificChargeAmt)
                {
                    Alert(string.Format("反充金额不能大于充值金额！"), this.Page);
                    return;
                }
            }
            else if (recharge_amtDecimal > specificChargeAmt)
            {
                Alert(string.Format("反充金额不能大于专项储值可用余额！"), this.Page);
                return;
            }

            // Mobile pay ways need a source number taken from a checked row; without one the
            // operator must choose RMB.
            if (string.IsNullOrEmpty(specificChargeNo) && "ZFB/WXF/SPY".Contains(pt))
            {
                Alert(string.Format("移动支付交易订单号缺失，请选择人民币付款方式!"), this.Page);
                return;
            }

            // Second chain check, on the freshly loaded card's branch: a card issued elsewhere
            // only allows special-purpose reversals.
            if (_isSelfSav && !hasSpecificCharge && !string.IsNullOrEmpty(model.branch_no.Trim()) && !model.branch_no.Trim().Equals(GVar.LoginBranchNo))
            {
                Alert(string.Format("本门店已开启储值连锁设置，该会员只能进行专项反充值!"), this.Page);
                return;
            }

            // RMB, CRD and any unlisted pay way settle at once; the three mobile codes open a
            // refund dialog and settle later through hidPayBack_Click.
            switch (pt)
            {
                case "RMB":
                case "CRD":
                    UpdateResidualAmt(flow);
                    break;
                case "ZFB":
                    hidFlowId.Text = flow;
                    OpenZFB(pay_amtDecimal, flow, cardid.Text.Trim());
                    break;
                case "WXF":
                    hidFlowId.Text = flow;
                    OpenWZF(pay_amtDecimal, flow, cardid.Text.Trim());
                    break;
                case "SPY":
                    hidFlowId.Text = flow;
                    OpenSPY(pay_amtDecimal, flow, cardid.Text.Trim());
                    break;
                default:
                    UpdateResidualAmt(flow);
                    break;
            }
        }
        else
        {
            cardid.Focus();
            RegisterJs2("SHOW7", "alert('当前卡号无效！')", this.Page);
            ClearUI();
            pay_amt.Text = "";
            recharge_amt.Text = "";
            txtMemo.Text = "";
            cardid.Focus();
            return;
        }
    }

    /// <summary>
    /// Refund dialog for pay way SPY; it stops before opening anything when the shop number or the
    /// service address setting is empty.
    /// </summary>
    protected void OpenSPY(decimal payAmt, string flowNo, string vip)
    {
        string shopNo = PubClass.GetSystemValue("sisspay_shopno", "");
        if (string.IsNullOrEmpty(shopNo))
        {
            RegisterJs2("SHOW7", "alert('汇联支付商户号未设置,请到后台设置！')", this.Page);
            return;
        }
        string api = PubClass.GetSystemValue("sisspay_sisspayapi", "");
        if (string.IsNullOrEmpty(api))
        {
            RegisterJs2("SHOW7", "alert('汇联支付服务器地址未设置,请到后台设置！')", this.Page);
            return;
        }
        var vsc = _objVipInfoBll;
        // The refund is sent as a negative amount, encrypted: 50 becomes the encrypted text of
        // "-50".
        string _zpa = vsc.Encrypt((new decimal(-1) * payAmt).ToString());
        string _scriptStr = @"var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        // The card value is URL-encoded for a link inside a script string; the random filter value
        // makes each dialog URL distinct.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", @"<script> " + _scriptStr + @" window.showModalDialog('../../CommonPage/SpyPay.aspx?menuId=" + EncodeScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&zpa=" + _zpa + "&flow=" + flowNo + "&vip=" + EncodeScriptUrlValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=汇联PAY退款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// Refund dialog for pay way ZFB; same amount sign, encryption and query layout as OpenSPY,
    /// without the configuration checks.
    /// </summary>
    protected void OpenZFB(decimal payAmt, string flowNo, string vip)
    {
        var vsc = _objVipInfoBll;
        string _zpa = vsc.Encrypt((new decimal(-1) * payAmt).ToString());
        string _scriptStr = @"var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", @"<script> " + _scriptStr + @" window.showModalDialog('../../CommonPage/ZfbPay.aspx?menuId=" + EncodeScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&zpa=" + _zpa + "&flow=" + flowNo + "&vip=" + EncodeScriptUrlValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=支付宝退款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// Refund dialog for pay way WXF; the encrypted negative amount goes in the wpa parameter
    /// instead of zpa.
    /// </summary>
    protected void OpenWZF(decimal payAmt, string flowNo, string vip)
    {
        var vsc = _objVipInfoBll;
        string _wpa = vsc.Encrypt((new decimal(-1) * payAmt).ToString());
        string _scriptStr = @"var iWidth=400;var iHeight=180;var iTop = (window.screen.availHeight-70-iHeight)/2;var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", @"<script> " + _scriptStr + @" window.showModalDialog('../../CommonPage/WzfPay.aspx?menuId=" + EncodeScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&wpa=" + _wpa + "&flow=" + flowNo + "&vip=" + EncodeScriptUrlValue(vip) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=微信支付退款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// Same first-checked-row rule as btnAdd_Click: returns the flag in cell 10 of the first
    /// checked row, and false when no row with more than ten cells is checked.
    /// </summary>
    private bool HasCheckedSpecificCharge()
    {
        if (gvList != null && gvList.Rows != null)
        {
            foreach (GridViewRow gr in gvList.Rows)
            {
                if (gr.Cells.Count > 10 && gr.Cells[0].Controls.Count > 0 && gr.Cells[0].Controls[0] is CheckBox && (gr.Cells[0].Controls[0] as CheckBox).Checked)
                {
                    return "1".Equals(gr.Cells[10].Text);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// URL-encodes first and then escapes for a JavaScript string, because the value goes into a
    /// URL inside a script literal.
    /// </summary>
    private static string EncodeScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    /// <summary>
    /// HTML-encodes and then escapes for JavaScript, because printed text is inserted into markup
    /// through a script string.
    /// </summary>
    private static string EncodePrintText(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(value));
    }


    /// <summary>
    /// 更新卡内余额
    /// </summary>
    protected void UpdateResidualAmt(string flow_no)
    {
        bool isAreaLogin = GVar.IsAreaOper;
        string areaNo = GVar.CBranchAearNo;
        Dictionary<string, string> conditionStr = new Dictionary<string, string>();
        conditionStr.Add("card_id", cardid.Text.Trim());
        conditionStr.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        conditionStr.Add("vipManageByArea", VipManageByArea);
        conditionStr.Add("isVipOnly", GVar.IsVipOnly);
        conditionStr.Add("currentBranchTradeType", GVar.TradeType);
        conditionStr.Add("loginBranchNo", GVar.LoginBranchNo);
        conditionStr.Add("areaNo", GVar.CBranchAearNo);
        conditionStr.Add("oper_id", GVar.OperId);
        conditionStr.Add("sale_flag", GVar.Sale_flag.ToString());
        conditionStr.Add("sale_id", GVar.Sale_id);
        // Re-reads the card so the deduction starts from the stored balance at settlement time,
        // which matters when a mobile refund settles after the dialog closes.
        t_rm_vip_info model = _objVipInfoBll.GetVipInfo(conditionStr);
        hidPrintModel.Text = "";
        decimal recharge_amt_decimal = SIString.TryDec(recharge_amt.Text.Trim());
        decimal pay_amt_decimal = SIString.TryDec(pay_amt.Text.Trim());

        // save_amt starts at zero so it carries only this reversal's change.
        model.save_amt = 0;
        bool hasSpecificCharge = false;
        decimal specificChargeAmt = 0;
        string specificChargeNo = string.Empty;
        decimal specificChargeSpecAmt = 0;
        string specificChargeName = string.Empty;
        string payWay = ddlPayType.SelectedValue.Trim();
        string specCheckFlag = string.Empty;
        string checkFlag = string.Empty;
        string specCheckItems = string.Empty;
        // Reads the first checked row again; here the number comes from cell 2, and cells 13 and
        // 14 give the check flags and items for the receipt.
        if (gvList != null && gvList.Rows != null && gvList.Rows.Count > 0)
        {
            foreach (GridViewRow gr in gvList.Rows)
            {
                if (gr.Cells.Count > 0 && gr.Cells[0].Controls.Count > 0 && gr.Cells[0].Controls[0] is CheckBox && (gr.Cells[0].Controls[0] as CheckBox).Checked)
                {
                    hasSpecificCharge = "1".Equals(gr.Cells[10].Text);
                    specificChargeNo = SIString.TryStr(gr.Cells[2].Text);
                    specificChargeSpecAmt = SIString.TryDec(gr.Cells[11].Text);
                    checkFlag = SIString.TryStr(gr.Cells[8].Text);
                    specCheckFlag = SIString.TryStr(gr.Cells[13].Text);
                    specCheckItems = SIString.TryStr(gr.Cells[14].Text);
                    specificChargeName = SIString.TryStr(gr.Cells[9].Text);
                    break;
                }
            }
        }


        // General reversal: e.g. balance 200 and reversal 50 stores the encrypted text of 150 and
        // sets save_amt to -50.
        if (!hasSpecificCharge)
        {
            decimal vipAmt = _objVipInfoBll.Decrypt(model.residual_amt) - recharge_amt_decimal;
            model.residual_amt = _objVipInfoBll.Encrypt(vipAmt.ToString());
            model.save_amt = model.save_amt - recharge_amt_decimal;
        }
        else
        {
            // Special-purpose reversal: the card balance is left as loaded and the row is reduced
            // by passing the negative amount, e.g. -30, to the save call.
            specificChargeAmt = new decimal(-1) * recharge_amt_decimal;
        }

        // acc_num is zero, so points do not change, but null point values are stored as 0.
        decimal acc_num = new decimal(0);
        model.acc_num = SIString.TryDec(model.acc_num, new decimal(0)) + acc_num;
        model.now_acc_num = SIString.TryDec(model.now_acc_num, new decimal(0)) + acc_num;
        // The refunded cash is recorded as a negative consumption amount.
        model.consum_amt = new decimal(-1) * pay_amt_decimal;
        model.branch_no = GVar.LoginBranchNo;
        model.oper_id = GVar.OperId;
        model.memo = txtMemo.Text.Trim();
        // An empty salesperson is saved as "9999".
        model.sale_id = string.IsNullOrEmpty(txtSaleman.objNo.Text.Trim()) ? "9999" : txtSaleman.objNo.Text.Trim();
        string err = "";
        model.branch_no = GVar.LoginBranchNo;
        model.vip_date = DateTime.Now;
        // Saves the reversal under the sheet number; on failure err carries the message shown
        // below.
        bool success = _objVipInfoBll.SavCardInverseAmt(model, flow_no, 0, payWay, hasSpecificCharge, specificChargeAmt, specificChargeNo, GVar.OperGuid, specificChargeName, ref err);
        if (success)
        {
            // Runs only after a successful save, with the same sheet number and row number.
            SysJobAppService.Instance.PulicVipReverseRefundPlus(flow_no, specificChargeNo);


            // Print record fields in order: reversal, gift amount 0, new balance, card id, pay
            // name, memo or a space, points, refund; then the check flags, item names and
            // remaining row amount, or NONE and two blanks. Row 80 with reversal 30 prints 50.
            decimal vipSavAmt = _objVipInfoBll.Decrypt(model.residual_amt);
            hidPrintModel.Text += recharge_amt_decimal.ToString() + ",";
            hidPrintModel.Text += "0,";
            hidPrintModel.Text += vipSavAmt.ToString() + ",";
            hidPrintModel.Text += model.card_id.ToString() + ",";
            hidPrintModel.Text += ddlPayType.SelectedItem.Text.Trim() + ",";
            hidPrintModel.Text += txtMemo.Text != "" ? txtMemo.Text.Trim() + "," : " ,";
            hidPrintModel.Text += acc_num.ToString() + ",";
            hidPrintModel.Text += pay_amt_decimal.ToString();
            if (hasSpecificCharge)
            {
                hidPrintModel.Text += "," + specCheckFlag;
                hidPrintModel.Text += "," + GetSpecCheckItemsName(specCheckFlag, specCheckItems);
                hidPrintModel.Text += "," + (specificChargeSpecAmt + specificChargeAmt).ToString();
            }
            else
            {
                hidPrintModel.Text += ",NONE,,";
            }
            // Reuses the updated model so the labels show the new balance and the grid rebinds.
            ShowDataToUI(model);
            model = null;
            RegisterJs2("SHOW6", "alert('反充值成功！')", this.Page);
            pay_amt.Text = "";
            recharge_amt.Text = "";
            txtMemo.Text = "";
            cardid.Focus();
            string _scriptStr = btnPosCardPrint.ClientID;
            // On confirmation the client clicks the print button, which reads the record just
            // written.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "divSale", "<script>if(confirm('是否打印反充值凭证？')){document.getElementById('" + _scriptStr + "').click();}</script>", false);
        }
        else
        {
            Alert(string.Format("反充值失败！{0}", err), this.Page);
        }
    }

    /// <summary>
    /// Turns parallel semicolon lists into text: flags "C;B" with items "01;02" give the label of
    /// C, a dash and the class names, then the same for B, each ending in ";". Lists of different
    /// length give an empty string.
    /// </summary>
    private string GetSpecCheckItemsName(string checkFlag, string specCheckItems)
    {
        if (string.IsNullOrWhiteSpace(checkFlag))
        {
            return string.Empty;
        }

        var arrCheckFlag = checkFlag.Split(new char[] { ';' });
        var arrSpecCheckItems = specCheckItems.Split(new char[] { ';' });

        if (arrCheckFlag.Length != arrSpecCheckItems.Length)
        {
            return string.Empty;
        }

        StringBuilder sbSpecCheckItemsName = new StringBuilder();
        string name = string.Empty;
        for (int i = 0; i < arrCheckFlag.Length; i++)
        {
            if (!string.IsNullOrEmpty(arrCheckFlag[i]))
            {
                sbSpecCheckItemsName.Append(GetCheckFlagDes(arrCheckFlag[i]));
                sbSpecCheckItemsName.Append("-");

                if (arrCheckFlag[i] == "C")
                {
                    sbSpecCheckItemsName.Append(_objVipInfoBll.GetItemClassNames(arrSpecCheckItems[i], ref name));
                }
                else if (arrCheckFlag[i] == "B")
                {
                    sbSpecCheckItemsName.Append(_objVipInfoBll.GetItemBrandNames(arrSpecCheckItems[i], ref name));
                }
                else if (arrCheckFlag[i] == "I")
                {
                    sbSpecCheckItemsName.Append(_objVipInfoBll.GetItemNames(arrSpecCheckItems[i], ref name));
                }
                else if (arrCheckFlag[i] == "J")
                {
                    sbSpecCheckItemsName.Append(_objVipInfoBll.GetStoredNames(arrSpecCheckItems[i], ref name));
                }
                sbSpecCheckItemsName.Append(";");
            }
        }
        return sbSpecCheckItemsName.ToString();
    }

    /// <summary>
    /// Replaces each known letter in the flag with its label, so a flag holding two letters gets
    /// both labels.
    /// </summary>
    private string GetCheckFlagDes(string checkFlag)
    {
        if (string.IsNullOrWhiteSpace(checkFlag))
        {
            return string.Empty;
        }
        if (checkFlag.Contains("C"))
        {
            checkFlag = checkFlag.Replace("C", "类别");
        }
        if (checkFlag.Contains("B"))
        {
            checkFlag = checkFlag.Replace("B", "品牌");
        }
        if (checkFlag.Contains("I"))
        {
            checkFlag = checkFlag.Replace("I", "商品");
        }
        if (checkFlag.Contains("J"))
        {
            checkFlag = checkFlag.Replace("J", "计次");
        }

        return checkFlag;
    }


    /// <summary>
    /// Copies the reversal into the refund box, so by default the two amounts match.
    /// </summary>
    protected void recharge_amt_TextChanged(object sender, EventArgs e)
    {
        pay_amt.Text = recharge_amt.Text;
    }

    /// <summary>
    /// POS储值打印(站厅)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPosCardPrint_Click(object sender, EventArgs e)
    {
        // Defaults for a 58mm receipt, used when the INI value is empty.
        string font_w = "180px";//58mmPOS机打印宽度像素
        string font_fontsize = "12";//58mmPOS机打印字体大小:-->与ini中pos:print_fontsize有关系（ini文件的值+2）
        string font_h = "15px";//58mmPOS机打印字体高度
        bool printFlag = true; //打印方式
        //打印：切纸间隔
        string CutPaperOrder = "";
        string PrintMessage = "";
        string m_Aproot = Server.MapPath("~/eShop4POS.ini");
        StringBuilder fontLength1 = new StringBuilder(255);
        GetPrivateProfileString("pos", "print_fontsize", "", fontLength1, 255, m_Aproot);
        if (fontLength1.ToString() != "")
        {
            // With an INI font size of 10, the font becomes 12 and the width 150px.
            font_fontsize = (Convert.ToInt32(fontLength1.ToString()) + 2).ToString();
            font_w = Convert.ToSingle(Convert.ToInt32(fontLength1.ToString()) * 15) + "px";
        }
        SheetManageBLL sheetBLL = new SheetManageBLL();   //实例化开单类
        DataTable dtPosPrintSetInfo = sheetBLL.GetPosPrintInfo(GVar.LoginBranchNo.ToString());//调用获取POS开单打印参数的方法
        if (dtPosPrintSetInfo.Rows.Count > 0)
        {
            // print_type "2" switches from the HTML table to plain text lines.
            if (dtPosPrintSetInfo.Rows[0]["print_type"].ToString().Trim() == "2")//获取POS机打印方式
            {
                printFlag = false;
            }
            dtPosPrintSetInfo.Rows[0]["com_no"].ToString().Trim();
            string cutPaperCodes = dtPosPrintSetInfo.Rows[0]["cutpaper_order"].ToString().Trim();//切纸字符
            foreach (string ps in cutPaperCodes.Split(','))
            {
                CutPaperOrder = CutPaperOrder + "+String.fromCharCode(" + ps + ")";
            }
        }
        // Splits the record written by UpdateResidualAmt; with fewer than seven fields nothing is
        // printed.
        string[] dataArr = hidPrintModel.Text.Split(new char[] { ',' });
        if (dataArr == null || dataArr.Length < 7)
        {
            Alert("无可打印数据！", this.Page);
            return;
        }
        string flow_no = hidFlowId.Text;
        EVMETOR.ISHOP4.BLL.RMGiftCertificateBll gcbll = new EVMETOR.ISHOP4.BLL.RMGiftCertificateBll();

        StringBuilder builder = new StringBuilder();
        string takeprintbranch = PubClass.GetSystemValue("pos_vipsav_branch");
        #region 会员卡反充值打印

        DateTime times = DateTime.Now;//获取系统当前日期
        // The colons in this format are full-width characters, printed as they stand.
        string sdate = times.ToString("yyyy-MM-dd HH：mm：ss");
        string specificChargeNo = string.Empty;
        #region
        string temhtml = "";

        if (printFlag)//POS机打印方式
        {
            builder.Append("<table border=\"0\"  style=\"width:" + font_w + ";max-width:" + font_w + ";font-size:" + font_fontsize + ";\" cellpadding=\"0\" cellspacing=\"0\">");
            builder.Append("<tr><td  colspan=\"2\" style=\"white-space: nowrap;\">---------------------------------------------</td></tr>");
            builder.Append("<tr style=\"height:" + font_h + ";\"><td align=\"center\"  colspan=\"2\">储值卡反充值</td></tr>");
            if (takeprintbranch == "1")
            {
                builder.Append("<tr><td  colspan=\"2\">分店: [" + EncodePrintText(GVar.LoginBranchNo) + "]" + EncodePrintText(GVar.LoginBranchName) + "</td></tr>");
            }
            decimal amt, back_amt;
            // Failed parses leave the amounts at zero, so the receipt shows 0.00 instead of
            // stopping.
            decimal.TryParse(dataArr[0], out amt);
            decimal.TryParse(dataArr[7], out back_amt);
            builder.Append("<tr><td  colspan=\"2\">会员编号: " + EncodePrintText(dataArr[3]) + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\">反充金额: " + amt.ToString("F") + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\">实退金额: " + back_amt.ToString("F") + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\">卡内余额: " + EncodePrintText(dataArr[2]) + "</td></tr>");
            // The special-purpose lines appear only when the record has the three trailing fields
            // and field 8 is not NONE.
            if (dataArr.Length >= 11)
            {
                specificChargeNo = dataArr[8];
                if (!"NONE".Equals(specificChargeNo))
                {
                    string chargeNname = dataArr[9];
                    decimal chargeAmt = new decimal(0);
                    decimal.TryParse(dataArr[10], out chargeAmt);
                    builder.AppendFormat("<tr><td  colspan=\"2\" style=\"max-width:200px;word-break: break-all;\">反充专项: {0}</td></tr>", EncodePrintText(chargeNname));
                    builder.Append("<tr><td  colspan=\"2\">专项余额: " + chargeAmt.ToString("F") + "</td></tr>");
                }
            }
            builder.Append("<tr><td  colspan=\"2\">反充值付款方式: " + EncodePrintText(dataArr[4]) + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\">反充值时间: " + sdate + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\">备注: " + EncodePrintText(dataArr[5]) + "</td></tr>");
            builder.Append("<tr><td  colspan=\"2\" style=\"white-space: nowrap;\">---------------------------------------------</td></tr>");
            builder.Append("</table>");
        }
        else
        {
            // The doubled backslashes leave \r\n escapes in the text, which the JavaScript string
            // turns into line breaks.
            builder.Append("--------------------------------\\r\\n");
            builder.Append("         储值卡反充值\\r\\n");

            if (takeprintbranch == "1")
            {
                builder.Append(" 分店: [" + EncodePrintText(GVar.LoginBranchNo) + "]" + EncodePrintText(GVar.LoginBranchName) + "\\r\\n");
            }
            builder.Append(" 会员编号: " + EncodePrintText(dataArr[3]) + "\\r\\n");
            builder.Append(" 反充金额: " + EncodePrintText(dataArr[0]) + "\\r\\n");
            builder.Append(" 实退金额: " + EncodePrintText(dataArr[7]) + "\\r\\n");
            builder.Append(" 反充值时间: " + sdate + "\\r\\n");
            builder.Append(" 赠送金额: " + EncodePrintText(dataArr[1]) + "\\r\\n");
            builder.Append(" 赠送积分: " + EncodePrintText(dataArr[6]) + "\\r\\n");
            builder.Append(" 卡内余额: " + EncodePrintText(dataArr[2]) + "\\r\\n");

            if (dataArr.Length >= 11)
            {
                specificChargeNo = dataArr[8];
                decimal chargeAmt = new decimal(0);
                if (!"NONE".Equals(specificChargeNo))
                {
                    string chargeNname = dataArr[9];
                    decimal.TryParse(dataArr[10], out chargeAmt);
                    // Wraps long names: the first 16 characters, then lines of 30, so a
                    // 50-character name prints as 16, 30 and 4.
                    int len = 16;
                    if (chargeNname.Length <= len)
                    {
                        builder.Append(string.Format(" 反充专项: {0}\\r\\n", EncodePrintText(chargeNname)));
                    }
                    else
                    {
                        builder.Append(string.Format(" 反充专项: {0}\\r\\n", EncodePrintText(chargeNname.Substring(0, len))));
                        var tmpStr = chargeNname.Substring(len);
                        len = 30;
                        while (true)
                        {
                            if (tmpStr.Length <= len)
                            {
                                builder.Append(string.Format("  {0}\\r\\n", EncodePrintText(tmpStr)));
                                break;
                            }
                            else
                            {
                                builder.Append(string.Format("  {0}\\r\\n", EncodePrintText(tmpStr.Substring(0, len))));
                                tmpStr = tmpStr.Substring(len);
                            }
                        }
                    }
                    builder.Append(" 专项余额: " + chargeAmt.ToString("F") + "\\r\\n");
                }
            }
            builder.Append(" 反充值付款方式: " + EncodePrintText(dataArr[4]) + "\\r\\n");
            builder.Append(" 备注: " + EncodePrintText(dataArr[5]) + "\\r\\n");
            builder.Append("--------------------------------\\r\\n");
            builder.Append("\\r\\n\\r\\n\\r\\n");
        }
        temhtml = builder.ToString();
        // The built text becomes the content of a new div, which jqprint then prints.
        PrintMessage = "var div=$('<div></div>'); div.html('" + temhtml + "');div.jqprint();";

        // The millisecond key gives each print script its own registration key.
        RegisterJs2(DateTime.Now.Millisecond.ToString(), PrintMessage, this.Page);
        #endregion
        #endregion
    }

    /// <summary>
    /// Settles the deferred mobile refund with the sheet number saved when the dialog opened; the
    /// number is cleared first, so a repeated postback gets an empty one.
    /// </summary>
    protected void hidPayBack_Click(object sender, EventArgs e)
    {
        string flow = hidFlowId.Text;
        hidFlowId.Text = "";
        UpdateResidualAmt(flow);
    }
    /// <summary>
    /// Only shows a no-member alert.
    /// </summary>
    protected void btnZero_Click(object sender, EventArgs e)
    {
        Alert("未查询到有效会员", this.Page);
    }
    #region 表格绑定数据
    protected void gvList_Bind()
    {
        // Column layout comes from the page's menuId and the current operator before paging values
        // are read.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvList);       //构造分页参数
        pagingModel = DataBindGridView(pagingModel);//获取数据集
        DataTable table = pagingModel.ResultDt;
        ColumnsSetting.SetPagingModel(pagingModel, gvList);
    }
    /// <summary>
    /// Loads reversible charges for the card in the card_id label, the one ShowDataToUI filled, not
    /// the cardid input box.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string card_id = this.card_id.Text;
        _objVipInfoBll.GetReversibleSavList(pageModel, card_id);
        return pageModel;
    }
    #endregion

}
