/*
 * Runs the card-change screen, where an operator moves a member's balance from an old card onto a
 * new card. The old card and the new card are each looked up through getCardInfo, which sends the
 * typed card ID and the operator's login scope values to GetOldCardVipInfo and maps the first row
 * it returns. btnGetNewCard_Click checks both records, adds the two decrypted balances together,
 * and hands both objects to GetNewCard. ShowInfo renders a record into the text boxes, and ShowTip
 * reports every outcome as a browser alert. VipManageByArea is cached in ViewState on the first
 * load so that later postbacks can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;


public class ProCode_Vip_CardChange : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected TextBox tbStatus, tbParam, hidNotCheckMod;
    protected Image Image8;
    protected HtmlGenericControl sp_basic;
    protected Controls_UCBaseCode txtVipInfoNO;
    protected TextBox TextBox1, tbStatus2, validate2;
    protected TextBox savingflag,savingflag2;
    protected TextBox itemflag, itemflag2, now_acc_num, now_acc_num2;

    protected Button btnQuery;
    protected TextBox txtCondition2;
    protected Button btnQuery2, btnGetNewCard;
    protected TextBox card_id, cardtype, card_no, vip_name, vip_name_hidden,vip_tel,vip_tel_hidden;
    protected TextBox acc_num, card_status, TextBox5, residual_amt;
    protected TextBox cbsavingflag, cbitemflag;
    protected TextBox card_id2;
    protected TextBox cardtype2, card_no2, vip_name2, social_id2;
    protected TextBox vip_add2, TextBox8, card_status2, residual_amt2;
    protected TextBox cbsavingflag2, cbitemflag2;

    private RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();

    /// <summary>
    /// Returns the "vip_manage_by_area" setting that Page_Load stored on the first request, or "0"
    /// if nothing has been stored yet. The value survives postbacks only because it lives in
    /// ViewState.
    /// </summary>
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
        if (!Page.IsPostBack)
        {
            // The value is saved only on the first GET, so every later lookup in this page reads
            // it from ViewState instead of fetching the setting again.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");

            string showType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            // When nameOrPhone_ShowType is "0", the name and phone boxes become read-only, and
            // clicking a box swaps which element of each *_show / *_hiddenshow pair is visible.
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


    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // If the lookup finds no row, the operator is told the original card does not exist and
        // the screen is left unchanged.
        t_rm_vip_info vipObj = getCardInfo(txtVipInfoNO.objNo.Text.Trim());
        if (vipObj == null)
        {
            ShowTip("原卡不存在");
            return;
        }
        ShowInfo(vipObj);
    }

    protected void btnGetNewCard_Click(object sender, EventArgs e)
    {
        try
        {
            t_rm_vip_info vipObj = getCardInfo(txtVipInfoNO.objNo.Text.Trim());

            if (vipObj == null)
            {
                ShowTip("原卡不存在");
                return;
            }
            // With can_vip_card_change set to "1", the old card must be Lost or Discard to be
            // changed. With any other value, the old card must be Normal.
            bool flag = CommonBLL.GetSystemValue("can_vip_card_change", "0").Equals("1");
            if (flag)
            {
                //可以使用挂失和作废卡进行换卡
                if (((int)Convert.ToDecimal(vipObj.card_status) != (int)EVMETOR.Common.CardStatus.Lost) 
                    && ((int)Convert.ToDecimal(vipObj.card_status) != (int)EVMETOR.Common.CardStatus.Discard))
                {
                    ShowTip("原卡状态还未挂失或作废,不能换卡!");
                    return;
                }
            }
            else
            {
                // card_status arrives as a string, so it is parsed to decimal and truncated to int
                // before the enum comparison. A non-numeric status throws and ends in the catch
                // block.
                if ((int)Convert.ToDecimal(vipObj.card_status) != (int)EVMETOR.Common.CardStatus.Normal)
                {
                    ShowTip("原卡状态不正常,不能换卡!");
                    return;
                }
            }

            // The new card is looked up by the second text box with the same scope filters, and it
            // must itself be Normal.
            t_rm_vip_info vipObj2 = getCardInfo(txtCondition2.Text.Trim());

            if (vipObj2 == null)
            {
                ShowTip("新卡不存在");
                return;
            }
            if ((int)Convert.ToDecimal(vipObj2.card_status) != (int)EVMETOR.Common.CardStatus.Normal)
            {
                ShowTip("新卡状态不正常,不能换卡!");
                return;
            }

            if (vipObj2.vip_end_date != null && vipObj2.vip_end_date < DateTime.Now)
            {
                ShowTip("新卡不在有效期,不能换卡!");
                return;
            }

            // Both card types are trimmed before comparison, so padded database values still
            // match. A card of a different level is rejected.
            if (vipObj.card_type.Trim() != vipObj2.card_type.Trim())
            {
                ShowTip("新旧卡的卡等级不一致，不能换卡!");
                return;
            }

            // Example: if the old card holds 30.00 and the new card 5.00, the new card is written
            // back as Encrypt("35.00"). The old card's own balance is not changed here; it is only
            // shown as zero after a successful GetNewCard.
            decimal residual_amt1 = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt));
            decimal residual_amt2 = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj2.residual_amt));
            vipObj2.residual_amt = _rmVipInfoBll.Encrypt((residual_amt1 + residual_amt2).ToString());
            vipObj.memo = _rmVipInfoBll.Encrypt((0).ToString());
            // Stamps the current operator and login branch on the old-card object, which is the
            // one passed to GetNewCard.
            vipObj.oper_id = GVar.OperId;
            vipObj.branch_no = GVar.LoginBranchNo;
            string retStr = "";
            // GetNewCard receives both objects and fills retStr with a reason when it returns
            // false. On failure the method returns before the screen is refreshed.
            if (_rmVipInfoBll.GetNewCard(vipObj, vipObj2, ref retStr))
            {
                // The operation log entry names both card IDs and is keyed on the new card's ID.
                PubClass.GetOperLog("会员换卡", "旧卡【" + vipObj.card_id + "】换成新卡【" + vipObj2.card_id + "】", "U", vipObj2.card_id, "t_rm_vip_info", "后台数据库日志");
                ShowTip("操作成功,新卡ID为[" + vipObj2.card_id + "]!");
            }
            else
            {
                ShowTip("操作失败," + retStr + "！");
                return;
            }

            // These assignments run after GetNewCard and only change the object that ShowInfo
            // displays: a zero balance, a zero now_acc_num, and Discard status.
            vipObj.residual_amt = _rmVipInfoBll.Encrypt((0).ToString());
            vipObj.now_acc_num = 0;
            vipObj.card_status = Convert.ToInt16(EVMETOR.Common.CardStatus.Discard).ToString();
            ShowInfo(vipObj);

        }
        catch (Exception ex)
        {
            // Any exception, including a parse failure on a status or an amount, is turned into
            // one alert that carries the exception message.
            ShowTip("操作异常！\n" + ex.Message);
        }
          

    } 

    /// <summary>
    /// Sends the card ID as "condition", with "condition2" empty, together with the operator's
    /// area, branch and sale scope, to GetOldCardVipInfo with a first argument of 1. It returns
    /// null when there are no rows; otherwise only row 0 is used. residual_amt is kept in its
    /// stored encrypted form, and every reader of it decrypts it.
    /// </summary>
    private t_rm_vip_info getCardInfo(string card_id)
    {
        Dictionary<string, string> dir = new Dictionary<string, string>();

        dir.Add("condition", card_id);
        dir.Add("condition2", "");
        dir.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dir.Add("vipManageByArea", VipManageByArea);
        dir.Add("isVipOnly", GVar.IsVipOnly);
        dir.Add("currentBranchTradeType", GVar.TradeType);
        dir.Add("loginBranchNo", GVar.LoginBranchNo);

        dir.Add("areaNo", GVar.CBranchAearNo);
        dir.Add("oper_id", GVar.OperId);
        dir.Add("sale_flag", GVar.Sale_flag.ToString());
        dir.Add("sale_id", GVar.Sale_id);
        System.Data.DataTable dt = _rmVipInfoBll.GetOldCardVipInfo(1, dir);
        if (dt == null || dt.Rows.Count < 1)
        {
            return null;
        }
        t_rm_vip_info vipObj = new t_rm_vip_info();
        vipObj.card_id = dt.Rows[0]["card_id"].ToString();
        vipObj.card_no = dt.Rows[0]["card_no"].ToString();
        vipObj.vip_name = dt.Rows[0]["vip_name"].ToString();
        vipObj.social_id = dt.Rows[0]["social_id"].ToString();
        // The "mobile" column fills vip_tel, and "mobile_hidden" fills mobile_hidden.
        vipObj.vip_tel = dt.Rows[0]["mobile"].ToString();
        vipObj.residual_amt = dt.Rows[0]["residual_amt"].ToString();
        vipObj.card_status = dt.Rows[0]["card_status"].ToString();
        vipObj.card_type = dt.Rows[0]["card_type"].ToString();
        vipObj.Type_Name = dt.Rows[0]["Type_Name"].ToString();
        vipObj.vip_name_hidden = dt.Rows[0]["vip_name_hidden"].ToString();
        vipObj.mobile_hidden = dt.Rows[0]["mobile_hidden"].ToString();
        // Columns that can be DBNull are copied only when present; otherwise the model's defaults
        // stay in place.
        if (dt.Rows[0]["save_amt"] != DBNull.Value)
        {
            vipObj.save_amt = Convert.ToDecimal(dt.Rows[0]["save_amt"].ToString());
        }
        if (dt.Rows[0]["oper_date"] != DBNull.Value)
        {
            vipObj.oper_date = Convert.ToDateTime(dt.Rows[0]["oper_date"].ToString());
        }
        if (dt.Rows[0]["now_acc_num"] != DBNull.Value)
        {
            vipObj.now_acc_num = Convert.ToDecimal(dt.Rows[0]["now_acc_num"].ToString());
        }
        if (dt.Rows[0]["acc_num"] != DBNull.Value)
        {
            vipObj.acc_num = Convert.ToDecimal(dt.Rows[0]["acc_num"].ToString());
        }
        if (dt.Rows[0]["dec_num"] != DBNull.Value)
        {
            vipObj.dec_num = Convert.ToDecimal(dt.Rows[0]["dec_num"].ToString());
        }

        return vipObj;
    }

    /// <summary>
    /// Fills the display boxes from a record. The balance is decrypted for display, and the
    /// accumulated-number box shows now_acc_num.
    /// </summary>
    private void ShowInfo(t_rm_vip_info vipObj)
    {
        card_id.Text =  vipObj.card_id;
        card_no.Text = vipObj.card_no;
        cardtype.Text = vipObj.Type_Name;

        vip_name.Text = vipObj.vip_name;
        vip_tel.Text =  vipObj.vip_tel;
        vip_name_hidden.Text = vipObj.vip_name_hidden;
        vip_tel_hidden.Text =  vipObj.mobile_hidden;

        residual_amt.Text = Convert.ToDecimal(_rmVipInfoBll.Decrypt(vipObj.residual_amt)).ToString();
        // The status is parsed with Convert.ToInt16 here. Past and any unlisted code both display
        // as invalid.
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

        acc_num.Text = PubClass.FormatAmount(vipObj.now_acc_num);
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so messages such as the exception
    /// text with "\n" still form a valid alert string.
    /// </summary>
    private void ShowTip(string mess)
    {
        ScriptManager.RegisterClientScriptBlock(this, GetType(), "popscript", "<script>alert('" + HttpUtility.JavaScriptStringEncode(mess) + "');</script>", false);
    }
}
