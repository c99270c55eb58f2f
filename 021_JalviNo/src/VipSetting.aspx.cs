/*
 * Backs an ASP.NET Web Forms page that shows and edits member (VIP) settings, each stored as text
 * under a key through one SettingConverter built over a fixed key list. On the first load,
 * showData reads each key and fills radio pairs, text boxes and drop-downs. Most switches hold "1"
 * or "0", and a few values are composite: price/level/discount, "0" or "1/count", and "0" or
 * "1/name". btnSave_Click reads the controls back, sets each value and writes a log entry per key,
 * validates the annual-card count and the custom names, pushes those names to code types, and then
 * calls SaveSystemValues, whose result decides the alert. SetDefault writes fixed values for part
 * of the keys, saves, and reruns showData, while Page_Load and the CheckedChanged handlers hide
 * rows and keep dependent controls enabled, cleared or mutually exclusive.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;
using JalviNo.CalteNo.Domain;

/// <summary>
/// 会员业务设置
/// </summary>
public class ProCode_Vip_VipSetting : BasePage
{
    /// <summary>
    /// These three constants go unchanged into every GetOperLog call made through WriteOperLog, so
    /// every log row from this page carries the same module text, operation type "U" and table
    /// name.
    /// </summary>
    private const string ModuleName = "会员业务设置";
    private const string OperType = "U";
    private const string LogTable = "t_rm_vip_reference";

    /// <summary>
    /// Public so the page markup can read it. It is set to true only when the TradeVersions setting
    /// trims to "2"; otherwise it keeps the default false for the request.
    /// </summary>
    public bool isMom;

    protected RadioButton rdo3;
    protected RadioButton rdo3_2;
    protected RadioButton rdo5;
    protected RadioButton rdo5_2;
    protected RadioButton rdoScorePwdY;
    protected RadioButton rdoScorePwdN;
    protected RadioButton rdoPayPwdY;
    protected RadioButton rdoPayPwdN;
    protected RadioButton rdo7;
    protected RadioButton rdo7_2;
    protected RadioButton rdo8;
    protected RadioButton rdo8_2;
    protected TextBox txtVipBrith;
    protected TextBox txtPreProduction;
    protected TextBox txtBabyBrith;
    protected TextBox txtVipValidDay;
    protected TextBox txtSaveValidDay;
    protected RadioButton rdo9;
    protected RadioButton rdo9_2;
    protected RadioButton rdoSocialY;
    protected RadioButton rdoSocialN;
    protected RadioButton rdo10Y;
    protected RadioButton rdo10N;
    protected RadioButton rdoOtherBranchQtyY;
    protected RadioButton rdoOtherBranchQtyN;
    protected RadioButton rdoSetCardBranchY;
    protected RadioButton rdoSetCardBranchN;
    protected RadioButton rdoModifyBranchToWXY;
    protected RadioButton rdoModifyBranchToWXN;
    protected RadioButton rdoSetCardOperY;
    protected RadioButton rdoSetCardOperN;
    protected RadioButton rdoSetReferrerIdY;
    protected RadioButton rdoSetReferrerIdN;
    protected TextBox txtTSDays;
    protected RadioButton rdoPosNoticeGiftY;
    protected RadioButton rdoPosNoticeGiftN;
    protected DropDownList ddlVipPrice;
    protected DropDownList ddlVipType;
    protected TextBox txtVipZK;
    protected RadioButton rdoVipPayY;
    protected RadioButton rdoVipPayN;
    protected TextBox txtVipAcc;
    protected TextBox txtVipRMB;
    protected TextBox txtSavPay;
    protected TextBox txtSavRMB;
    protected HtmlTableRow IdeqTelShow;
    protected RadioButton rdoIdeqTelY;
    protected RadioButton rdoIdeqTelN;
    protected HtmlTableRow trQuickMakeCard;
    protected RadioButton rdoQuickMakeCardY;
    protected RadioButton rdoQuickMakeCardN;
    protected HtmlTableRow trAfterSuccessSavAlert;
    protected RadioButton rdoAftSuccessSavAlertY;
    protected RadioButton rdoAftSuccessSavAlertN;
    protected HtmlTableRow SpePrice;
    protected RadioButton rdoSpePriceY;
    protected RadioButton rdoSpePriceN;
    protected RadioButton rdoAutoVipSaleJCY;
    protected RadioButton rdoAutoVipSaleJCN;
    protected RadioButton rdoVipJiCiPwdY;
    protected RadioButton rdoVipJiCiPwdN;
    protected RadioButton rdoVipJiCiConPwdY;
    protected RadioButton rdoVipJiCiConPwdN;
    protected RadioButton rdoStoredDiscountY;
    protected RadioButton rdoStoredDiscountN;
    protected HtmlTableRow DegreeShow;
    protected RadioButton yearDegreeY;
    protected RadioButton yearDegreeN;
    protected TextBox yearDegreeNum;
    protected RadioButton rdoScoreDhPwdY;
    protected RadioButton rdoScoreDhPwdN;
    protected RadioButton rdoNeedYfInfoInVipInfoY;
    protected RadioButton rdoNeedYfInfoInVipInfoN;
    protected RadioButton rdoVipTelNotNull_Y;
    protected RadioButton rdoVipTelNotNull_N;
    protected RadioButton rdoShowWxVip_Y;
    protected RadioButton rdoShowWxVip_N;
    protected RadioButton rdoShowOtherAreaMsgY;
    protected RadioButton rdoShowOtherAreaMsgN;
    protected HtmlTableRow tr1;
    protected RadioButton rdoJSFY;
    protected RadioButton rdoJSFN;
    protected RadioButton radoVipSaleRebate_Y;
    protected RadioButton radoVipSaleRebate_N;
    protected RadioButton rdoValidateM1Y;
    protected RadioButton rdoValidateM1N;
    protected RadioButton rdoVipDefaultBranchY;
    protected RadioButton rdoVipDefaultBranchN;
    protected RadioButton rboModifyVIPCheck_Y;
    protected RadioButton rboModifyVIPCheck_N;
    protected CheckBox chkVIP;
    protected RadioButton rdoRegisterUseRealBranch_Y;
    protected RadioButton rdoRegisterUseRealBranch_N;
    protected RadioButton rdoPlusAutoUpgrade_Y;
    protected RadioButton rdoPlusAutoUpgrade_N;
    protected RadioButton rdoPlusAutoDowngrade_Y;
    protected RadioButton rdoPlusAutoDowngrade_N;
    protected RadioButton rdoWxSetReferrer_Y;
    protected RadioButton rdoWxSetReferrer_N;
    protected RadioButton rdoVipWxdTips_Y;
    protected RadioButton rdoVipWxdTips_N;
    protected RadioButton rdoVipBirNotNull_Y;
    protected RadioButton rdoVipBirNotNull_N;
    protected HtmlTableRow trPlusDjFlag;
    protected RadioButton rdoPlusDjFlagY;
    protected RadioButton rdoPlusDjFlagN;
    protected HtmlTableRow trPlusJfFlag;
    protected RadioButton rdoPlusJfFlagY;
    protected RadioButton rdoPlusJfFlagN;
    protected RadioButton rdoPlusStopHasRightY;
    protected RadioButton rdoPlusStopHasRightN;
    protected HtmlTableRow trVipUseSpecSav;
    protected RadioButton rdoVipUseSpecSavY;
    protected RadioButton rdoVipUseSpecSavN;
    protected RadioButton rdoVipChooseSaleManY;
    protected RadioButton rdoVipChooseSaleManN;
    protected RadioButton rdoSetVipLevelAreaY;
    protected RadioButton rdoSetVipLevelAreaN;
    protected RadioButton rdoSetVipBranchGroupY;
    protected RadioButton rdoSetVipBranchGroupN;
    protected HtmlTableRow trBranchQuery;
    protected RadioButton rdoBranchQueryY;
    protected RadioButton rdoBranchQueryN;
    protected RadioButton rdoVipNo;
    protected RadioButton rdoVipNo_2;
    protected RadioButton rdoVipName;
    protected RadioButton rdoVipName_2;
    protected RadioButton rdoVipType;
    protected RadioButton rdoVipType_2;
    protected RadioButton rdoVipCurPoints;
    protected RadioButton rdoVipCurPoints_2;
    protected RadioButton rdoVipConsumePoints;
    protected RadioButton rdoVipConsumePoints_2;
    protected RadioButton rdoVipReprint;
    protected RadioButton rdoVipReprint_2;
    protected RadioButton rdoVipVipUseNum;
    protected RadioButton rdoVipVipUseNum_2;
    protected RadioButton rdoVipValiadDate;
    protected RadioButton rdoVipValiadDate_2;
    protected RadioButton rdoVipAddress;
    protected RadioButton rdoVipAddress_2;
    protected RadioButton rdoVipDetailAddress;
    protected RadioButton rdoVipDetailAddress_2;
    protected RadioButton rdoVipTel;
    protected RadioButton rdoVipTel_2;
    protected RadioButton rdoPosDepositPrintMobileY;
    protected RadioButton rdoPosDepositPrintMobileN;
    protected RadioButton rdoPosPrintVipMemo_Y;
    protected RadioButton rdoPosPrintVipMemo_N;
    protected RadioButton rdoPosPrintVipJC_Y;
    protected RadioButton rdoPosPrintVipJC_N;
    protected RadioButton rdoPosPrintVipQH_Y;
    protected RadioButton rdoPosPrintVipQH_N;
    protected RadioButton rdoPosPrintPickSumY;
    protected RadioButton rdoPosPrintPickSumN;
    protected RadioButton rdoPosPrintItemNoPickSumY;
    protected RadioButton rdoPosPrintItemNoPickSumN;
    protected RadioButton rdoPosPrintPlusPrice_Y;
    protected RadioButton rdoPosPrintPlusPrice_N;
    protected RadioButton rdoPosPrintPlusQRCode_Y;
    protected RadioButton rdoPosPrintPlusQRCode_N;
    protected CheckBox ckbPrintPlus;
    protected RadioButton rdoPosPrintPresalePrice_Y;
    protected RadioButton rdoPosPrintPresalePrice_N;
    protected RadioButton rdoPro1Y;
    protected RadioButton rdoPro1N;
    protected TextBox txtTypeName1;
    protected RadioButton rdoPro2Y;
    protected RadioButton rdoPro2N;
    protected TextBox txtTypeName2;
    protected RadioButton rdoPro3Y;
    protected RadioButton rdoPro3N;
    protected TextBox txtTypeName3;
    protected RadioButton rdoPro4Y;
    protected RadioButton rdoPro4N;
    protected TextBox txtTypeName4;
    protected RadioButton rdoPro5Y;
    protected RadioButton rdoPro5N;
    protected TextBox txtTypeName5;
    protected RadioButton rdoPro6Y;
    protected RadioButton rdoPro6N;
    protected TextBox txtTypeName6;
    protected RadioButton rdoPro7Y;
    protected RadioButton rdoPro7N;
    protected TextBox txtTypeName7;
    protected RadioButton rdoPro8Y;
    protected RadioButton rdoPro8N;
    protected TextBox txtTypeName8;
    protected RadioButton rdoPro9Y;
    protected RadioButton rdoPro9N;
    protected TextBox txtTypeName9;
    protected RadioButton rdoPro10Y;
    protected RadioButton rdoPro10N;
    protected TextBox txtTypeName10;
    protected RadioButton rdoDate1Y;
    protected RadioButton rdoDate1N;
    protected TextBox txtDateName1;
    protected RadioButton rdoDate2Y;
    protected RadioButton rdoDate2N;
    protected TextBox txtDateName2;
    protected RadioButton rdoDate3Y;
    protected RadioButton rdoDate3N;
    protected TextBox txtDateName3;
    protected Button btnSave;
    protected Button btnDefault;
    protected Button btnClose;

    /// <summary>
    /// A static list, built once and passed to the constructor of each SettingConverter this page
    /// creates, so every page instance builds its converter over the same key set.
    /// </summary>
    private static List<string> SysList = new List<string>()
    {
        "POS_VIPNO_VISIBLE", "POS_VIP_PASSWORD", "ISSCOREPWD", "POS_VIP_PAY_PASSWORD", "AUTO_VIP_PAY", "JF_CHANGE_ZERO",
        "VIP_BTHTIP_DAYS", "VIP_PRE_DAYS", "VIP_BABYBRITH_DAYS", "VIP_USEDAYS_TSDAYS", "POS_VIP_VALID_DAY", "POS_SAVE_VALID_DAY",
        "CAN_VIP_TEL_SAME", "CAN_VIP_SOCIAL_SAME", "CAN_VIP_CARD_CHANGE", "VIP_OTHERBRANCH_QTY", "VIP_MANAGE_BY_AREA", "VIPGROUP_FLAG",
        "VIP_NOTICE_GIFT", "VIP_CHANGE_BRANCH", "VIP_CHANGE_OPER", "MODIFY_BRANCH_TOWX", "VIP_CHANGE_REF", "VIPQUERY_FLAG",
        "POS_QHPWD", "VIP_BIRTHDAY_PRICE", "VIP_ACCPAY_TIP", "VIP_PAY_RMB", "VIP_PAY_ACC", "VIP_SAV_RMB", "VIP_SAV_SAV",
        "VIP_IDEQTEL", "QUICK_MAKECARD", "MC_SUCCESS_SAV_ALERT", "POS_VIP_JICI_PWD", "ANNUALCARD_FLAG", "SCORE_DH_PWD",
        "NEED_YF_IN_VIP", "POS_SHOW_NONEVIP_MSG", "MAKECARD_BYFACE", "VALIDATE_IC_PWD", "VIP_DEFAULT_BRANCH", "VIP_MODIFY_CHECK",
        "REG_USE_REALBRANCH", "PLUS_AUTO_VIP_TYPE", "WX_SET_REFERRER", "VIP_WXD_TIPS", "PLUS_DJ_FLAG", "PLUS_JF_FLAG",
        "PLUS_STOP_HAS_RIGHT", "VIP_SPECSAV_BRANCH", "POS_VIPNO_PRINT", "POS_VIPNAME_PRINT", "POS_VIPTYPE_PRINT", "POS_PRINT_JF_BC",
        "POS_VIP_CONSUME", "POS_VIP_REPRINT", "POS_VIP_USENUM", "POS_VIP_VALIDDATE", "POS_VIP_ADDRESS", "POS_VIP_DETAIL_ADDR",
        "POS_VIP_TEL", "MUST_VIP_TEL_IN", "DEPOSIT_PRINT_MOBILE", "VIP_SPE_PRICE", "AUTO_VIP_SALE_JC", "POS_PRINT_VIP_MEMO",
        "POS_PRINT_VIP_JC", "POS_PRINT_VIP_QH", "POS_PRINT_PLUSPRICE", "POS_PRINT_PLUSQRCODE", "POS_PLUS_NOLIMIT",
        "POS_PRINT_PRESALEPRICE", "POS_SHOW_WXVIP", "POSPRINT_PICKSUM", "MUST_VIP_BHD_IN", "ANNEX_PROPERTY1", "ANNEX_PROPERTY2",
        "ANNEX_PROPERTY3", "ANNEX_PROPERTY4", "ANNEX_PROPERTY5", "ANNEX_PROPERTY6", "ANNEX_PROPERTY7", "ANNEX_PROPERTY8",
        "ANNEX_PROPERTY9", "ANNEX_PROPERTY10", "VIP_SPEC_DATE1", "VIP_SPEC_DATE2", "VIP_SPEC_DATE3", "enable_stored_discount",
        "POSPRINT_PICKITEMSUM", "POS_VIP_JICI_CON_PWD", "VIP_SENDCARD_SALEMAN"
    };

    /// <summary>
    /// Used only by UpdateCodeType, which sends the custom property and special-date names and
    /// states to the code-type store.
    /// </summary>
    private BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();
    /// <summary>
    /// All reads, writes, log calls and the final SaveSystemValues go through this one instance.
    /// The SetSystemValue calls of a click and the save that follows therefore act on the same
    /// object.
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList);

    #region 自定义属性、特殊日期控件

    /// <summary>
    /// Each get builds a new array. Index i lines up with index i of PropertyNoButtons and
    /// PropertyNameBoxes and stands for property number i+1, i.e. key annex_property{i+1} and code
    /// type V{(i+1)%10}. The three arrays must keep the same order, because every loop pairs them
    /// by index.
    /// </summary>
    private RadioButton[] PropertyYesButtons
    {
        get { return new RadioButton[] { rdoPro1Y, rdoPro2Y, rdoPro3Y, rdoPro4Y, rdoPro5Y, rdoPro6Y, rdoPro7Y, rdoPro8Y, rdoPro9Y, rdoPro10Y }; }
    }

    private RadioButton[] PropertyNoButtons
    {
        get { return new RadioButton[] { rdoPro1N, rdoPro2N, rdoPro3N, rdoPro4N, rdoPro5N, rdoPro6N, rdoPro7N, rdoPro8N, rdoPro9N, rdoPro10N }; }
    }

    private TextBox[] PropertyNameBoxes
    {
        get { return new TextBox[] { txtTypeName1, txtTypeName2, txtTypeName3, txtTypeName4, txtTypeName5, txtTypeName6, txtTypeName7, txtTypeName8, txtTypeName9, txtTypeName10 }; }
    }

    /// <summary>
    /// Index i stands for special date i+1, i.e. key vip_spec_date{i+1} and code type d{i+1}. It
    /// pairs by index with DateNoButtons and DateNameBoxes.
    /// </summary>
    private RadioButton[] DateYesButtons
    {
        get { return new RadioButton[] { rdoDate1Y, rdoDate2Y, rdoDate3Y }; }
    }

    private RadioButton[] DateNoButtons
    {
        get { return new RadioButton[] { rdoDate1N, rdoDate2N, rdoDate3N }; }
    }

    private TextBox[] DateNameBoxes
    {
        get { return new TextBox[] { txtDateName1, txtDateName2, txtDateName3 }; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled from stored values only on the first request. On a postback the
        // posted control state is kept, so a save click reads what the user chose rather than what
        // was stored.
        if (!this.Page.IsPostBack)
        {
            showData();
        }
        // The version checks run on every request, postbacks included, because style changes are
        // not carried over by the code. For example, with "2" isMom becomes true and the
        // quick-card and after-save-alert rows are hidden, while the tel and annual-card rows stay
        // visible. With "A" it is the other way round.
        string tradeVersion = _settingConverter.GetSystemValue("TradeVersions");
        if (tradeVersion.Trim() == "2")
        {
            isMom = true;
        }
        else if (tradeVersion.Trim() == "A")
        {
            IdeqTelShow.Style["Display"] = "none";
        }
        if (tradeVersion.Trim() == "A")
        {
            DegreeShow.Style["Display"] = "none";
        }
        if (tradeVersion.Trim() != "A")
        {
            trQuickMakeCard.Style["Display"] = "none";
            trAfterSuccessSavAlert.Style["Display"] = "none";
        }
        // Registers a client script on every request that sizes the query area and the tree
        // container.
        BasePage.RegisterJs("SetDivHegith(2, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }

    /// <summary>
    /// 保存设置
    /// </summary>
    public void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Each SaveSwitch sets "1" when the named radio is checked and "0" otherwise, then
            // writes a log entry. For pairs like rdo3/rdo3_2 the first button is the one read.
            SaveSwitch("pos_vipno_visible", "前台会员号不可见", rdo3.Checked);
            SaveSwitch("pos_vip_password", "会员卡消费不需要输入密码", rdo5.Checked);
            SaveSwitch("IsScorePwd", "会员积分付款输入密码", rdoScorePwdY.Checked);
            SaveSwitch("pos_vip_pay_password", "前台储值卡付款输入密码", rdoPayPwdY.Checked);
            SaveSwitch("auto_vip_pay", "自动弹出积分付款窗口", rdo7.Checked);
            SaveSwitch("jf_change_zero", "允许0积分兑换礼品", rdo8.Checked);

            // Day and year fields go through SaveDays. A non-empty box is stored through its
            // decimal value, and an empty box stores an empty string.
            SaveDays("vip_bthtip_days", txtVipBrith, "允许0生日会员提醒包含天数：", "");
            SaveDays("vip_pre_days", txtPreProduction, "预产期提醒包含天数：", "");
            SaveDays("vip_babyBrith_days", txtBabyBrith, "宝宝生日提醒包含天数：", "");
            SaveDays("vip_usedays_tsdays", txtTSDays, "会员购买商品后预计", "天内将使用完时进行提示");
            SaveDays("pos_vip_valid_day", txtVipValidDay, "积分默认有效期：", "年");
            SaveDays("pos_save_valid_day", txtSaveValidDay, "储值默认有效期：", "年");

            SaveSwitch("can_vip_tel_same", "会员手机号不允许重复", rdo9.Checked);
            SaveSwitch("can_vip_social_same", "会员其它ID号不允许重复", rdoSocialY.Checked);
            SaveSwitch("can_vip_card_change", "会员卡挂失后和废卡才能进行换卡", rdo10Y.Checked);
            SaveSwitch("vip_otherbranch_qty", "会员消费支持跨店查询", rdoOtherBranchQtyY.Checked);
            SaveSwitch(SystemKeyConstants.vip_manage_by_area, "会员按区域管理", rdoSetVipLevelAreaY.Checked);
            SaveSwitch("vipgroup_flag", "会员按分店群组管理", rdoSetVipBranchGroupY.Checked);
            SaveSwitch("vip_notice_gift", "前台输入会员后提醒会员礼券信息", rdoPosNoticeGiftY.Checked);
            SaveSwitch("vip_change_branch", "允许0会员档案允许修改发卡门店", rdoSetCardBranchY.Checked);
            SaveSwitch("modify_branch_towx", "会员档案修改发卡门店同步更新至线上", rdoModifyBranchToWXY.Checked);
            SaveSwitch("vip_change_oper", "允许会员档案修改发卡人", rdoSetCardOperY.Checked);
            SaveSwitch("vip_change_ref", "允许会员档案修改推荐人卡ID", rdoSetReferrerIdY.Checked);
            SaveSwitch("vipquery_flag", "会员门店查询限制", rdoBranchQueryY.Checked);

            // 会员生日价：价格/等级/折扣
            SetValueByPramId("vip_birthday_price", ddlVipPrice.SelectedValue.Trim() + "/" + ddlVipType.SelectedValue.Trim() + "/" + txtVipZK.Text.Trim());
            // vip_birthday_price is stored as price/level/discount, e.g. "1/0/100", which showData
            // splits on '/'. The log text names all three parts, but the log value carries only
            // the selected level value.
            WriteOperLog("会员生日" + ddlVipPrice.SelectedItem.Text + "享受：" + ddlVipType.SelectedItem.Text.Trim() + "*" + txtVipZK.Text.Trim() + "折扣",
                ddlVipType.SelectedValue.Trim(), "vip_birthday_price");

            SaveSwitch("vip_accpay_tip", "可以使用积分付款时给予提醒", rdoVipPayY.Checked);

            // 积分付款比例
            SetValueByPramId("vip_pay_rmb", string.IsNullOrEmpty(txtVipRMB.Text.Trim()) ? "0" : txtVipRMB.Text.Trim());
            // An empty box stores "0" rather than an empty string, so showData reads a number
            // back.
            SetValueByPramId("vip_pay_acc", string.IsNullOrEmpty(txtVipAcc.Text.Trim()) ? "0" : txtVipAcc.Text.Trim());
            // The log text and value use the raw box text, so an empty box is logged as empty even
            // though "0" was stored. With RMB "30" and points "100" the value is "30:100", and the
            // same entry is written under both keys.
            string payLog = "积分付款金额占整单金额最大比例:" + txtVipRMB.Text + "积分" + txtVipAcc.Text + "进行付款";
            string payValue = txtVipRMB.Text.Trim() + ":" + txtVipAcc.Text.Trim();
            WriteOperLog(payLog, payValue, "vip_pay_rmb");
            WriteOperLog(payLog, payValue, "vip_pay_acc");

            // 储值付款比例
            SetValueByPramId("vip_sav_rmb", string.IsNullOrEmpty(txtSavRMB.Text.Trim()) ? "0" : txtSavRMB.Text.Trim());
            // The stored-value payment ratio follows the same rule: empty boxes store "0", and the
            // pair is logged as "rmb:sav" under both keys.
            SetValueByPramId("vip_sav_sav", string.IsNullOrEmpty(txtSavPay.Text.Trim()) ? "0" : txtSavPay.Text.Trim());
            string savLog = "储值付款金额占整单金额最大比例:" + txtSavRMB.Text + "储值" + txtSavPay.Text + "进行付款";
            string savValue = txtSavRMB.Text.Trim() + ":" + txtSavPay.Text.Trim();
            WriteOperLog(savLog, savValue, "vip_sav_rmb");
            WriteOperLog(savLog, savValue, "vip_sav_sav");

            // These rows may be hidden by Page_Load through display:none, but their radios are
            // still posted and saved here.
            SaveSwitch("vip_IdeqTel", "会员发卡卡号及手机号等于卡ID", rdoIdeqTelY.Checked);
            SaveSwitch("quick_makecard", "快速发卡", rdoQuickMakeCardY.Checked);
            SaveSwitch("mc_success_sav_alert", "办卡成功后提示充值", rdoAftSuccessSavAlertY.Checked);
            SaveSwitch("pos_vip_jici_pwd", "前台会员计次充值需输入密码", rdoVipJiCiPwdY.Checked);
            SaveSwitch("pos_vip_jici_con_pwd", "前台会员计次消费需输入密码", rdoVipJiCiConPwdY.Checked);
            SaveSwitch("enable_stored_discount", "前台会员计次充值允许根据会员等级进行折扣", rdoStoredDiscountY.Checked);

            // 计次年卡
            string annualCardValue;
            // Builds "1/count" when the annual card is enabled and "0" otherwise; for example,
            // count "5" gives "1/5". A count below 1 or an empty box alerts, focuses the box and
            // returns before SaveSystemValues. Non-numeric text makes Convert.ToInt32 throw a
            // FormatException, which reaches the outer catch and shows the save-failed alert.
            if (yearDegreeY.Checked)
            {
                if (yearDegreeNum.Text.Trim() != "")
                {
                    if (Convert.ToInt32(yearDegreeNum.Text.Trim()) < 1)
                    {
                        BasePage.Alert("计次年卡启用后，次数必须大于0！", this.Page);
                        yearDegreeNum.Focus();
                        return;
                    }
                    annualCardValue = "1/" + yearDegreeNum.Text.Trim();
                }
                else
                {
                    BasePage.Alert("计次年卡启用后，次数不可为空！", this.Page);
                    yearDegreeNum.Focus();
                    return;
                }
            }
            else
            {
                annualCardValue = "0";
            }
            // The flag is set directly on the converter. The log value that follows records only
            // the enabled state; the count appears only in the log text.
            _settingConverter.SetSystemValue("annualcard_flag", annualCardValue);
            WriteOperLog("计次年卡每天使用【多少】次以上时提示：" + (yearDegreeY.Checked ? "启用,值为：" + yearDegreeNum.Text : "不启用"),
                StateText(yearDegreeY.Checked), "annualcard_flag");

            SaveSwitch("score_dh_pwd", "会员积分兑换输入密码", rdoScoreDhPwdY.Checked);
            SaveSwitch("need_yf_in_vip", "会员信息中孕婴基本信息为必填项", rdoNeedYfInfoInVipInfoY.Checked);
            SaveSwitch("pos_show_nonevip_msg", "前台其他区域会员无法使用提示", rdoShowOtherAreaMsgY.Checked);
            SaveSwitch("makecard_byface", "慧眼识人刷脸即会员", rdoJSFY.Checked);

            // 会员消费返利
            SetRebateValueByPramId("sale_vip_rebate", radoVipSaleRebate_Y.Checked ? "1" : "0");
            // The rebate switch is written through CommonBLL.SetRebateSystemValue, a path separate
            // from _settingConverter, and showData reads it back through GetRebateSystemValue.
            WriteOperLog("会员消费返利：" + StateText(radoVipSaleRebate_Y.Checked), StateText(radoVipSaleRebate_Y.Checked), "sale_vip_rebate");

            SaveSwitch("validate_ic_pwd", "验证IC卡最新密码", rdoValidateM1Y.Checked);
            SaveSwitch("vip_default_branch", "加盟店独立会员默认设置", rdoVipDefaultBranchY.Checked);
            SaveSwitch("vip_modify_check", "前台会员发卡信息修改时须验证密码", rboModifyVIPCheck_Y.Checked);
            SaveSwitch("reg_use_realbranch", "微商城会员注册按实际分店绑定", rdoRegisterUseRealBranch_Y.Checked);

            // PLUS会员自动升降级
            bool autoUpgrade = rdoPlusAutoUpgrade_Y.Checked;
            // Upgrade and downgrade are joined as "up/down", e.g. upgrade on and downgrade off
            // gives "1/0". showData reads the first character and the "/1" ending back into the
            // two pairs.
            bool autoDowngrade = rdoPlusAutoDowngrade_Y.Checked;
            SetValueByPramId("plus_auto_vip_type", (autoUpgrade ? "1" : "0") + "/" + (autoDowngrade ? "1" : "0"));
            WriteOperLog(string.Format("PLUS会员自动升降级（自动升级/自动降级）：{0}/{1}", StateText(autoUpgrade), StateText(autoDowngrade)),
                string.Format("{0}/{1}", StateText(autoUpgrade), StateText(autoDowngrade)), "plus_auto_vip_type");

            SaveSwitch("wx_set_referrer", "微订单下单自动绑定会员推荐人", rdoWxSetReferrer_Y.Checked);
            SaveSwitch("vip_wxd_tips", "前台未绑定微小店的会员登录时弹提示框", rdoVipWxdTips_Y.Checked);

            // 参与PLUS返利时保存为0
            SetValueByPramId("plus_dj_flag", rdoPlusDjFlagY.Checked ? "0" : "1");
            // Storage is inverted here: the yes radio stores "0". The log text and value describe
            // the radio state, so "enabled" is logged while "0" is stored.
            WriteOperLog("代金券参与PLUS消费返利：" + StateText(rdoPlusDjFlagY.Checked), StateText(rdoPlusDjFlagY.Checked), "plus_dj_flag");
            // Same inversion for the points flag: yes stores "0" and no stores "1".
            SetValueByPramId("plus_jf_flag", rdoPlusJfFlagY.Checked ? "0" : "1");
            WriteOperLog("积分消费参与PLUS会员消费返利：" + StateText(rdoPlusJfFlagY.Checked), StateText(rdoPlusJfFlagY.Checked), "plus_jf_flag");

            SaveSwitch("plus_stop_has_right", "PLUS方案作废后，会员原购买方案仍享受PLUS权益", rdoPlusStopHasRightY.Checked);
            SaveSwitch("vip_specsav_branch", "专项余额限制门店消费类型为且的关系", rdoVipUseSpecSavY.Checked);
            SaveSwitch("vip_sendcard_saleman", "前台发卡营业员不能为空", rdoVipChooseSaleManY.Checked);
            SaveSwitch("pos_vipno_print", "会员前台消费打印会员卡号", rdoVipNo.Checked);
            SaveSwitch("pos_vipname_print", "会员前台消费打印会员姓名", rdoVipName.Checked);
            SaveSwitch("pos_viptype_print", "会员前台消费打印会员等级", rdoVipType.Checked);
            SaveSwitch("pos_print_jf_bc", "会员前台消费打印本次积分", rdoVipCurPoints.Checked);
            SaveSwitch("pos_vip_consume", "会员前台消费打印积分合计", rdoVipConsumePoints.Checked);
            SaveSwitch("pos_vip_reprint", "重打印不打印储值余额和剩余积分", rdoVipReprint.Checked);
            SaveSwitch("pos_vip_usenum", "会员前台消费打印可用次数", rdoVipVipUseNum.Checked);
            SaveSwitch("pos_vip_validdate", "会员前台消费打印有效期限", rdoVipValiadDate.Checked);
            SaveSwitch("pos_vip_address", "会员前台消费打印居住地址", rdoVipAddress.Checked);
            SaveSwitch("pos_vip_detail_addr", "会员前台消费打印详细地址", rdoVipDetailAddress.Checked);
            SaveSwitch("pos_vip_tel", "会员前台消费打印手机号码", rdoVipTel.Checked);
            SaveSwitch("must_vip_tel_in", "会员手机号不允许为空", rdoVipTelNotNull_Y.Checked);
            SaveSwitch("deposit_print_mobile", "会员寄存取货打印手机号", rdoPosDepositPrintMobileY.Checked);
            SaveSwitch("vip_spe_price", "会员限量特价单", rdoSpePriceY.Checked);
            SaveSwitch("auto_vip_sale_jc", "计次充值时自动选取会员营业员", rdoAutoVipSaleJCY.Checked);
            SaveSwitch("pos_print_vip_memo", "前台会员消费打印会员备注", rdoPosPrintVipMemo_Y.Checked);
            SaveSwitch("pos_print_vip_jc", "前台会员寄存打印剩余商品明细", rdoPosPrintVipJC_Y.Checked);
            SaveSwitch("pos_print_vip_qh", "前台会员取货打印剩余商品明细", rdoPosPrintVipQH_Y.Checked);
            SaveSwitch("pos_print_plusprice", "前台会员消费打印PLUS节省差价", rdoPosPrintPlusPrice_Y.Checked);
            SaveSwitch("pos_print_plusqrcode", "前台会员消费打印PLUS购买二维码", rdoPosPrintPlusQRCode_Y.Checked);
            // pos_plus_nolimit is "1" only when both the QR-code radio and the checkbox are on. A
            // checked box with the QR radio off saves "0".
            SaveSwitch("pos_plus_nolimit", "前台会员消费打印PLUS购买二维码(不限制商品)", rdoPosPrintPlusQRCode_Y.Checked && ckbPrintPlus.Checked);
            SaveSwitch("pos_print_presaleprice", "前台预售套餐消费打印剩余金额", rdoPosPrintPresalePrice_Y.Checked);
            SaveSwitch("pos_show_wxvip", "前台显示微会员标识", rdoShowWxVip_Y.Checked);
            SaveSwitch("posprint_picksum", "前台会员寄存取货打印寄存及提取总数", rdoPosPrintPickSumY.Checked);
            SaveSwitch("posprint_pickitemsum", "前台会员寄存取货打印取货商品的寄存及提取总数", rdoPosPrintItemNoPickSumY.Checked);
            SaveSwitch("must_vip_bhd_in", "会员生日不允许为空", rdoVipBirNotNull_Y.Checked);

            // 自定义属性、特殊日期：启用时名称必填
            RadioButton[] propertyYes = PropertyYesButtons;
            TextBox[] propertyNames = PropertyNameBoxes;
            RadioButton[] dateYes = DateYesButtons;
            TextBox[] dateNames = DateNameBoxes;

            // All ten property values and all three date values are built and checked before any
            // annex_property or vip_spec_date key is set. The first enabled entry with an empty
            // name alerts and returns, leaving those keys as they were in the converter and
            // skipping UpdateCodeTypes and the save.
            string[] propertyValues = new string[propertyYes.Length];
            for (int i = 0; i < propertyYes.Length; i++)
            {
                // On success the out slot gets "0" for a disabled entry or "1/name" for an enabled
                // one.
                if (!TryBuildNamedValue(propertyYes[i], propertyNames[i], "自定义属性启用后，名称不可为空！", out propertyValues[i]))
                {
                    return;
                }
            }
            string[] dateValues = new string[dateYes.Length];
            for (int i = 0; i < dateYes.Length; i++)
            {
                if (!TryBuildNamedValue(dateYes[i], dateNames[i], "自定义特殊日期启用后，名称不可为空！", out dateValues[i]))
                {
                    return;
                }
            }

            // Keys are one-based, so index 0 writes annex_property1 and index 9 writes
            // annex_property10.
            for (int i = 0; i < propertyValues.Length; i++)
            {
                _settingConverter.SetSystemValue("annex_property" + (i + 1), propertyValues[i]);
            }
            for (int i = 0; i < dateValues.Length; i++)
            {
                _settingConverter.SetSystemValue("vip_spec_date" + (i + 1), dateValues[i]);
            }
            // Only the properties get a log entry in this loop. The name is logged untrimmed and
            // omitted from the text when empty, and the value records only the enabled state.
            for (int i = 0; i < propertyYes.Length; i++)
            {
                string name = propertyNames[i].Text;
                WriteOperLog("设置 -- 属性" + (i + 1) + (string.IsNullOrEmpty(name) ? "" : ",值为：" + name),
                    StateText(propertyYes[i].Checked), "annex_property" + (i + 1));
            }
            // Code types are updated before SaveSystemValues, and the int returned for each one is
            // not checked here.
            UpdateCodeTypes();

            // The alert depends on the ResultResponse. On failure its Message is shown and the
            // success alert is skipped.
            ResultResponse<bool> saveResult = _settingConverter.SaveSystemValues();
            if (!saveResult.IsSuccess)
            {
                BasePage.Alert(saveResult.Message, this.Page);
                return;
            }
            BasePage.Alert("保存成功!", this.Page);
        }
        catch (Exception ex)
        {
            // JavaScriptStringEncode escapes quotes and line breaks in the exception message so it
            // cannot end the JS string early. The doubled backslash puts a literal \n escape into
            // the script, which the alert shows as a line break.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW16",
                "<script>alert('保存失败!\\n" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>", false);
        }
    }

    protected void btnDefault_Click(object sender, EventArgs e)
    {
        // Restoring defaults is handled entirely by SetDefault, including its own success and
        // failure alerts.
        SetDefault();
    }

    private int UpdateCodeType(string typeno, string values, string name)
    {
        // A thin pass-through that returns the BLL's int result unchanged.
        return _objBaseCodeBll.UpdateCodeType(typeno, values, name);
    }

    /// <summary>
    /// 还原默认设置
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Only the keys listed below get fixed values; every other key keeps its stored value.
            // The custom properties and dates are not reset to fixed values. They are rebuilt from
            // the current state of their controls.
            SetValueByPramId("pos_vipno_visible", "0");
            SetValueByPramId("pos_vip_password", "0");
            SetValueByPramId("IsScorePwd", "0");
            SetValueByPramId("pos_vip_pay_password", "1");
            SetValueByPramId("auto_vip_pay", "0");
            SetValueByPramId("jf_change_zero", "1");
            SetValueByPramId("vip_bthtip_days", "0");
            SetValueByPramId("pos_vip_valid_day", "2");
            SetValueByPramId("pos_save_valid_day", "3");
            SetValueByPramId("can_vip_tel_same", "0");
            SetValueByPramId("can_vip_social_same", "0");
            SetValueByPramId("can_vip_card_change", "0");
            SetValueByPramId("vip_otherbranch_qty", "0");
            SetValueByPramId("vip_change_branch", "0");
            // "1/0/100" is shown by showData as price value "1", level value "0" and discount
            // "100".
            SetValueByPramId("vip_birthday_price", "1/0/100");
            SetValueByPramId("vip_accpay_tip", "0");
            SetValueByPramId("score_dh_pwd", "0");
            SetValueByPramId("pos_show_nonevip_msg", "0");
            SetValueByPramId("pos_vipno_print", "1");
            SetValueByPramId("pos_vipname_print", "0");
            SetValueByPramId("pos_print_jf_bc", "1");
            SetValueByPramId("pos_vip_consume", "1");
            SetValueByPramId("pos_vip_reprint", "1");
            SetValueByPramId("pos_vip_usenum", "0");
            SetValueByPramId("pos_vip_validdate", "0");
            SetValueByPramId("pos_vip_address", "0");
            SetValueByPramId("pos_vip_detail_addr", "0");
            SetValueByPramId("pos_vip_tel", "0");
            SetValueByPramId("must_vip_tel_in", "0");
            SetValueByPramId("pos_tel_protect", "1");
            SetValueByPramId("posprint_tel_protect", "1");
            SetValueByPramId("deposit_print_mobile", "1");
            SetValueByPramId("pos_print_vip_memo", "0");
            SetValueByPramId("posprint_picksum", "0");
            SetValueByPramId("posprint_pickitemsum", "0");

            RadioButton[] propertyYes = PropertyYesButtons;
            TextBox[] propertyNames = PropertyNameBoxes;
            RadioButton[] dateYes = DateYesButtons;
            TextBox[] dateNames = DateNameBoxes;

            // BuildDefaultNamedValue gives "0" for a disabled entry, "1/name" for an enabled one
            // with a name, and an empty string for an enabled one without a name. showData then
            // shows an empty string as off.
            for (int i = 0; i < propertyYes.Length; i++)
            {
                _settingConverter.SetSystemValue("annex_property" + (i + 1), BuildDefaultNamedValue(propertyYes[i], propertyNames[i]));
            }
            for (int i = 0; i < dateYes.Length; i++)
            {
                _settingConverter.SetSystemValue("vip_spec_date" + (i + 1), BuildDefaultNamedValue(dateYes[i], dateNames[i]));
            }
            // Pushes the current property and date radios and names to the code types, the same
            // way btnSave_Click does.
            UpdateCodeTypes();
            // SaveSystemValues stores the defaults set just above and the controls are reloaded from
            // them, so the page shows the values that were just restored.
            _settingConverter.SaveSystemValues();
            showData();
            BasePage.Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            // Exceptions from the writes, from UpdateCodeTypes or from the save end up here.
            // showData catches its own errors and shows its own alert.
            BasePage.Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }

    #region 自定义属性、特殊日期切换

    /// <summary>
    /// Each Y handler only re-enables its name box. Each N handler disables the box and clears it
    /// through DisableNameBox, so the next save sends an empty name for that entry to
    /// UpdateCodeTypes.
    /// </summary>
    protected void rdoPro1Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName1.Enabled = true;
    }

    protected void rdoPro1N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName1);
    }

    protected void rdoPro2Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName2.Enabled = true;
    }

    protected void rdoPro2N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName2);
    }

    protected void rdoPro3Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName3.Enabled = true;
    }

    protected void rdoPro3N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName3);
    }

    protected void rdoPro4Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName4.Enabled = true;
    }

    protected void rdoPro4N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName4);
    }

    protected void rdoPro5Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName5.Enabled = true;
    }

    protected void rdoPro5N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName5);
    }

    protected void rdoPro6Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName6.Enabled = true;
    }

    protected void rdoPro6N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName6);
    }

    protected void rdoPro7Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName7.Enabled = true;
    }

    protected void rdoPro7N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName7);
    }

    protected void rdoPro8Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName8.Enabled = true;
    }

    protected void rdoPro8N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName8);
    }

    protected void rdoPro9Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName9.Enabled = true;
    }

    protected void rdoPro9N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName9);
    }

    protected void rdoPro10Y_CheckedChanged(object sender, EventArgs e)
    {
        txtTypeName10.Enabled = true;
    }

    protected void rdoPro10N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtTypeName10);
    }

    protected void rdoDate1Y_CheckedChanged(object sender, EventArgs e)
    {
        txtDateName1.Enabled = true;
    }

    protected void rdoDate1N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtDateName1);
    }

    protected void rdoDate2Y_CheckedChanged(object sender, EventArgs e)
    {
        txtDateName2.Enabled = true;
    }

    protected void rdoDate2N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtDateName2);
    }

    protected void rdoDate3Y_CheckedChanged(object sender, EventArgs e)
    {
        txtDateName3.Enabled = true;
    }

    protected void rdoDate3N_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(txtDateName3);
    }

    /// <summary>
    /// The annual-card pair reuses DisableNameBox for the count box, so switching it off clears the
    /// count, and btnSave_Click then stores "0".
    /// </summary>
    protected void yearDegreeY_CheckedChanged(object sender, EventArgs e)
    {
        yearDegreeNum.Enabled = true;
    }

    protected void yearDegreeN_CheckedChanged(object sender, EventArgs e)
    {
        DisableNameBox(yearDegreeNum);
    }

    private void DisableNameBox(TextBox box)
    {
        // Clearing as well as disabling matters because btnSave_Click and UpdateCodeTypes read
        // Text whatever the enabled state is.
        box.Enabled = false;
        box.Text = "";
    }

    #endregion

    private void setAttribute(RadioButton control, string value, string key = "data-id")
    {
        // Adds the setting key as an attribute, "data-id" by default, to the yes radio's rendered
        // markup. It is called only from showData, which runs on the first load.
        control.Attributes.Add(key, value);
    }

    /// <summary>
    /// 显示当前设置
    /// </summary>
    private void showData()
    {
        // One try covers all the binding below. An exception stops every binding after the failing
        // step and shows a generic alert, so later controls keep their markup defaults.
        try
        {
            setAttribute(rdo7, "auto_vip_pay");
            // BindSwitch checks the yes button only for an exact "1". Any other value, including
            // an empty one, checks the no button.
            BindSwitch(rdo7, rdo7_2, GetValueByPramId("auto_vip_pay"));
            setAttribute(rdo5, "pos_vip_password");
            BindSwitch(rdo5, rdo5_2, GetValueByPramId("pos_vip_password"));
            setAttribute(rdoScorePwdY, "IsScorePwd");
            BindSwitch(rdoScorePwdY, rdoScorePwdN, GetValueByPramId("IsScorePwd"));
            setAttribute(rdoPayPwdY, "pos_vip_pay_password");
            // The default passed here is used when the key has no stored value, so a missing
            // pos_vip_pay_password shows as yes. Defaults differ per key, so keep them in step
            // with what SetDefault writes.
            BindSwitch(rdoPayPwdY, rdoPayPwdN, GetValueByPramId("pos_vip_pay_password", "1"));
            setAttribute(rdo3, "pos_vipno_visible");
            BindSwitch(rdo3, rdo3_2, GetValueByPramId("pos_vipno_visible"));
            setAttribute(rdo9, "can_vip_tel_same");
            BindSwitch(rdo9, rdo9_2, GetValueByPramId("can_vip_tel_same", "0"));
            setAttribute(rdoSocialY, "can_vip_social_same");
            BindSwitch(rdoSocialY, rdoSocialN, GetValueByPramId("can_vip_social_same"));
            setAttribute(rdo10Y, "can_vip_card_change");
            BindSwitch(rdo10Y, rdo10N, GetValueByPramId("can_vip_card_change", "0"));
            setAttribute(rdo8, "jf_change_zero");
            BindSwitch(rdo8, rdo8_2, GetValueByPramId("jf_change_zero"));

            // The day fields show the stored text as is. An empty stored value shows an empty box,
            // and btnSave_Click saves it back as empty.
            txtVipBrith.Text = GetValueByPramId("vip_bthtip_days");
            txtPreProduction.Text = GetValueByPramId("vip_pre_days");
            txtBabyBrith.Text = GetValueByPramId("vip_babyBrith_days");
            txtTSDays.Text = GetValueByPramId("vip_usedays_tsdays");
            // This raw value is replaced further down by the annual-card parsing, which keeps only
            // the count after '/'.
            yearDegreeNum.Text = GetValueByPramId("annualcard_flag");

            // 有效期未设置时默认2年
            int vipValidYears = 0;
            // A failed parse leaves 0, which falls back to 2 years. For example, "3" shows 3,
            // while "abc", "0" or "-1" show 2.
            int.TryParse(GetValueByPramId("pos_vip_valid_day"), out vipValidYears);
            if (vipValidYears <= 0)
            {
                vipValidYears = 2;
            }
            txtVipValidDay.Text = vipValidYears.ToString();
            int saveValidYears = 0;
            // The stored-value validity uses the same parse-and-fallback rule, also falling back
            // to 2.
            int.TryParse(GetValueByPramId("pos_save_valid_day"), out saveValidYears);
            if (saveValidYears <= 0)
            {
                saveValidYears = 2;
            }
            txtSaveValidDay.Text = saveValidYears.ToString();

            setAttribute(rdoOtherBranchQtyY, "vip_otherbranch_qty");
            BindSwitch(rdoOtherBranchQtyY, rdoOtherBranchQtyN, GetValueByPramId("vip_otherbranch_qty"));
            setAttribute(rdoSetVipLevelAreaY, "vip_manage_by_area");
            BindSwitch(rdoSetVipLevelAreaY, rdoSetVipLevelAreaN, GetValueByPramId(SystemKeyConstants.vip_manage_by_area));
            setAttribute(rdoSetVipBranchGroupY, "vipgroup_flag");
            BindSwitch(rdoSetVipBranchGroupY, rdoSetVipBranchGroupN, GetValueByPramId("vipgroup_flag"));
            setAttribute(rdoSetCardBranchY, "vip_change_branch");
            BindSwitch(rdoSetCardBranchY, rdoSetCardBranchN, GetValueByPramId("vip_change_branch"));
            setAttribute(rdoModifyBranchToWXY, "modify_branch_towx");
            BindSwitch(rdoModifyBranchToWXY, rdoModifyBranchToWXN, GetValueByPramId("modify_branch_towx", "0"));
            setAttribute(rdoSetCardOperY, "vip_change_oper");
            BindSwitch(rdoSetCardOperY, rdoSetCardOperN, GetValueByPramId("vip_change_oper"));
            BindSwitch(rdoSetReferrerIdY, rdoSetReferrerIdN, GetValueByPramId("vip_change_ref"));
            setAttribute(rdoPosNoticeGiftY, "vip_notice_gift");
            BindSwitch(rdoPosNoticeGiftY, rdoPosNoticeGiftN, GetValueByPramId("vip_notice_gift", "1"));

            // 会员生日价：价格/等级/折扣
            string birthdayPrice = GetValueByPramId("vip_birthday_price");
            // Needs at least one '/' to split. With only two parts, e.g. "1/0", the discount box
            // shows "100".
            if (birthdayPrice != "" && birthdayPrice.Contains("/"))
            {
                string[] parts = birthdayPrice.Split(new char[] { '/' });
                if (parts.Length > 1)
                {
                    try
                    {
                        // Setting SelectedValue to a value that is not in the list throws
                        // ArgumentOutOfRangeException. Any assignment made before the failing one
                        // stays, and the catch stops the error from reaching the outer handler.
                        ddlVipPrice.SelectedValue = parts[0];
                        ddlVipType.SelectedValue = parts[1];
                        txtVipZK.Text = parts.Length < 3 ? "100" : parts[2];
                    }
                    catch (Exception)
                    {
                        // 下拉框中不存在该值时保持原选项
                    }
                }
            }

            setAttribute(rdoVipPayY, "vip_accpay_tip");
            BindSwitch(rdoVipPayY, rdoVipPayN, GetValueByPramId("vip_accpay_tip"));
            // The ratio boxes show "0" when nothing is stored, matching what btnSave_Click stores
            // for an empty box.
            txtVipRMB.Text = GetValueByPramId("vip_pay_rmb", "0");
            txtVipAcc.Text = GetValueByPramId("vip_pay_acc", "0");
            txtSavRMB.Text = GetValueByPramId("vip_sav_rmb", "0");
            txtSavPay.Text = GetValueByPramId("vip_sav_sav", "0");
            setAttribute(rdoIdeqTelY, "vip_IdeqTel");
            BindSwitch(rdoIdeqTelY, rdoIdeqTelN, GetValueByPramId("vip_IdeqTel"));
            setAttribute(rdoQuickMakeCardY, "quick_makecard");
            BindSwitch(rdoQuickMakeCardY, rdoQuickMakeCardN, GetValueByPramId("quick_makecard"));
            setAttribute(rdoAftSuccessSavAlertY, "mc_success_sav_alert");
            BindSwitch(rdoAftSuccessSavAlertY, rdoAftSuccessSavAlertN, GetValueByPramId("mc_success_sav_alert"));
            setAttribute(rdoVipJiCiPwdY, "pos_vip_jici_pwd");
            BindSwitch(rdoVipJiCiPwdY, rdoVipJiCiPwdN, GetValueByPramId("pos_vip_jici_pwd", "0"));
            setAttribute(rdoVipJiCiConPwdY, "pos_vip_jici_con_pwd");
            BindSwitch(rdoVipJiCiConPwdY, rdoVipJiCiConPwdN, GetValueByPramId("pos_vip_jici_con_pwd", "1"));
            setAttribute(rdoStoredDiscountY, "enable_stored_discount");
            BindSwitch(rdoStoredDiscountY, rdoStoredDiscountN, GetValueByPramId("enable_stored_discount"));

            // 计次年卡：0 或 1/次数
            string annualCard = _settingConverter.GetSystemValue("annualcard_flag", "0");
            // "1/5" checks yes, enables the count box and shows "5". A non-zero value without '/',
            // such as "1", checks yes with an empty count. "0" or an empty value unchecks yes and
            // clears the box.
            if (!annualCard.Equals("0") && !string.IsNullOrEmpty(annualCard))
            {
                yearDegreeY.Checked = true;
                yearDegreeN.Checked = false;
                yearDegreeNum.Text = annualCard.IndexOf('/') > -1 ? annualCard.Split(new char[] { '/' })[1] : "";
                yearDegreeNum.Enabled = true;
            }
            else
            {
                yearDegreeY.Checked = false;
                yearDegreeNum.Text = "";
            }

            setAttribute(rdoScoreDhPwdY, "score_dh_pwd");
            BindSwitch(rdoScoreDhPwdY, rdoScoreDhPwdN, GetValueByPramId("score_dh_pwd"));
            setAttribute(rdoNeedYfInfoInVipInfoY, "need_yf_in_vip");
            BindSwitch(rdoNeedYfInfoInVipInfoY, rdoNeedYfInfoInVipInfoN, GetValueByPramId("need_yf_in_vip"));
            setAttribute(rdoShowOtherAreaMsgY, "pos_show_nonevip_msg");
            BindSwitch(rdoShowOtherAreaMsgY, rdoShowOtherAreaMsgN, GetValueByPramId("pos_show_nonevip_msg"));
            BindSwitch(rdoJSFY, rdoJSFN, GetValueByPramId("makecard_byface"));
            BindSwitch(rdoValidateM1Y, rdoValidateM1N, GetValueByPramId("validate_ic_pwd", "0"));
            BindSwitch(rdoVipDefaultBranchY, rdoVipDefaultBranchN, GetValueByPramId("vip_default_branch", "0"));
            BindSwitch(rboModifyVIPCheck_Y, rboModifyVIPCheck_N, GetValueByPramId("vip_modify_check", "0"));
            BindSwitch(rdoRegisterUseRealBranch_Y, rdoRegisterUseRealBranch_N, GetValueByPramId("reg_use_realbranch", "0"));

            // PLUS会员自动升降级：升级/降级
            string plusAutoType = GetValueByPramId("plus_auto_vip_type", "1/1");
            // For example, "1/0" sets upgrade to yes and downgrade to no, and the default "1/1"
            // turns both on.
            rdoPlusAutoUpgrade_Y.Checked = plusAutoType.StartsWith("1");
            rdoPlusAutoUpgrade_N.Checked = !rdoPlusAutoUpgrade_Y.Checked;
            rdoPlusAutoDowngrade_Y.Checked = plusAutoType.EndsWith("/1");
            rdoPlusAutoDowngrade_N.Checked = !rdoPlusAutoDowngrade_Y.Checked;
            // The handler is called by hand so the downgrade pair is enabled or disabled and
            // cleared to match. A stored "0/1" therefore shows as upgrade no and downgrade no.
            // Passing null is fine because the handler does not read its arguments.
            rdoPlusAutoUpgrade_Y_CheckedChanged(null, null);

            BindSwitch(rdoWxSetReferrer_Y, rdoWxSetReferrer_N, GetValueByPramId("wx_set_referrer", "0"));
            BindSwitch(rdoVipWxdTips_Y, rdoVipWxdTips_N, GetValueByPramId("vip_wxd_tips", "1"));
            BindSwitch(rdoBranchQueryY, rdoBranchQueryN, GetValueByPramId("vipquery_flag"));
            setAttribute(rdoVipNo, "pos_vipno_print");
            BindSwitch(rdoVipNo, rdoVipNo_2, GetValueByPramId("pos_vipno_print", "1"));
            setAttribute(rdoVipName, "pos_vipname_print");
            BindSwitch(rdoVipName, rdoVipName_2, GetValueByPramId("pos_vipname_print", "1"));
            setAttribute(rdoVipType, "pos_viptype_print");
            BindSwitch(rdoVipType, rdoVipType_2, GetValueByPramId("pos_viptype_print", "0"));
            setAttribute(rdoVipCurPoints, "pos_print_jf_bc");
            BindSwitch(rdoVipCurPoints, rdoVipCurPoints_2, GetValueByPramId("pos_print_jf_bc", "1"));
            setAttribute(rdoVipConsumePoints, "pos_vip_consume");
            BindSwitch(rdoVipConsumePoints, rdoVipConsumePoints_2, GetValueByPramId("pos_vip_consume", "1"));
            setAttribute(rdoVipVipUseNum, "pos_vip_usenum");
            BindSwitch(rdoVipVipUseNum, rdoVipVipUseNum_2, GetValueByPramId("pos_vip_usenum", "0"));
            setAttribute(rdoVipReprint, "pos_vip_reprint");
            BindSwitch(rdoVipReprint, rdoVipReprint_2, GetValueByPramId("pos_vip_reprint", "1"));
            setAttribute(rdoVipValiadDate, "pos_vip_validdate");
            BindSwitch(rdoVipValiadDate, rdoVipValiadDate_2, GetValueByPramId("pos_vip_validdate", "0"));
            setAttribute(rdoVipAddress, "pos_vip_address");
            BindSwitch(rdoVipAddress, rdoVipAddress_2, GetValueByPramId("pos_vip_address", "0"));
            setAttribute(rdoVipDetailAddress, "pos_vip_detail_addr");
            BindSwitch(rdoVipDetailAddress, rdoVipDetailAddress_2, GetValueByPramId("pos_vip_detail_addr", "0"));
            setAttribute(rdoVipTel, "pos_vip_tel");
            BindSwitch(rdoVipTel, rdoVipTel_2, GetValueByPramId("pos_vip_tel", "1"));
            setAttribute(rdoVipTelNotNull_Y, "must_vip_tel_in");
            BindSwitch(rdoVipTelNotNull_Y, rdoVipTelNotNull_N, GetValueByPramId("must_vip_tel_in", "0"));
            setAttribute(rdoPosDepositPrintMobileY, "deposit_print_mobile");
            BindSwitch(rdoPosDepositPrintMobileY, rdoPosDepositPrintMobileN, GetValueByPramId("deposit_print_mobile", "1"));
            setAttribute(rdoSpePriceY, "vip_spe_price");
            BindSwitch(rdoSpePriceY, rdoSpePriceN, GetValueByPramId("vip_spe_price", "0"));
            setAttribute(rdoAutoVipSaleJCY, "auto_vip_sale_jc");
            BindSwitch(rdoAutoVipSaleJCY, rdoAutoVipSaleJCN, GetValueByPramId("auto_vip_sale_jc", "0"));
            setAttribute(rdoPosPrintVipMemo_Y, "pos_print_vip_memo");
            BindSwitch(rdoPosPrintVipMemo_Y, rdoPosPrintVipMemo_N, GetValueByPramId("pos_print_vip_memo", "0"));
            setAttribute(rdoPosPrintVipJC_Y, "pos_print_vip_jc");
            BindSwitch(rdoPosPrintVipJC_Y, rdoPosPrintVipJC_N, GetValueByPramId("pos_print_vip_jc", "1"));
            setAttribute(rdoPosPrintVipQH_Y, "pos_print_vip_qh");
            BindSwitch(rdoPosPrintVipQH_Y, rdoPosPrintVipQH_N, GetValueByPramId("pos_print_vip_qh", "0"));
            setAttribute(rdoPosPrintPlusPrice_Y, "pos_print_plusprice");
            BindSwitch(rdoPosPrintPlusPrice_Y, rdoPosPrintPlusPrice_N, GetValueByPramId("pos_print_plusprice", "0"));
            setAttribute(rdoPosPrintPlusQRCode_Y, "pos_print_plusqrcode");
            BindSwitch(rdoPosPrintPlusQRCode_Y, rdoPosPrintPlusQRCode_N, GetValueByPramId("pos_print_plusqrcode", "0"));
            // The checkbox is on only for an exact "1". It is enabled only while the QR-code yes
            // radio is checked, matching the AND applied on save.
            ckbPrintPlus.Checked = GetValueByPramId("pos_plus_nolimit", "0").Equals("1");
            ckbPrintPlus.Enabled = rdoPosPrintPlusQRCode_Y.Checked;
            setAttribute(rdoPosPrintPresalePrice_Y, "pos_print_presaleprice");
            BindSwitch(rdoPosPrintPresalePrice_Y, rdoPosPrintPresalePrice_N, GetValueByPramId("pos_print_presaleprice", "0"));
            setAttribute(rdoShowWxVip_Y, "pos_show_wxvip");
            BindSwitch(rdoShowWxVip_Y, rdoShowWxVip_N, GetValueByPramId("pos_show_wxvip", "0"));
            setAttribute(rdoPosPrintPickSumY, "posprint_picksum");
            BindSwitch(rdoPosPrintPickSumY, rdoPosPrintPickSumN, GetValueByPramId("posprint_picksum", "0"));
            setAttribute(rdoPosPrintItemNoPickSumY, "posprint_pickitemsum");
            BindSwitch(rdoPosPrintItemNoPickSumY, rdoPosPrintItemNoPickSumN, GetValueByPramId("posprint_pickitemsum", "0"));
            // The rebate switch is read through CommonBLL rather than the shared converter, with
            // "0" as its default.
            BindSwitch(radoVipSaleRebate_Y, radoVipSaleRebate_N, GetRebateValueByPramId("sale_vip_rebate", "0"));
            setAttribute(rdoVipBirNotNull_Y, "must_vip_bhd_in");
            BindSwitch(rdoVipBirNotNull_Y, rdoVipBirNotNull_N, GetValueByPramId("must_vip_bhd_in", "0"));

            // 参与PLUS返利时保存的值为0
            rdoPlusDjFlagY.Checked = GetValueByPramId("plus_dj_flag", "0").Equals("0");
            rdoPlusDjFlagN.Checked = !rdoPlusDjFlagY.Checked;
            // Inverted like the flag above it: a stored "0", and also a missing key through its
            // "0" default, checks the yes radio.
            rdoPlusJfFlagY.Checked = GetValueByPramId("plus_jf_flag", "0").Equals("0");
            rdoPlusJfFlagN.Checked = !rdoPlusJfFlagY.Checked;

            BindSwitch(rdoPlusStopHasRightY, rdoPlusStopHasRightN, GetValueByPramId("plus_stop_has_right", "1"));
            BindSwitch(rdoVipUseSpecSavY, rdoVipUseSpecSavN, GetValueByPramId("vip_specsav_branch", "0"));
            BindSwitch(rdoVipChooseSaleManY, rdoVipChooseSaleManN, GetValueByPramId("vip_sendcard_saleman", "0"));

            // 自定义属性、特殊日期：0 或 1/名称
            RadioButton[] propertyYes = PropertyYesButtons;
            RadioButton[] propertyNo = PropertyNoButtons;
            TextBox[] propertyNames = PropertyNameBoxes;
            // Each stored value is expected to be "0", empty or "1/name". ShowNamedValue sets the
            // radios, the name and the enabled state from it.
            for (int i = 0; i < propertyYes.Length; i++)
            {
                ShowNamedValue(propertyYes[i], propertyNo[i], propertyNames[i], _settingConverter.GetSystemValue("annex_property" + (i + 1), "0"));
            }
            RadioButton[] dateYes = DateYesButtons;
            RadioButton[] dateNo = DateNoButtons;
            TextBox[] dateNames = DateNameBoxes;
            for (int i = 0; i < dateYes.Length; i++)
            {
                // Dates use the same format, read with "0" as the default when nothing is stored.
                ShowNamedValue(dateYes[i], dateNo[i], dateNames[i], _settingConverter.GetSystemValue("vip_spec_date" + (i + 1), "0"));
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    private string GetValueByPramId(string pramId)
    {
        // Trimming lets BindSwitch compare with "1" exactly even if the stored text has
        // surrounding spaces.
        return _settingConverter.GetSystemValue(pramId).Trim();
    }

    private string GetValueByPramId(string pramId, string defValue)
    {
        // defValue is passed to the converter for the case where nothing is stored, and the result
        // is trimmed like the one-argument form.
        return _settingConverter.GetSystemValue(pramId, defValue).Trim();
    }

    private bool SetValueByPramId(string key, string value)
    {
        // Returns the converter's bool. The callers in this page do not check it.
        return _settingConverter.SetSystemValue(key, value);
    }

    private string GetRebateValueByPramId(string pramId, string defValue)
    {
        // Reads from the separate rebate store. Only sale_vip_rebate uses this path here.
        return CommonBLL.GetRebateSystemValue(pramId, defValue).Trim();
    }

    private bool SetRebateValueByPramId(string key, string value)
    {
        // Writes to the separate rebate store. Only btnSave_Click calls it, for sale_vip_rebate.
        return CommonBLL.SetRebateSystemValue(key, value);
    }

    protected void rdoPosPrintPlusQRCode_Y_CheckedChanged(object sender, EventArgs e)
    {
        // Only enables or disables the checkbox; its checked state is left as is. btnSave_Click
        // still stores "0" for the no-limit key unless the QR radio is also yes.
        ckbPrintPlus.Enabled = rdoPosPrintPlusQRCode_Y.Checked;
    }

    /// <summary>
    /// 区域管理与分店群组管理只能启用一个
    /// </summary>
    protected void rdoSetVipLevelAreaY_CheckedChanged(object sender, EventArgs e)
    {
        // The sender is cast with as, so the handler expects to be wired only to RadioButtons. For
        // example, if the group switch is yes and the user picks area yes, the group pair flips to
        // no, so at most one of the two is saved as "1".
        RadioButton radio = sender as RadioButton;
        if (radio.Checked && rdoSetVipBranchGroupY.Checked)
        {
            rdoSetVipBranchGroupN.Checked = true;
            rdoSetVipBranchGroupY.Checked = false;
        }
    }

    protected void rdoSetVipBranchGroupY_CheckedChanged(object sender, EventArgs e)
    {
        // Mirror of the area handler. Choosing group yes while area yes is checked flips the area
        // pair to no.
        RadioButton radio = sender as RadioButton;
        if (radio.Checked && rdoSetVipLevelAreaY.Checked)
        {
            rdoSetVipLevelAreaN.Checked = true;
            rdoSetVipLevelAreaY.Checked = false;
        }
    }

    /// <summary>
    /// 不自动升级时也不自动降级
    /// </summary>
    protected void rdoPlusAutoUpgrade_Y_CheckedChanged(object sender, EventArgs e)
    {
        // Both downgrade radios are enabled only while upgrade is yes. Turning upgrade off also
        // forces downgrade to no, so the saved pair becomes "0/0".
        bool autoUpgrade = rdoPlusAutoUpgrade_Y.Checked;
        rdoPlusAutoDowngrade_Y.Enabled = rdoPlusAutoDowngrade_N.Enabled = autoUpgrade;
        if (!autoUpgrade)
        {
            rdoPlusAutoDowngrade_N.Checked = true;
            rdoPlusAutoDowngrade_Y.Checked = false;
        }
    }

    #region 辅助方法

    private static string StateText(bool enabled)
    {
        // Gives the enabled or not-enabled text used in both the text and the value of log
        // entries.
        return enabled ? "启用" : "不启用";
    }

    private void WriteOperLog(string content, string value, string key)
    {
        // Every log entry passes through here with the page's fixed module, operation type and
        // table. The key tells the entries apart.
        _settingConverter.GetOperLog(ModuleName, content, OperType, value, LogTable, key);
    }

    /// <summary>
    /// 保存开关参数并记录日志
    /// </summary>
    private void SaveSwitch(string key, string title, bool enabled)
    {
        // The value is "1" or "0", and the log value is the state text rather than the stored
        // digit.
        SetValueByPramId(key, enabled ? "1" : "0");
        WriteOperLog(title + "：" + StateText(enabled), StateText(enabled), key);
    }

    /// <summary>
    /// 保存天数（年数）参数并记录日志
    /// </summary>
    private void SaveDays(string key, TextBox box, string prefix, string suffix)
    {
        // Non-empty text goes through SIString.TryDec, and the decimal's ToString is what gets
        // stored and logged, so the input is rewritten through its number rather than saved as
        // typed. Empty text is stored as an empty string.
        string text = box.Text.Trim();
        if (!string.IsNullOrEmpty(text))
        {
            decimal days = SIString.TryDec((object)text);
            SetValueByPramId(key, days.ToString());
            WriteOperLog(prefix + days.ToString() + suffix, days.ToString(), key);
        }
        else
        {
            SetValueByPramId(key, text);
            WriteOperLog(prefix + box.Text + suffix, box.Text, key);
        }
    }

    /// <summary>
    /// 生成"0"或"1/名称"，启用但名称为空时提示
    /// </summary>
    private bool TryBuildNamedValue(RadioButton enabled, TextBox nameBox, string emptyMessage, out string value)
    {
        // value starts as "0", so the out parameter is set on every path. A disabled entry returns
        // true with "0"; an enabled entry named " Color " returns true with "1/Color". An enabled
        // entry with a blank name alerts, focuses the box and returns false.
        value = "0";
        if (!enabled.Checked)
        {
            return true;
        }
        string name = nameBox.Text.Trim();
        if (name == "")
        {
            BasePage.Alert(emptyMessage, this.Page);
            nameBox.Focus();
            return false;
        }
        value = "1/" + name;
        return true;
    }

    /// <summary>
    /// 还原默认时生成的值，启用但名称为空时为空串
    /// </summary>
    private string BuildDefaultNamedValue(RadioButton enabled, TextBox nameBox)
    {
        // Unlike TryBuildNamedValue there is no alert here. An enabled entry with a blank name
        // yields an empty string, which ShowNamedValue later shows as off.
        if (!enabled.Checked)
        {
            return "0";
        }
        string name = nameBox.Text.Trim();
        return name != "" ? "1/" + name : string.Empty;
    }

    private void UpdateCodeTypes()
    {
        RadioButton[] propertyYes = PropertyYesButtons;
        TextBox[] propertyNames = PropertyNameBoxes;
        for (int i = 0; i < propertyYes.Length; i++)
        {
            // The code-type numbers are one-based modulo 10: properties 1 to 9 map to V1 to V9,
            // and property 10 maps to V0. The state is "1" or "0", and the trimmed name is sent
            // even when it is empty.
            UpdateCodeType("V" + ((i + 1) % 10), propertyYes[i].Checked ? "1" : "0", propertyNames[i].Text.Trim());
        }
        RadioButton[] dateYes = DateYesButtons;
        TextBox[] dateNames = DateNameBoxes;
        for (int i = 0; i < dateYes.Length; i++)
        {
            // Special dates map to code types d1, d2 and d3, with the same "1"/"0" state and
            // trimmed name.
            UpdateCodeType("d" + (i + 1), dateYes[i].Checked ? "1" : "0", dateNames[i].Text.Trim());
        }
    }

    private void BindSwitch(RadioButton yes, RadioButton no, string value)
    {
        // Only an exact "1" turns yes on, so values like "true" or "Y" show as no. no is always
        // set to the opposite of yes.
        yes.Checked = value.Equals("1");
        no.Checked = !yes.Checked;
    }

    private void ShowNamedValue(RadioButton yes, RadioButton no, TextBox nameBox, string value)
    {
        // For "1/Color" this checks yes, enables the box and shows "Color". The name is the second
        // '/'-separated part, so "1/A/B" shows only "A". A non-zero value without '/' makes index
        // [1] throw, and showData's catch handles it.
        if (!value.Equals("0") && !string.IsNullOrEmpty(value))
        {
            yes.Checked = true;
            no.Checked = false;
            nameBox.Text = value.Split(new char[] { '/' })[1];
            nameBox.Enabled = true;
        }
        else
        {
            // "0" and empty values land here: yes is unchecked and the name box is cleared.
            yes.Checked = false;
            nameBox.Text = "";
        }
    }

    #endregion
}
