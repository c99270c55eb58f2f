/*
 * Runs a page that converts a member card's accumulated points into stored value. A lookup by card
 * ID loads the card through GetVipInfo, checks that it has a card type and both the points and
 * stored-value flags, and fills the form. The conversion button reloads the card and repeats and
 * extends those checks. It then adds the converted amount to the decrypted balance and hands the
 * updated model to ScoreToSaveAmt. Every amount comes from the tiered rule table of
 * GetAcctoAmtList, priced greedily by getAmtRecursion through parseAcc2Amt, and the AjaxPro
 * methods expose the same pricing to the browser. Two system settings are read into ViewState on
 * the first load and reused on every postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Collections.Generic;
using System.Linq;

public partial class ProCode_VIP_ScoreToSave : BasePage
{
    /// <summary>
    /// Business-logic objects are created with each page instance, so nothing on them lasts between
    /// requests; state across postbacks lives only in ViewState and the controls.
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    /// <summary>
    /// Supplies the conversion rule table (rows with vip_acc and vip_amt columns) and the settings
    /// check that gates both buttons.
    /// </summary>
    RMVipSaveSetBll _objVipSaveSetBll = new RMVipSaveSetBll();
    #region 属性
    /// <summary>
    /// AccNum and SaveAmt return 0 until a value is stored under their ViewState key; otherwise the
    /// stored object's text is parsed as a decimal.
    /// </summary>
    public decimal AccNum
    {
        get
        {
            if (ViewState["AccNum"] == null)
            {
                return 0;
            }
            return Convert.ToDecimal(ViewState["AccNum"].ToString());
        }
    }
    public decimal SaveAmt
    {
        get
        {
            if (ViewState["SaveAmt"] == null)
            {
                return 0;
            }
            return Convert.ToDecimal(ViewState["SaveAmt"].ToString());
        }
    }

    /// <summary>
    /// 多区域管理模式属性
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            // Falls back to "0" when Page_Load has not stored the setting; the value is passed as
            // vipManageByArea to every GetVipInfo lookup.
            if (ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            return ViewState["vip_manage_by_area"].ToString();
        }
    }

    /// <summary>
    /// 积分转储值是否按照指定积分的整数储值 
    /// 例如会员5分换储值1元的话，
    /// （0：表示按照积分换取储值）(1:按照积分的倍数换取储值)
    /// </summary>
    public string VipToSavAmtByAccMultiple
    {
        get
        {
            // Defaults to "0"; Page_Load stores the vip_to_savamt_accm setting here on first load
            // so later postbacks reuse it without reading it again.
            if (ViewState["vip_to_savamt_accm"] == null)
            {
                return "0";
            }
            return ViewState["vip_to_savamt_accm"].ToString();
        }
    }
    #endregion
    /// <summary>
    /// 窗体加载事件.初始化页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //1.注册AJAX方法
        Utility.RegisterTypeForAjax(typeof(ProCode_VIP_ScoreToSave), this.Page);
        //2.初始化数据
        if (!IsPostBack)
        {
            //2.1 初始化默认值
            this.cardid.Attributes.Add("onkeydown", "if(event.keyCode == 13){document.getElementById('" + this.btnQ.ClientID + "').click();}");
            // Enter in the points box returns the result of the client-side CheckNumber, so a
            // false result stops the key press.
            this.use_accnum.Attributes.Add("onkeydown", "if(event.keyCode == 13){return CheckNumber(this);}");
            // hidAcc2Amt later holds the largest applicable rule as "points|amount" once a card is
            // shown.
            this.hidAcc2Amt.Text = "0";

            // The tip embeds a link that opens VipAcc2SavAmtRules.aspx in a centered modal dialog;
            // the random filter value makes each request URL differ, so a cached copy is not
            // reused.
            this.lbTip.Text = string.Format("提示：会员积分兑换储值支持多档自动匹配兑换，具体规则请点击:{0}多档兑换{1}。",
                "<a style=\"cursor:pointer;color: blue;text-decoration: underline;\" onclick=\"javascript:var iWidth=340;" +
                "var iHeight=320;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;" +
                "window.showModalDialog('VipAcc2SavAmtRules.aspx?menuId=&filter='+Math.random(), window, " +
                "'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=兑换规则; center=yes; scroll=no; resizable=no; status=no');\">",
                "</a>");

            #region 设置多区域管理使用属性多商圈管理还是品牌管理
            // Written only on first load; ViewState carries it through postbacks, where the
            // property reads it back.
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.vip_manage_by_area, "0");
            #endregion

            #region 设置积分转储值是否按照指定积分的整数储值
            this.ViewState["vip_to_savamt_accm"] = PubClass.GetSystemValue("vip_to_savamt_accm", "0");
            #endregion
            #region 根据姓名隐藏和电话隐藏标准修改
            //显示格式切换
            string tempNameOrPhone_ShowType = PubClass.GetSystemValue("nameOrPhone_ShowType", "0");
            //隐藏规则切换
            if (tempNameOrPhone_ShowType.Equals("0"))
            {
                //2.1显示隐藏姓名 
                txtVip_name.Enabled = true;
                //不允许修改
                txtVip_name.Attributes.Add("readOnly", "true");
                // In show type "0" both the masked and the plain boxes are read-only, and clicking
                // either one calls showhidden_name to swap which one is visible; other show types
                // add no toggle.
                txtVip_name.Attributes.Add("onclick", "showhidden_name('vip_name_hiddenshow','vip_name_show');");
                //显示明文姓名文本框不允许修改
                vip_name_hidden.Attributes.Add("readOnly", "true");
                vip_name_hidden.Attributes.Add("onclick", "showhidden_name('vip_name_show','vip_name_hiddenshow');");
                //2.2显示隐藏手机号
                txtVip_tel.Enabled = true;
                //不允许修改
                txtVip_tel.Attributes.Add("readOnly", "true");
                txtVip_tel.Attributes.Add("onclick", "showhidden_name('vip_tel_hiddenshow','vip_tel_show');");
                //显示明文手机号文本框不允许修改
                vip_tel_hidden.Attributes.Add("readOnly", "true");
                vip_tel_hidden.Attributes.Add("onclick", "showhidden_name('vip_tel_show','vip_tel_hiddenshow');");
            }
            #endregion
        }
    }

    /// <summary>
    /// 清空界面数据
    /// </summary>
    private void ClearUI()
    {
        // Resets every card field so data from an earlier card does not stay on screen after a
        // failed lookup or missing settings; the hidden rule value returns to "0|0".
        this.use_accnum.Text = "";
        this.res_amt.Text = "0";
        this.txtFlow_no.Text = "";
        this.txtCard_id.Text = "";
        this.txtBranch_no.Text = "";
        this.txtOper_id.Text = "";
        this.txtCon_date.Text = "";
        this.txtCard_type.Text = "";
        this.txtVip_name.Text = "";
        this.txtVip_tel.Text = "";
        //隐藏规则增加字段
        this.vip_name_hidden.Text = "";
        this.vip_tel_hidden.Text = "";
        this.txtCard_status.Text = "";
        this.txtRem_acc.Text = "";
        this.txtRem_amt.Text = "";

        this.hidAcc2Amt.Text = "0|0";
    }
    /// <summary>
    /// 向客户端写入会员卡的相关信息
    /// </summary>
    /// <param name="model"></param>
    private void ShowDataToUI(EVMETOR.ISHOP4.MODEL.t_rm_vip_info model, string flow_no)
    {
        // The masked name and phone go into the visible boxes and the plain values into the hidden
        // ones, matching the toggle wired up in Page_Load.
        this.txtCard_id.Text = model.card_id;
        this.txtVip_name.Text = model.vip_name;//显示密文添加到明文中
        this.txtVip_tel.Text = model.vip_tel;//显示密文添加到明文中
        this.txtCard_type.Text = model.Type_Name;
        //隐藏字段
        this.vip_name_hidden.Text = model.vip_name_hidden;//显示明文添加到隐藏中
        this.vip_tel_hidden.Text = model.vip_tel_hidden;//显示明文添加到隐藏中
        // card_status is text on the model and is parsed to a short before the cast to CardStatus;
        // any value outside the four listed cases shows as invalid.
        switch ((EVMETOR.Common.CardStatus)Convert.ToInt16(model.card_status))
        {
            case EVMETOR.Common.CardStatus.CardNormal:
                this.txtCard_status.Text = "正常";
                break;
            case EVMETOR.Common.CardStatus.CardLost:
                this.txtCard_status.Text = "挂失";
                break;
            case EVMETOR.Common.CardStatus.CardInvalid:
                this.txtCard_status.Text = "作废";
                break;
            case EVMETOR.Common.CardStatus.BlackListCard:
                this.txtCard_status.Text = "黑名单";
                break;
            default:
                this.txtCard_status.Text = "无效";
                break;
        }
        decimal amount = new decimal(0);
        // The stored balance is encrypted; Decrypt yields the plain decimal shown later in
        // txtRem_amt.
        amount = _objVipInfoBll.Decrypt(model.residual_amt);

        // A current-points value of exactly zero blanks the points box and shows zero; a null
        // now_acc_num takes the else branch and proposes the full available points.
        if (model.now_acc_num != null && model.now_acc_num == 0)
        {
            //当前积分余额为0,则不显示
            this.use_accnum.Text = "";
            this.res_amt.Text = PubClass.FormatAmount(0);
        }
        else
        {
            //使用积分=累计积分-扣减积分
            this.use_accnum.Text = PubClass.FormatAmount((model.acc_num - model.dec_num));
            // The first row's vip_acc and vip_amt from this query end up in hidAcc2Amt, or 0|0
            // when it returns no rows.
            DataTable dt = _objVipSaveSetBll.GetMaxVipAcc2SavAmt(this.use_accnum.Text);
            decimal vip_amt = 0;
            decimal vip_acc = 0;
            if (dt != null && dt.Rows.Count > 0)
            {
                vip_acc = SIString.TryDec(dt.Rows[0]["vip_acc"].ToString(), 0);
                vip_amt = SIString.TryDec(dt.Rows[0]["vip_amt"].ToString(), 0);
            }
            DataTable rules = _objVipSaveSetBll.GetAcctoAmtList(); 
            // parseAcc2Amt keys its result by the parsed decimal, so the text is parsed again with
            // TryDec for the lookup; a proposal of zero or less is skipped there and falls back to
            // a formatted zero.
            var res_amt_dic = parseAcc2Amt(rules, new List<string>(){this.use_accnum.Text});
            string resAmtText;
            this.res_amt.Text = res_amt_dic.TryGetValue(SIString.TryDec(this.use_accnum.Text, 0), out resAmtText) ? resAmtText : PubClass.FormatAmount(0);
            this.hidAcc2Amt.Text = vip_acc + "|" + vip_amt;
        }

        this.txtBranch_no.Text = model.branch_no;
        this.txtOper_id.Text = model.OperName;
        // The conversion date shown is the server's current date, not a date taken from the card.
        this.txtCon_date.Text = DateTime.Now.ToString("yyyy-MM-dd");
        //增加当前会员可用积分
        this.txtRem_acc.Text = PubClass.FormatAmount(model.acc_num - model.dec_num);
        this.txtRem_amt.Text = PubClass.FormatAmount(amount);//余额明文
        // Empty after a plain lookup; holds the sheet number after a successful conversion.
        this.txtFlow_no.Text = flow_no;

    }

    /// <summary>
    /// 会员积分转储值页面积分获取储值金额：
    /// 根据填写的积分按多档兑换规则计算可兑换的储值金额
    /// </summary>
    /// <param name="vip_acc">填写的积分</param>
    /// <returns>可兑换的储值金额</returns>
    [AjaxMethod]
    public string UpdateAcc2AmtProp(string vip_acc)
    {
        // Rules are loaded on every call, so the browser gets amounts from the table as it stands
        // at that moment.
        DataTable dt = _objVipSaveSetBll.GetAcctoAmtList();

        var acc2Amts = parseAcc2Amt(dt, new List<string> { vip_acc });
        decimal vipAcc = SIString.TryDec(vip_acc, 0);
        // The lookup uses the same TryDec parse that parseAcc2Amt applied, so the key matches the
        // entry it built; the formatted text is converted back to a decimal before being returned.
        return Convert.ToDecimal(acc2Amts[vipAcc]).ToString();

    }

    /// <summary>
    /// 积分转储值页面中积分文本框点击失去焦点事件
    /// </summary>
    /// <example>按积分的倍数换取储值，换取方式见：积分转储值中的填写参数,如果设置积分转储值中的积分为10.00则积分只能取10.00的倍数如：10，20等</example>
    /// <param name="vip_acc">文本框中输入的值</param>
    /// <returns>返回提示语 “已经开启了积分转储值必须按照指定积分的整数倍换取功能，本次使用积分值应该与储值业务中积分转储值中的积分构成倍数。比如：会员积分每 5 分可以换取储值金额 1 元。那么，本次使用积分应该是5的倍数如10,15,20等等。”</returns>
    [AjaxMethod]
    public string SwitchByAccMultiple(string vip_acc)
    {
        // The smallest rule sets the lower bound: with no rules, or with points below the smallest
        // vip_acc, the same message is returned; points equal to that vip_acc pass.
        DataTable dtMinObj = _objVipSaveSetBll.GetMinVipAcc2SavAmt();
        if (dtMinObj == null || dtMinObj.Rows.Count <= 0)
        {
            return "本次使用积分值应该大于储值业务中积分转储值中的积分值。";
        }
        decimal minVipAcc = SIString.TryDec(dtMinObj.Rows[0]["vip_acc"].ToString(), 0);
        decimal vipAcc = SIString.TryDec(vip_acc, 0);
        if (vipAcc < minVipAcc)
        {
            return "本次使用积分值应该大于储值业务中积分转储值中的积分值。";
        }
        DataTable rules = _objVipSaveSetBll.GetAcctoAmtList();
        bool isNum = true;
        // The amount is discarded; the recursion runs only to set isNum. Example with rules 5→1
        // and 100→30: 205 points keep isNum true (2×100 + 1×5), while 212 leaves 2 points
        // uncovered and sets it false.
        getAmtRecursion(0, vipAcc, rules, ref isNum);
        if (!isNum)
        {
            return "已经开启了积分转储值必须按照指定积分的整数倍换取功能，本次使用积分值应该与储值业务中积分转储值中的积分构成倍数。比如：会员积分每 5 分可以换取储值金额 1 元。那么，本次使用积分应该是5的倍数如10,15,20等等。";
        }
        // An empty string tells the caller the points are acceptable.
        return "";
    }

    /// <summary>
    /// 使用积分兑换储值余额弹出提示页面加载时判断是否换取储值储值前台调用获取服务端信息
    /// </summary>
    /// <returns>boolean 类型</returns>
    /// <list>
    /// <item>false 没有设置积分转储值相关参数</item>
    /// <item>true  有设置积分转储值相关参数</item>
    /// </list>
    [AjaxMethod]
    public bool HasVipAcc2SaveAmtSetting()
    {
        // Lets the client check for rule settings before the conversion prompt; both buttons
        // repeat the same check on the server.
        return _objVipSaveSetBll.HasVipAcc2SaveAmtSetting();
    }

    /// <summary>
    /// Looks up the typed card ID and, if the card qualifies, shows it with a proposed points
    /// amount; an unknown ID opens the member picker instead, passing the client IDs of btnQ,
    /// cardid and btnZero and the typed text in the URL.
    /// </summary>
    protected void btnQ_Click(object sender, EventArgs e)
    {
        //需求：当进入会员转储值业务界面，
        // 无有效会员卡弹出选择对话框，有有效的会员卡直接显示会员相关信息
        if (!this._objVipSaveSetBll.HasVipAcc2SaveAmtSetting())
        {
            //alert提示没有添加积分转储值的一些参数
            BasePage.RegisterJs2("SHOW", "alert('请先在[会员管理]->[储值业务]中设置积分转储值相关参数！')", this.Page);
            cardid.Focus();
            ClearUI();
            return;
        }
        string card_id = cardid.Text.Trim();
        if (!string.IsNullOrEmpty(card_id))
        {
            EVMETOR.ISHOP4.MODEL.t_rm_vip_info objModel;
            //传参
                var dic = new Dictionary<string, string>();
                dic.Add("card_id", card_id.Trim());
                // The login context (area operator, branch, trade type, operator, sale flags) goes
                // along with the card ID; btnConvert_Click builds the same set, so lookup and
                // conversion resolve the card under the same scope.
                dic.Add("isAreaLogin", GVar.IsAreaOper.ToString());
                dic.Add("vipManageByArea", this.VipManageByArea);
                dic.Add("isVipOnly", GVar.IsVipOnly);
                dic.Add("currentBranchTradeType", GVar.TradeType);
                dic.Add("loginBranchNo", GVar.LoginBranchNo);
                dic.Add("areaNo", GVar.CBranchAearNo);
                dic.Add("oper_id", GVar.OperId);
                dic.Add("sale_flag", GVar.Sale_flag.ToString());
                dic.Add("sale_id", GVar.Sale_id);
                objModel = this._objVipInfoBll.GetVipInfo(dic); 
            
            if (objModel != null)
            {
                #region[会员信息判断]

                // Checks run in order and stop at the first failure, leaving fields shown earlier
                // untouched; a card needs a type name and both AccingFlag and SavingFlag equal to
                // "1".
                if (string.IsNullOrEmpty(objModel.Type_Name))
                {
                    BasePage.RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", Page);
                    cardid.Focus();
                    return;
                }
                if (objModel.AccingFlag != "1")
                {
                    BasePage.RegisterJs2("SHOW", "alert('此卡不是积分卡！')", Page);
                    cardid.Focus();
                    return;
                }
                if (objModel.SavingFlag != "1")
                {
                    BasePage.RegisterJs2("SHOW", "alert('此卡不是储值卡！')", Page);
                    cardid.Focus();
                    return;
                }

                #endregion
                // An empty flow number marks that no conversion has happened yet for the card on
                // screen.
                ShowDataToUI(objModel, "");
                objModel =null;
                use_accnum.Focus();

            }
            else
            {
                //会员查询优化处理
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>PopWindow('../../CommonPage/VipSelect.aspx?HidButtonID=" + this.btnQ.ClientID + "&txtShow=" + this.cardid.ClientID + "&txtNO=" + this.cardid.ClientID + "&txtName=&txtQuery=" + card_id + "&zero=" + this.btnZero.ClientID + "','dialogHeight=452px;dialogWidth=581px;title=会员选择;center=yes; scroll=no; resizable=no; status=no','')</script>", false);
                cardid.Focus();
                ClearUI();
            }
        }
        else
        {
            cardid.Focus();
            BasePage.RegisterJs2("SHOW2", "alert('请输入会员ID！')", Page);
            return;
        }
    }

    /// <summary>
    /// 积分转储值，也就是储值余额按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnConvert_Click(object sender, EventArgs e)
    {
        // Only the card ID and the typed points come from the form; the card itself is reloaded
        // from the database and checked again before any balance change.
        if (!this._objVipSaveSetBll.HasVipAcc2SaveAmtSetting())
        {
            //alert提示没有添加积分转储值的一些参数
            BasePage.RegisterJs2("SHOW", "alert('请先在[会员管理]->[储值业务]中设置积分转储值相关参数！')", this.Page);
            cardid.Focus();
            ClearUI();
            return;
        }
        if (use_accnum.Text.Trim() == "")
        {
            BasePage.RegisterJs2("SHOW", "alert('本次使用积分不能为空，请重新输入！')", Page);
            use_accnum.Focus();
            return;
        }
        decimal dec_num;
        // Rejects text that is not a decimal and any value of zero or less, such as "abc", "0" or
        // "-5".
        if (!decimal.TryParse(use_accnum.Text.Trim(), out dec_num) || dec_num <= 0)
        {
            BasePage.RegisterJs2("SHOW", "alert('本次使用积分必须为大于零的数字，请重新输入！')", Page);
            use_accnum.Focus();
            return;
        }
        bool result = false;

        //按多档兑换规则计算本次使用积分可兑换的储值金额
        DataTable acc2AmtRules = _objVipSaveSetBll.GetAcctoAmtList();
        // The amount comes from the rule table, not from res_amt on the form; dec_num.ToString()
        // parses back through TryDec to the same key.
        var acc2Amts = parseAcc2Amt(acc2AmtRules, new List<string> { dec_num.ToString() });
        string amtText;
        decimal _AmountA = acc2Amts.TryGetValue(dec_num, out amtText) ? Convert.ToDecimal(amtText) : 0;
        bool isAreaLogin = GVar.IsAreaOper;//当前操作账号是否区域账号
        string areaNo = GVar.CBranchAearNo;//当前登录的区域编码

        //积分转储值时从数据库重新加载该卡相关信息进行判断
        var dic = new Dictionary<string, string>();
        dic.Add("card_id", cardid.Text.Trim());
        dic.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dic.Add("vipManageByArea", this.VipManageByArea);
        dic.Add("isVipOnly", GVar.IsVipOnly);
        dic.Add("currentBranchTradeType", GVar.TradeType);
        dic.Add("loginBranchNo", GVar.LoginBranchNo);
        dic.Add("areaNo", GVar.CBranchAearNo);
        dic.Add("oper_id", GVar.OperId);
        dic.Add("sale_flag", GVar.Sale_flag.ToString());
        dic.Add("sale_id", GVar.Sale_id);
        EVMETOR.ISHOP4.MODEL.t_rm_vip_info model = this._objVipInfoBll.GetVipInfo(dic);
        if (model != null)
        {
            #region[会员信息判断]

            if (string.IsNullOrEmpty(model.Type_Name))
            {
                BasePage.RegisterJs2("SHOW", "alert('此卡卡类别不存在！')", Page);
                cardid.Focus();
                return;
            }
            if (model.AccingFlag != "1")
            {
                BasePage.RegisterJs2("SHOW", "alert('此卡不是积分卡！')", Page);
                cardid.Focus();
                return;
            }
            if (model.SavingFlag != "1")
            {
                BasePage.RegisterJs2("SHOW", "alert('此卡不是储值卡！')", Page);
                cardid.Focus();
                return;
            }

            //有效积分=累计积分-扣减积分
            decimal AvailableNum = 0;
            // When acc_num or dec_num is null the nullable difference prints as empty text,
            // TryParse fails and AvailableNum stays 0, so the card is refused as having no points.
            decimal.TryParse((model.acc_num - model.dec_num).ToString(), out AvailableNum);
            if (AvailableNum <= 0)
            {
                BasePage.RegisterJs2("SHOW", string.Format("alert('此卡当前积分为[{0}]，不能进行积分转储值操作！')", AvailableNum.ToString("#0.00")), Page);
                cardid.Focus();
                return;
            }

            // Example: acc_num 300 and dec_num 100 leave 200 available; asking for 250 gives -50
            // and is refused, while 200 passes.
            if (((model.acc_num ?? 0) - (model.dec_num ?? 0) - dec_num) < 0)
            {
                BasePage.RegisterJs2("SHOW6", "alert('当前会员卡剩余积分为[" + PubClass.FormatAmount((model.acc_num ?? 0) - (model.dec_num ?? 0)) + "]，不足本次转换，请重新输入转换的积分！')", Page);
                use_accnum.Focus();
                return;
            }
            // Only status "0" may convert, and both the stored-value date window and the points
            // date window must contain the current time.
            if (model.card_status != "0")
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡状态不正常，不允许进行积分转储值操作！')", Page);
                cardid.Focus();
                return;
            }
            if (model.use_num <= 0)
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡限用次数小于或等于零，不允许进行积分转储值操作！')", Page);
                cardid.Focus();
                return;
            }
            if (model.sav_start_date > DateTime.Now || model.sav_end_date < DateTime.Now)
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡已过期！')", Page);
                cardid.Focus();
                return;
            }
            if (model.vip_start_date > DateTime.Now || model.vip_end_date < DateTime.Now)
            {
                BasePage.RegisterJs2("SHOW6", "alert('会员卡积分已过期！')", Page);
                cardid.Focus();
                return;
            }
            #endregion
            
            #region[按区域插入]
            //区域登录
            if (isAreaLogin && !_objBranchBll.ExistBranchArear(areaNo, "0000") && GVar.LoginBranchNo.Trim().Equals("0000")) 
            {
                // Reached when an area operator is logged in at branch 0000 and ExistBranchArear
                // reports that the area does not contain 0000.
                BasePage.RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", Page);
                return;
            }
            #endregion

            //将输入的金额进行换算,加密余额
            decimal intAmount = _objVipInfoBll.Decrypt(model.residual_amt) + _AmountA;
            // New balance = decrypted old balance + converted amount, encrypted again before it
            // goes on the model; for example 50.00 + 62.40 gives 112.40.
            string encryAmount = _objVipInfoBll.Encrypt(intAmount.ToString());
            model.residual_amt = encryAmount;
            model.save_amt = _AmountA;
            // Order matters: now_acc_num uses the card's cumulative dec_num before the next line
            // overwrites dec_num with this conversion's points. Example: 300 - 100 - 200 = 0
            // points left, then dec_num becomes 200.
            model.now_acc_num = (model.acc_num - model.dec_num - dec_num);//（新增-消费-退货-使用积分）
            model.dec_num = dec_num;
            // Set before GetSheetNo, which takes this branch for the new flow number.
            model.branch_no = GVar.LoginBranchNo;//会员在哪个商店登录积分转储值，就从哪个商店开卡
            model.oper_id = GVar.OperId;
            model.vip_date = DateTime.Now;
            string flow_no;
            //因为需要调用该方法生成存储过程中需要的流水号
            flow_no = EVMETOR.ISHOP4.BLL.CommonBLL.GetSheetNo("PT", model.branch_no);
            model.memo = "积分转储值";
            string msg = "";

            // msg is passed by ref, and its content after the call goes into the failure alert.
            result = _objVipInfoBll.ScoreToSaveAmt(model, flow_no, GVar.OperGuid, ref msg);
            if (result == true)
            {
                this.res_amt.Text = "0";
                this.use_accnum.Text = "0";
                var dictionaryGetVipInfo = new Dictionary<string, string>();
                dictionaryGetVipInfo.Add("card_id", model.card_id);
                dictionaryGetVipInfo.Add("isAreaLogin", GVar.IsAreaOper.ToString());
                dictionaryGetVipInfo.Add("vipManageByArea", this.VipManageByArea);
                dictionaryGetVipInfo.Add("isVipOnly", GVar.IsVipOnly);
                dictionaryGetVipInfo.Add("currentBranchTradeType", GVar.TradeType);
                dictionaryGetVipInfo.Add("loginBranchNo", GVar.LoginBranchNo);
                dictionaryGetVipInfo.Add("areaNo", GVar.CBranchAearNo);
                dictionaryGetVipInfo.Add("oper_id", GVar.OperId);
                dictionaryGetVipInfo.Add("sale_flag", GVar.Sale_flag.ToString());
                dictionaryGetVipInfo.Add("sale_id", GVar.Sale_id);
                // After success the card is read back with the same context, so the screen shows
                // stored totals rather than values computed here; ShowDataToUI then replaces the
                // zeroed points and amount boxes.
                model = this._objVipInfoBll.GetVipInfo(dictionaryGetVipInfo);
                ShowDataToUI(model, flow_no);//刷新界面
                BasePage.RegisterJs2("SHOW6", "alert('积分转储值成功！')", Page);
                return;
            }
            else
            {
                BasePage.RegisterJs2("SHOW6", string.Format("alert('积分转储值失败：{0}')", msg), Page);
                return;
            }
        }
        else
        {
            cardid.Focus();
            ClearUI();
            BasePage.RegisterJs2("SHOW7", "alert('当前卡号无效！')", Page);
            return;
        }
    }
    /// <summary>
    /// 未查询到有效会员
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    // 根据帐号未查到会员弹出会员选择窗口提示
    protected void btnZero_Click(object sender, EventArgs e)
    {
        // Raised through btnZero, whose client ID the member picker receives in btnQ_Click.
        BasePage.Alert("未查询到有效会员", this.Page);
    }

    /// <summary>
    /// 计算积分对应储值,当前指定积分转换的储值
    /// key是积分account, value 金额字符串
    /// </summary>
    /// <param name="rules"></param>
    /// <param name="accs"></param>
    /// <returns></returns>
    private Dictionary<decimal, string> parseAcc2Amt(DataTable rules, List<string> accs)
    {
        // Each entry is parsed with TryDec; zero, negative or unparsable text is skipped, and a
        // repeated value is priced once, so the result may have fewer keys than inputs.
        var accAmts = new Dictionary<decimal, string>();
        foreach (var a in accs)
        {
            var acc = SIString.TryDec(a, 0);
            if (acc <= 0)
            {
                continue;
            }
            if (accAmts.ContainsKey(acc))
            {
                continue;
            }
            var isAccNum = true;
            // Each entry gets a fresh isAccNum whose outcome is dropped; only the amount is kept,
            // formatted by FormatAmount.
            var amt = getAmtRecursion(0, acc, rules, ref isAccNum);
            accAmts.Add(acc, PubClass.FormatAmount(amt));
        }

        return accAmts;
    }

    /// <summary>
    /// 计算积分账号会员需要转换的储值金额
    /// 迭代函数.迭代原理：计算兑换 = 当前兑换 + 下一位置兑换,直到下一位置为空.
    /// </summary>
    /// <param name="vipamt">当前计算的储值</param>
    /// <param name="remainacc">剩余没计算的积分</param>
    /// <param name="rules">兑换储值规则</param>
    /// <param name="isNum">是否以配置的积分整数倍数</param>
    /// <returns>decimal 积分可兑换的储值</returns>
    private decimal getAmtRecursion(decimal vipamt, decimal remainacc, DataTable rules, ref bool isNum)
    {
        #region 校验是否可以继续兑换
        //退出迭代条件
        if (remainacc <= 0)//剩余积分可兑换储值小于等于0
        {
            // Greedy tiered pricing: each step takes the largest rule whose vip_acc fits, uses it
            // as many whole times as possible, then recurses on the leftover with smaller rules; a
            // leftover below the smallest rule is priced pro rata at that rule's rate.
            return vipamt;
        }
        // An empty rule table returns the amount reached so far, which is 0 on the first call.
        if (rules.Rows.Count <= 0)
        {
            return vipamt;
        }
        //获取[兑换规则中符合条件的积分 <= 剩余积分 ]的积分行集合并按积分排序
        DataRow[] correspondRow = rules.Select(" vip_acc<=" + remainacc, "vip_acc desc", DataViewRowState.CurrentRows);//<=
        //如果所有积分大于剩余积分
        if (correspondRow.Length <= 0)
        {
            isNum = false;
            // No tier fits: the smallest rule's rate prices the remainder proportionally, e.g. 2
            // points left with a 5→1 rule add 1 × 2 / 5 = 0.4, and isNum turns false because
            // points remain outside whole tiers.
            var dt = rules.Select(" vip_acc=min(vip_acc)", "vip_acc desc", DataViewRowState.CurrentRows).CopyToDataTable();
            if (dt != null && dt.Rows.Count > 0)
            {
                var lastVipAcc = SIString.TryDec(dt.Rows[0]["vip_acc"].ToString(), 0);
                var lastVipAmt = SIString.TryDec(dt.Rows[0]["vip_amt"].ToString(), 0);
                if (lastVipAcc > 0)
                {
                    return vipamt + lastVipAmt * remainacc/lastVipAcc;
                }
            }
        }
        #endregion
        //如果未到退出,以下才计算一个兑换储值
        //获取符合规则的行的积分和储值
        decimal vip_acc = SIString.TryDec(correspondRow[0]["vip_acc"].ToString(), 0);
        // The filter sorts by vip_acc descending, so row 0 is the largest tier not exceeding
        // remainacc.
        decimal vip_amt = SIString.TryDec(correspondRow[0]["vip_amt"].ToString(), 0);

        //根据第一个积分兑换储值是否整除余积分
        if (correspondRow.Length == 1 && (remainacc % vip_acc) != 0)
        {
            // With only one fitting tier, a non-zero remainder means the points are not a whole
            // multiple of it; with several fitting tiers the deeper calls check the leftover.
            isNum = false;
        }

        //计算兑换倍数
        decimal vip_multiple = Math.Floor(remainacc / vip_acc);
        //计算兑换储值总额
        vipamt += vip_amt * vip_multiple;
        //减去此次兑换，计算剩下需要兑换的积分
        remainacc -= vip_acc * vip_multiple;

        //如果满足当前兑换的区间有多个,删除第一个当前积分兑换方式,进行下一个迭代
        if (correspondRow.Length > 1)
        {
            // With several fitting tiers the table narrows to those rows minus the largest, so
            // later calls never reuse a tier already applied; with one tier the table is kept and
            // the next call either ends on zero points or finds no fitting row.
            rules = correspondRow.CopyToDataTable();
            // Example: 212 points with tiers 100→30 and 5→1: floor(212/100) = 2 gives 60 and
            // leaves 12; then 12 with 5→1 adds 2 (62) and leaves 2; the last 2 add 0.4, giving
            // 62.4.
            rules.Rows.RemoveAt(0);
        }

        //迭代衰退
        return getAmtRecursion(vipamt, remainacc, rules, ref isNum);
    }


}
