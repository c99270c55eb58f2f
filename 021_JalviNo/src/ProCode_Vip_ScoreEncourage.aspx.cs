/*
 * Awards bonus points to a membership card. The query button builds a session-context dictionary
 * and looks the card up with GetVipInfo. It then checks that the card has a category, that it is a
 * points card, and that it passes CheckVipBranchScope before ShowDataToUI fills the read-only
 * fields. The award button repeats the same lookup and checks against whatever is in the card box,
 * then checks status, use count and validity dates, validates the score and adds it to the totals.
 * It saves through AddScore and UpdateVipDate and redisplays the card. VipManageByArea lives in
 * ViewState, written on the first request, so both handlers depend on Page_Load having run once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using System.Text.RegularExpressions;

public partial class ProCode_Vip_ScoreEncourage : BasePage
{
    /// <summary>
    /// Two instances of the same class: lookups go through _objVipInfoBll and the point write and
    /// date update go through _rmVipInfoBll.
    /// </summary>
    RMVipInfoBll _rmVipInfoBll = new RMVipInfoBll();
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Branch lookups used only by CheckVipBranchScope to compare the card's issuing branch with
    /// the login branch.
    /// </summary>
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();

    /// <summary>
    /// 接收后台-参数设置的vip_manage_by_area的参数
    /// </summary>
    public string VipManageByArea
    {
        // The value is written in Page_Load on the first request and carried across postbacks in
        // ViewState. When absent it returns "0", which CheckVipBranchScope treats as not managed
        // by area.
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";// 初始状态为共享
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
            // Enter in the card box clicks the query button on the client, and return false stops
            // the browser's default form submit.
            txtCondition.Attributes.Add("onkeydown", "if(event.keyCode == 13){document.getElementById('" + this.btnQuery.ClientID + "').click(); return false;}");
            // Enter in the score box clicks the award button in the same way.
            score.Attributes.Add("onkeydown", "if(event.keyCode == 13){document.getElementById('" + this.btnAddScore.ClientID + "').click(); return false;}");

            // 共享:0 按省:1 按市:2 按店:3
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");

            // Only when this setting is "0" are the name and phone boxes made read-only, with
            // clicks swapping the plain and masked elements through the client function
            // showhidden_name; any other value leaves them as rendered.
            string pageshow = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            if (pageshow.Equals("0"))
            {
                //会员姓名是否显示
                vip_name.Enabled = true;
                vip_name.Attributes.Add("readOnly", "true");
                vip_name.Attributes.Add("onclick", "showhidden_name('vip_name_hiddenshow','vip_name_show');");
                vip_name_hidden.Attributes.Add("readOnly", "true");
                vip_name_hidden.Attributes.Add("onclick", "showhidden_name('vip_name_show','vip_name_hiddenshow');");
                // 会员电话是否显示
                vip_add1.Enabled = true;
                vip_add1.Attributes.Add("readOnly", "true");
                vip_add1.Attributes.Add("onclick", "showhidden_name('vip_tel_hiddenshow','vip_tel_show');");
                vip_tel_hidden.Attributes.Add("readOnly", "true");
                vip_tel_hidden.Attributes.Add("onclick", "showhidden_name('vip_tel_show','vip_tel_hiddenshow');");
            }
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {

        // Empty or whitespace-only input skips the lookup and falls through to the prompt at the
        // end.
        string sharecardid = txtCondition.Text.Trim();
        if (!string.IsNullOrEmpty(sharecardid))
        {
            bool isAreaOper = GVar.IsAreaOper;
            string cBranchAearNo = GVar.CBranchAearNo;

            // This dictionary carries the login context the lookup filters on. btnAddScore_Click
            // builds the same keys, so the two must be kept in step.
            Dictionary<String, String> dic = new Dictionary<String, String>();

            dic.Add("card_id", sharecardid);
            dic.Add("isAreaLogin", GVar.IsAreaOper.ToString());
            dic.Add("vipManageByArea", VipManageByArea);
            dic.Add("isVipOnly", GVar.IsVipOnly); // 本店会员-非共享会员标识
            dic.Add("currentBranchTradeType", GVar.TradeType);
            dic.Add("loginBranchNo", GVar.LoginBranchNo);
            dic.Add("areaNo", GVar.CBranchAearNo);
            dic.Add("oper_id", GVar.OperId);
            dic.Add("sale_flag", GVar.Sale_flag.ToString());
            dic.Add("sale_id", GVar.Sale_id);

            // Null means no card matched the input under this login context.
            t_rm_vip_info model = _objVipInfoBll.GetVipInfo(dic);
            if (model != null)
            {
                // The checks run in order: category exists, card accrues points, branch scope.
                // Each failure alerts, refocuses the card box and stops.
                if (string.IsNullOrEmpty(model.Type_Name))
                {
                    RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                    txtCondition.Focus();
                    return;
                }
                if (model.AccingFlag != "1")
                {
                    RegisterJs2("SHOW", "alert('此卡不是积分卡！')", this.Page);
                    txtCondition.Focus();
                    return;
                }

                if (!CheckVipBranchScope(model))
                {
                    return;
                }

                // On success the fields are filled and focus moves to the score box so points can
                // be entered next.
                ShowDataToUI(model);
                model = null;
                score.Focus();
                return;
            }
            else
            {
                // No match opens the member selection popup with the typed text URL-escaped as its
                // query. It passes the ids of the query button, the card box and btnZero so the
                // popup can write a chosen card back and re-trigger a query, or report no result.
                // The form is then cleared.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + this.btnQuery.ClientID + "&txtShow=" + this.txtCondition.ClientID + "&txtNO=" + this.txtCondition.ClientID + "&txtName=&txtQuery=" + Uri.EscapeDataString(sharecardid) + "&zero=" + this.btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
                txtCondition.Focus();
                ClearUI();
                return;
            }
        }


        txtCondition.Focus();
        // Reached only when the card box was empty.
        RegisterJs2("SHOW2", "alert('请输入会员ID！')", this.Page);
    }

    /// <summary>
    /// 校验会员卡是否在当前登录门店的管理范围内
    /// </summary>
    private bool CheckVipBranchScope(t_rm_vip_info model)
    {
        // Both flags are read on every call; each counts as on only when its value is exactly "1".
        bool vipGroupFlag = CommonBLL.GetSystemValue("vipgroup_flag") == "1";
        bool vipQueryFlag = CommonBLL.GetSystemValue("vipquery_flag") == "1";
        // Operator id "1001" skips every rule and always gets true.
        if (GVar.OperId != "1001")
        {
            // The modes are tried in order. Area mode applies when VipManageByArea is not "0".
            // Group mode applies when both flags are on and the login branch is not "0000". Shared
            // mode applies when IsVipOnly is "0". Otherwise the card's branch must equal the login
            // branch.
            if (VipManageByArea != "0")
            {
                // 按区域管理会员：会员门店与登录门店须在同一区域
                DataTable sCardBranch = _objBranchBll.SelectBranchSome(model.branch_no);
                DataTable loginCbranch = _objBranchBll.SelectBranchSome(GVar.LoginBranchNo);

                bool is_share = false;
                // Both branch lookups must return rows, or is_share stays false. A match means
                // equal branch_clsno, or an area operator whose area number prefixes the card
                // branch's class, for example area "01" and class "0102".
                if (sCardBranch != null && sCardBranch.Rows.Count != 0
                     && loginCbranch != null && loginCbranch.Rows.Count != 0)
                {
                    if (sCardBranch.Rows[0]["branch_clsno"].ToString() == loginCbranch.Rows[0]["branch_clsno"].ToString()
                        || GVar.IsAreaOper && sCardBranch.Rows[0]["branch_clsno"].ToString().StartsWith(GVar.CBranchAearNo))
                    {
                        is_share = true;
                    }
                }
                if (!is_share)
                {
                    // League fallback, shared by area and group modes. With trade type other than
                    // "3", the card branch's header must be the login branch. With "3", the
                    // session's BranchHeader must equal the card's branch number or its header.
                    if (GVar.IsBranchLeague)
                    {
                        DataTable dtBranch = _objBranchBll.SelectBranchSome(model.branch_no);
                        if (GVar.TradeType != "3")
                        {
                            if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                            {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                txtCondition.Focus();
                                return false;
                            }
                        }
                        else if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString()
                            && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString())
                        {
                            RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                            txtCondition.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        // A non-league branch outside the area is rejected outright.
                        RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属区域！')", this.Page);
                        txtCondition.Focus();
                        return false;
                    }
                }
            }
            else if (vipQueryFlag && vipGroupFlag && GVar.LoginBranchNo != "0000")
            {
                // 按群组管理会员：会员门店与登录门店须在同一群组
                DataTable cardGroup = _objVipTypeBll.GetVipBranchGroupMes(model.branch_no);
                DataTable loginGroup = _objVipTypeBll.GetVipBranchGroupMes(GVar.LoginBranchNo);

                bool is_same_group = false;
                // Same group requires rows from both lookups and equal group_id on their first
                // rows; any missing row counts as a different group.
                if (cardGroup != null && cardGroup.Rows.Count != 0
                    && loginGroup != null && loginGroup.Rows.Count != 0
                    && cardGroup.Rows[0]["group_id"].ToString() == loginGroup.Rows[0]["group_id"].ToString())
                {
                    is_same_group = true;
                }
                if (!is_same_group)
                {
                    // Same league fallback as in area mode, with a group-specific message for
                    // non-league branches.
                    if (GVar.IsBranchLeague)
                    {
                        DataTable dtBranch = _objBranchBll.SelectBranchSome(model.branch_no);
                        if (GVar.TradeType != "3")
                        {
                            if (dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                            {
                                RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                                txtCondition.Focus();
                                return false;
                            }
                        }
                        else if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString()
                            && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString())
                        {
                            RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                            txtCondition.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        RegisterJs2("SHOW", "alert('所选会员的发卡门店不属于当前登录门店所属群组范围！')", this.Page);
                        txtCondition.Focus();
                        return false;
                    }
                }
            }
            else if (GVar.IsVipOnly == "0")
            {
                // 共享会员：加盟店只能操作本加盟总部范围内的会员
                if (GVar.IsBranchLeague)
                {
                    // In shared mode a non-league login accepts any card. A league login with
                    // trade type other than "3" accepts cards issued by the login branch or headed
                    // by it, and trade type "3" compares the session's BranchHeader as above.
                    DataTable dtBranch = _objBranchBll.SelectBranchSome(model.branch_no);
                    if (GVar.TradeType != "3")
                    {
                        if (dtBranch.Rows[0]["branch_no"].ToString() != GVar.LoginBranchNo
                            && dtBranch.Rows[0]["branch_header"].ToString() != GVar.LoginBranchNo)
                        {
                            RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                            txtCondition.Focus();
                            return false;
                        }
                    }
                    else if (GVar.BranchHeader != dtBranch.Rows[0]["branch_no"].ToString()
                        && GVar.BranchHeader != dtBranch.Rows[0]["branch_header"].ToString())
                    {
                        RegisterJs2("SHOW", "alert('所选会员的发卡门店与当前登录的门店不在同一个加盟总部范围内！')", this.Page);
                        txtCondition.Focus();
                        return false;
                    }
                }
            }
            else if (model.branch_no != GVar.LoginBranchNo)
            {
                // Last mode: the card must have been issued by the login branch itself.
                RegisterJs2("SHOW", "alert('所选会员不属于当前登录门店！')", this.Page);
                txtCondition.Focus();
                return false;
            }
        }
        // Reached when no rule rejected the card; rejections have already shown their alert.
        return true;
    }

    private void ShowDataToUI(t_rm_vip_info model)
    {
        card_id.Text = model.card_id;
        card_no.Text = model.card_no;
        vip_name.Text = model.vip_name;
        vip_add1.Text = model.mobile;
        cardtype.Text = model.Type_Name;
        vip_name_hidden.Text = model.vip_name_hidden;
        vip_tel_hidden.Text = model.mobile_hidden;

        // Available points are acc_num minus dec_num, with nulls counted as zero; for example 500
        // minus 120 shows 380.
        now_acc_num.Text = PubClass.FormatAmount(((model.acc_num ?? new decimal(0)) - (model.dec_num ?? new decimal(0))));
        acc_num.Text = PubClass.FormatAmount(model.acc_num);

        // The status string is converted to a number and cast to CardStatus; any value with no
        // case below shows 无效.
        CardStatus cs = (CardStatus)Convert.ToInt16(model.card_status);

        switch (cs)
        {
            case CardStatus.正常: card_status.Text = "正常"; break;
            case CardStatus.挂失: card_status.Text = "挂失"; break;
            case CardStatus.作废: card_status.Text = "作废"; break;
            case CardStatus.黑名单: card_status.Text = "黑名单"; break;
            default: card_status.Text = "无效"; break;
        }
    }

    private void ClearUI()
    {
        // Clears the input, score and memo as well as every displayed card field, including the
        // status box tbStatus.
        txtCondition.Text = "";
        score.Text = "";
        memo.Text = "";
        card_id.Text = "";
        card_no.Text = "";
        vip_name.Text = "";
        vip_name_hidden.Text = "";
        vip_add1.Text = "";
        vip_tel_hidden.Text = "";
        now_acc_num.Text = "";
        acc_num.Text = "";
        card_status.Text = "";
        tbStatus.Text = "";
        cardtype.Text = "";
    }

    /// <summary>
    /// 执行当前积分调整的操作
    /// </summary>
    protected void btnAddScore_Click(object sender, EventArgs e)
    {
        // The award re-reads the card from the text currently in the card box, so a card changed
        // after the query is checked again from current data.
        bool isAreaOper = GVar.IsAreaOper;
        string cBranchAearNo = GVar.CBranchAearNo;

        Dictionary<String, String> dic = new Dictionary<String, String>();

        dic.Add("card_id", txtCondition.Text.Trim());
        dic.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dic.Add("vipManageByArea", VipManageByArea);
        dic.Add("isVipOnly", GVar.IsVipOnly); // 本店会员-非共享会员标识
        dic.Add("currentBranchTradeType", GVar.TradeType);
        dic.Add("loginBranchNo", GVar.LoginBranchNo);
        dic.Add("areaNo", GVar.CBranchAearNo);
        dic.Add("oper_id", GVar.OperId);
        dic.Add("sale_flag", GVar.Sale_flag.ToString());
        dic.Add("sale_id", GVar.Sale_id);

        t_rm_vip_info model = _objVipInfoBll.GetVipInfo(dic);
        if (model != null)
        {
            //170928 条件中（仅会员卡的合作共享字段为‘是’才允许操作积分奖励按钮） 改成条件允许所有的会员卡积分奖励，前台提示（和其他积分操作一样判断会员卡状态是否正常）；
            if (string.IsNullOrEmpty(model.Type_Name))
            {
                RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", this.Page);
                txtCondition.Focus();
                return;
            }
            if (model.AccingFlag != "1")
            {
                RegisterJs2("SHOW", "alert('此卡不是积分卡！')", this.Page);
                txtCondition.Focus();
                return;
            }
            if (!CheckVipBranchScope(model))
            {
                return;
            }
            // 卡状态为正常'0'才允许积分奖励
            if (model.card_status != ((int)CardStatus.正常).ToString())
            {
                RegisterJs2("SHOW6", "alert('会员卡状态不正常，不允许进行积分奖励操作！')", this.Page);
                txtCondition.Focus();
                return;
            }
            // 20140704 限制会员卡的使用次数需大于0
            if (model.use_num <= 0)
            {
                RegisterJs2("SHOW6", "alert('会员卡限用次数小于或等于零，不允许进行积分奖励操作！')", this.Page);
                txtCondition.Focus();
                return;
            }
            // The current time must fall between the card's start and end dates.
            if (model.vip_start_date > DateTime.Now || model.vip_end_date < DateTime.Now)
            {
                RegisterJs2("SHOW6", "alert('会员卡积分已过期！')", this.Page);
                txtCondition.Focus();
                return;
            }

            // 数据最后会直接影响前台页面展示的会员卡信息中的积分总数，整数、两位小数的会员累计总积分最大值是99999999.99
            Regex RegReal = new Regex(@"^[+-]?\d*[.]?\d*$", RegexOptions.Multiline);

            decimal scoreValue;
            if (!RegReal.IsMatch(score.Text) || !decimal.TryParse(score.Text, out scoreValue))
            {
                RegisterJs2("SHOW6", "alert('积分值必须为数值！')", this.Page);
                score.Focus();
                return;
            }
            // The model is reused for the write, so branch and operator become the login values
            // and memo is taken from the box.
            model.card_id = txtCondition.Text;
            model.branch_no = GVar.LoginBranchNo;
            model.oper_id = GVar.OperId;
            model.memo = memo.Text;
            // The score is parsed again here and gives the same value TryParse accepted. If
            // acc_num is null the lifted addition stays null and the limit check below cannot
            // fire.
            model.acc_num = model.acc_num + decimal.Parse(score.Text);
            model.now_acc_num = model.now_acc_num + decimal.Parse(score.Text);// 积分调整后的可用积分

            // Checked before any write: for example 99999990 plus 20 gives 100000010, which is
            // refused.
            if (model.acc_num > new decimal(99999999.99) && model.acc_num != null)
            {
                RegisterJs2("SHOW6", "alert('会员积分总和超过积分最大限度99999999.99！')", this.Page);
                txtCondition.Focus();
                return;
            }

            string ret = "";
            // AddScore reports success with a count above zero and fills ret with a message for
            // the failure alert. UpdateVipDate runs whatever AddScore returned, taking the card id
            // with a trailing comma, and both must succeed for isOk.
            bool isOk = _rmVipInfoBll.AddScore(model, decimal.Parse(score.Text), ref ret, null) > 0;
            model.vip_date = DateTime.Now;
            bool isOkTemp = _rmVipInfoBll.UpdateVipDate(model.card_id + ",", model.vip_date) > 0;
            isOk = (isOk && isOkTemp);

            if (isOk)
            {
                score.Text = "";
                memo.Text = "";

                // The redisplay uses the updated model, so available points show the new acc_num
                // minus dec_num.
                ShowDataToUI(model);

                RegisterJs2("SHOW6", "alert('积分奖励成功！')", this.Page);
            }
            else
            {
                // The failure alert includes whatever message AddScore put in ret.
                RegisterJs2("SHOW6", string.Format("alert('积分奖励失败：{0}')", ret), this.Page);
            }
        }
        else
        {
            txtCondition.Focus();
            // An unknown card on award clears the form and alerts instead of opening the selection
            // popup.
            ClearUI();
            RegisterJs2("SHOW7", "alert('当前卡号无效！')", this.Page);
        }
    }

    /// <summary>
    /// 取消模糊查询按钮
    /// </summary>
    protected void btnZero_Click(object sender, EventArgs e)
    {
        // Raised through the btnZero id handed to the selection popup when it finishes with no
        // member chosen.
        BasePage.Alert("未查询到有效会员", this.Page);
    }
}
