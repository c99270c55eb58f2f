/*
 * Runs the card-status screen: it looks up a member card and then reports it lost, restores it,
 * returns it or voids it. btnQuery_Click loads the card through getCardInfo, which builds a filter
 * from the typed text and the selected condition type. When nothing matches, it opens a selection
 * popup instead. All four action buttons pass a code to btnSign_Click, which checks the balance,
 * the current status and any luggage records, then calls the matching RMVipInfoBll method. It
 * writes the new status code onto the local object and reports the result. ShowInfo redisplays the
 * card after every action, and btnZero_Click clears the input when the popup finds no member.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public class ProCode_Vip_CardOperate : BasePage
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected TextBox tbStatus, tbParam, hidNotCheckMod;
    protected System.Web.UI.WebControls.Image Image8;
    protected HtmlGenericControl sp_basic;
    protected DropDownList ddlCondition;
    protected Controls_UCBaseCode txtVipInfoNO;
    protected Button btnQuery, btnOperateGS, btnOperateHF, btnOperateTK, btnOperateZF;
    protected TextBox card_id, card_no, vip_name, vip_name_hidden, vip_tel, vip_tel_hidden, TextBox5, card_status, pass;
    protected TextBox residual_amt, save_amt, oper_date;
    protected Button btnZero;
    private RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();

    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            else
            {
                return ViewState["vip_manage_by_area"].ToString();
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Unlike the card-change screen, this page reloads the area setting into ViewState on
        // every request, postbacks included.
        ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");

        string showType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
        if (!IsPostBack)
        {
            if (showType.Equals("0"))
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
            }
        }
    }

    /// <summary>
    /// 查询按钮事件
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // An empty card input stops the query before any lookup is made.
        if (string.IsNullOrEmpty(txtVipInfoNO.objNo.Text.Trim()))
        {
            ShowTip("卡ID不能为空！");
            return;
        }

        t_rm_vip_info vipObj = getCardInfo();


        if (vipObj == null)
        {
            // When no card matches, a VipSelect popup opens. It receives the client IDs of the
            // query button, the input box and the zero button, so it can fill the box and re-run
            // the query or trigger the clear action. The typed text is URL-encoded and then
            // JavaScript-encoded, because it sits inside a URL that is itself inside a script
            // string literal.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + btnQuery.ClientID + "&txtShow=" + txtVipInfoNO.objNo.ClientID + "&txtNO=" + txtVipInfoNO.objNo.ClientID + "&txtName=&txtQuery=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtVipInfoNO.objNo.Text.Trim())) + "&zero=" + btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
            return;
        }

        ShowInfo(vipObj);
    }

    /// <summary>
    /// 挂失按钮事件
    /// </summary>
    protected void btnGS_Click(object sender, System.EventArgs e)
    {
        btnSign_Click("GS");
    }

    /// <summary>
    /// 恢复按钮事件
    /// </summary>
    protected void btnHF_Click(object sender, System.EventArgs e)
    {
        btnSign_Click("HF");
    }

    /// <summary>
    /// 退卡按钮事件
    /// </summary>
    protected void btnTK_Click(object sender, System.EventArgs e)
    {
        btnSign_Click("TK");
    }

    /// <summary>
    /// 作废按钮事件
    /// </summary>
    protected void btnZF_Click(object sender, System.EventArgs e)
    {
        btnSign_Click("ZF");
    }

    /// <summary>
    /// 标识
    /// </summary>
    protected void btnSign_Click(string operStatus)
    {
        if (string.IsNullOrEmpty(txtVipInfoNO.objNo.Text.Trim()))
        {
            ShowTip("卡ID不能为空！");
            return;
        }

        t_rm_vip_info vipObj = getCardInfo();
        if (vipObj == null)
        {
            ShowTip("没有您要查的卡号！");
            return;
        }

        decimal residual_amt = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt));
        // Every code except GS and HF needs a zero or negative balance. Example: a balance of 0.50
        // blocks a TK or ZF request, while GS on the same card passes this check.
        if (operStatus != "GS" && operStatus != "HF" && residual_amt > 0)
        {
            ShowTip("此卡有余额,请先退余额！");
            return;
        }

        // The template's {0} takes the current status name and {1} takes the action name. It is
        // used only by the blocked-status check below, because each same-state case replaces it
        // with fixed text.
        string operStatusName = "此卡已{0}，不能{1}";
        bool isSigned = false;
        string cardStatusName = "";
        string msg = "";
        bool cardHasLuggage = false;

        switch (operStatus)
        {
            case "GS":
                if ((EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status) == EVMETOR.Common.CardStatus.Lost)
                {
                    isSigned = true;
                    // string.Format with no arguments returns the text unchanged.
                    operStatusName = string.Format("此卡已挂失，不需要挂失");
                }
                msg = "挂失";
                break;
            case "HF":
                if ((EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status) == EVMETOR.Common.CardStatus.Normal)
                {
                    isSigned = true;
                    operStatusName = string.Format("此卡已正常，不需要恢复");
                }
                msg = "恢复";
                break;
            case "TK":
                if ((EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status) == EVMETOR.Common.CardStatus.Lost)
                {
                    isSigned = true;
                    operStatusName = string.Format("此卡已挂失，不能退卡");
                }
                msg = "退卡";
                // For return and void, luggage records on card_no stop the action at once, before
                // any status message is shown.
                cardHasLuggage = _rmVipInfoBll.CardNoHasLuggageInfo(vipObj.card_no);
                if (cardHasLuggage)
                {
                    ShowTip("此卡有寄存信息，不允许退卡，请先取货！");
                    return;
                }
                break;
            case "ZF":
                if ((EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status) == EVMETOR.Common.CardStatus.Discard)
                {

                    isSigned = true;
                    operStatusName = string.Format("此卡已作废，不能作废");
                }
                msg = "作废";


                cardHasLuggage = _rmVipInfoBll.CardNoHasLuggageInfo(vipObj.card_no);
                if (cardHasLuggage)
                {
                    ShowTip("此卡有寄存信息，不允许作废，请先取货！");
                    return;
                }
                break;
        }

        // isSigned means the card is already in the requested state, or, for a return, that the
        // card is reported lost. The fixed message is shown and nothing is written.
        if (isSigned)
        {
            ShowTip(string.Format(operStatusName));
            return;
        }

        // Cards in Discard, BlackList or Past status are refused for any action. Normal and Lost
        // cards pass. Example: a blacklisted card with HF produces the template filled as
        // "此卡已黑名单，不能恢复".
        EVMETOR.Common.CardStatus cardStatus = (EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status);
        switch (cardStatus)
        {
            case EVMETOR.Common.CardStatus.Discard:
                cardStatusName = "作废";
                break;
            case EVMETOR.Common.CardStatus.BlackList:
                cardStatusName = "黑名单";
                break;
            case EVMETOR.Common.CardStatus.Past:
                cardStatusName = "无效";
                break;
        }

        if (!string.IsNullOrEmpty(cardStatusName))
        {
            ShowTip(string.Format(operStatusName, cardStatusName, msg));
            return;
        }

        // Operator and branch are stamped on the object before any of the BLL calls read it.
        vipObj.oper_id = GVar.OperId;
        vipObj.branch_no = GVar.LoginBranchNo;
        bool result = true;
        string retStr = "";

        switch (operStatus)
        {
            case "GS":
                // Each status change requests a new sheet number with the "PT" prefix. The literal
                // status code assigned next is what ShowInfo later displays.
                result = _rmVipInfoBll.SignLost(vipObj, PubClass.GetSheetNo("PT"), ref retStr);
                vipObj.card_status = (2).ToString();
                break;
            case "HF":
                result = _rmVipInfoBll.SignNOLost(vipObj, PubClass.GetSheetNo("PT"), ref retStr);
                vipObj.card_status = (0).ToString();
                break;
            case "TK":

                #region 会员退卡业务
                try
                {
                    // pos_sav_min is the balance left on the card when it is returned. An empty
                    // setting counts as 0.
                    string strVipMemStodCond = CommonBLL.GetSystemValue("pos_sav_min").ToString().Trim(); //VIP会员余额退卡条件

                    decimal decVipMinStod = strVipMemStodCond == "" ? 0 : SIString.TryDec(strVipMemStodCond);
                    decimal dec_residual_amt = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt));

                    // Only when pos_sav_tkzf is something other than its default "1" does a
                    // negative balance block the return. The break leaves the outer switch with
                    // result false.
                    if (CommonBLL.GetSystemValue("pos_sav_tkzf", "1").ToString().Trim() != "1")
                    {
                        if (dec_residual_amt < 0)
                        {
                            result = false;
                            retStr = "余额为负数，不允许退卡！";
                            break;
                        }
                    }

                    // Example: with a balance of 100 and a minimum of 20, save_amt becomes 80 and
                    // the stored balance becomes 20. With a balance of 15, save_amt is 0 and the
                    // balance stays 15.
                    if (dec_residual_amt > decVipMinStod)
                    {
                        vipObj.save_amt = dec_residual_amt - decVipMinStod;
                        vipObj.residual_amt = _rmVipInfoBll.Encrypt(decVipMinStod.ToString());  //余额变成更改后的余额
                    }
                    else
                    {
                        vipObj.save_amt = 0;
                        vipObj.residual_amt = _rmVipInfoBll.Encrypt(dec_residual_amt.ToString()); //余额不变
                    }
                    //判断退卡的金额是否为零，不为零才需要产生流水单
                    string sheetDescNo = "";
                    // A sheet number is requested only when save_amt is nonzero. Otherwise SignOut
                    // receives an empty sheet number.
                    if (vipObj.save_amt != 0)
                    {
                        sheetDescNo = PubClass.GetSheetNo("PT");
                    }
                    result = _rmVipInfoBll.SignOut(vipObj, sheetDescNo, GVar.OperGuid, ref retStr);
                    vipObj.card_status = (3).ToString();

                }
                catch (Exception ex)
                {
                    // Exceptions inside the return branch become a failure message. The other
                    // branches have no catch of their own.
                    result = false;
                    retStr = ex.Message;
                }
                #endregion
                break;
            case "ZF":
                // Voiding applies the same pos_sav_tkzf rule on negative balances as returning a
                // card.
                decimal dec_residual_amtzf = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt));
                if (CommonBLL.GetSystemValue("pos_sav_tkzf", "1").ToString().Trim() != "1")
                {
                    if (dec_residual_amtzf < 0)
                    {
                        result = false;
                        retStr = "余额为负数，不允许作废！";
                        break;
                    }
                }

                result = _rmVipInfoBll.SignDestory(vipObj, PubClass.GetSheetNo("PT"), ref retStr);
                vipObj.card_status = (3).ToString();
                break;
        }

        // Success and failure messages both start with the action name held in msg. A failure
        // message also appends retStr.
        if (!result)
        {
            ShowTip(string.Format(msg + "操作失败,{0}！", retStr));
        }
        else
        {
            ShowTip(msg + "操作成功！");
        }

        // The card is redisplayed even after a failed action.
        ShowInfo(vipObj);

    }

    /// <summary>
    /// GetCardSql turns the typed text and the selected condition type into a where clause. Both
    /// the raw text and that clause go to GetVipInfoList along with the operator's scope values.
    /// Only the first returned row is mapped, and null is returned when there are no rows.
    /// </summary>
    private t_rm_vip_info getCardInfo()
    {
        string condt = txtVipInfoNO.objNo.Text.Trim();
        string condition = ddlCondition.SelectedValue;
        string strwhere = _rmVipInfoBll.GetCardSql(condt, condition);

        Dictionary<string, string> dir = new Dictionary<string, string>();

        dir.Add("condt", condt);
        dir.Add("strwhere", strwhere);
        dir.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dir.Add("vipManageByArea", VipManageByArea);
        dir.Add("isVipOnly", GVar.IsVipOnly);
        dir.Add("currentBranchTradeType", GVar.TradeType);
        dir.Add("loginBranchNo", GVar.LoginBranchNo);
        dir.Add("areaNo", GVar.CBranchAearNo);
        dir.Add("oper_id", GVar.OperId);
        dir.Add("sale_flag", GVar.Sale_flag.ToString());
        dir.Add("sale_id", GVar.Sale_id);
        System.Data.DataTable dt = _rmVipInfoBll.GetVipInfoList(dir);
        if (dt == null || dt.Rows.Count < 1)
        {
            return null;
        }
        t_rm_vip_info vipObj = new t_rm_vip_info();
        vipObj.card_id = dt.Rows[0]["card_id"].ToString();
        vipObj.card_no = dt.Rows[0]["card_no"].ToString();
        vipObj.vip_name = dt.Rows[0]["vip_name"].ToString();
        vipObj.social_id = dt.Rows[0]["social_id"].ToString();
        vipObj.vip_tel = dt.Rows[0]["mobile"].ToString();
        vipObj.residual_amt = dt.Rows[0]["residual_amt"].ToString();
        vipObj.card_status = dt.Rows[0]["card_status"].ToString();
        vipObj.save_amt = Convert.ToDecimal(dt.Rows[0]["save_amt"].ToString());
        vipObj.oper_date = Convert.ToDateTime(dt.Rows[0]["oper_date"].ToString());
        vipObj.pass = dt.Rows[0]["pass"].ToString();
        // The hidden variants of the phone number and name are kept separately for the alternate
        // display boxes.
        vipObj.vip_tel_hidden = dt.Rows[0]["mobile_hidden"].ToString();
        vipObj.vip_name_hidden = dt.Rows[0]["vip_name_hidden"].ToString();
        return vipObj;
    }

    private void ShowInfo(t_rm_vip_info vipObj)
    {
        card_id.Text = vipObj.card_id;
        card_no.Text = vipObj.card_no;
        vip_name.Text = vipObj.vip_name;
        vip_name_hidden.Text = vipObj.vip_name_hidden;
        vip_tel_hidden.Text = vipObj.vip_tel_hidden;
        vip_tel.Text = vipObj.vip_tel;
        // The decrypted balance is formatted for display, and the same text is copied into
        // save_amt below.
        residual_amt.Text = PubClass.FormatAmount(Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt)).ToString());
        switch ((EVMETOR.Common.CardStatus)Convert.ToInt16(vipObj.card_status))
        {
            case EVMETOR.Common.CardStatus.Normal:
                card_status.Text = "正常";
                break;
            case EVMETOR.Common.CardStatus.Lost:
                card_status.Text = "挂失";
                break;
            case EVMETOR.Common.CardStatus.Discard:
                card_status.Text = "作废";
                break;
            case EVMETOR.Common.CardStatus.BlackList:
                card_status.Text = "黑名单";
                break;
            case EVMETOR.Common.CardStatus.Past:
            default:
                card_status.Text = "无效";
                break;
        }
        save_amt.Text = residual_amt.Text;
        // The null-conditional operator leaves the date box empty when oper_date has no value.
        oper_date.Text = vipObj.oper_date?.ToShortDateString();
        pass.Attributes.Add("value", vipObj.pass);
    }

    private void ShowTip(string mess)
    {
        ScriptManager.RegisterClientScriptBlock(this, GetType(), "popscript", "<script>alert('" + HttpUtility.JavaScriptStringEncode(mess) + "');</script>", false);
    }

    /// <summary>
    /// This is the handler the VipSelect popup triggers through the zero button's ID. It clears the
    /// number, name and display parts of the card input and tells the operator that no valid member
    /// was found.
    /// </summary>
    protected void btnZero_Click(object sender, EventArgs e)
    {
        txtVipInfoNO.objName.Text = "";
        txtVipInfoNO.objNo.Text = "";
        txtVipInfoNO.objTextShow.Text = "";
        Alert("未查询到有效会员", this.Page);
    }
}
