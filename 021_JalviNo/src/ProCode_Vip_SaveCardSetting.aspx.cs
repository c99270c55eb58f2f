/*
 * Code-behind for a page that edits stored-value card parameters and the table that turns points
 * into stored value. On first load, Page_Load calls showData, which reads each parameter from one
 * shared SettingConverter built over SysList and fills the radio pairs and text boxes.
 * btnSave_Click checks the inputs, writes every parameter back through SetSystemValue, then calls
 * SaveSystemValues once and shows the data again if that succeeds. The points-to-value rows go
 * through RMVipSaveSetBll instead: Add and Del change them and BindingGv rebinds gv1.
 * IsExistVipAcc is registered for AjaxPro so client script can ask whether a points tier already
 * exists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Vip_SaveCardSetting : BasePage
{
    /// <summary>
    /// Upper-case names of the parameters passed to the SettingConverter; each key that
    /// btnSave_Click writes appears here in upper case. Being static, the one list is shared by all
    /// page instances.
    /// </summary>
    private static System.Collections.Generic.List<string> SysList = new System.Collections.Generic.List<string>() { "POS_SAV_PLUS", "VIP_SAV_AMT_EQUAL", "POS_VIPSAV_BRANCH", "POS_SAV_PRNFLOW", "POS_SAV_PRNNAME", "POS_SAV_PRNAMT", "POS_SPEC_SAV_PRNAMT","VIP_TO_SAVAMT_ACCU", "VIP_TO_SAVAMT_AMT", "POS_SAV_MIN", "POS_SAV_PRINT_NUM", "GRANT_AMT_BELOW", "VIP_TO_SAVAMT_ACCM", "POS_SAV_REBATE_NUM", "POS_SAV_TKZF", "MOD_PRESENT_SPEC", "POS_SPEC_PAY", "POS_SAV_DISCOUNT_TIPS", "VIP_SAVE_TOPLIMIT", "VIP_SAVAMT_TOPLIMIT", "VIP_LOWER_AMTLIMIT", "VIP_RATAMT_TOPLIMIT", "VIP_DAY_LIMIT", "VIP_MONTH_LIMIT" };
    RMVipAmtSetBll _rmVipAmtBll = new RMVipAmtSetBll();
    /// <summary>
    /// Business object for the points-to-stored-value rows, used by Add, Del and BindingGv.
    /// </summary>
    RMVipSaveSetBll _rmVipSaveBll = new RMVipSaveSetBll();
    /// <summary>
    /// One converter per page instance, so GetSystemValue reads and SetSystemValue writes in one
    /// request all go through the same object before SaveSystemValues is called.
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList);
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with AjaxPro, which lets client script call the
        // [AjaxPro.AjaxMethod] member IsExistVipAcc.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_SaveCardSetting), this.Page);
        BasePage.RegisterJs2("divQueryHeight", "SetDivHegith(1, '', 'divQuery',55);", this.Page);

        if (!Page.IsPostBack)
        {
            // The grant reminder box is enabled only when the separate saving_grant_set parameter
            // is "1". When it is not, the box keeps its markup state, and btnSave_Click then
            // tolerates unparsable text in it.
            if (GetValueByPramId("saving_grant_set") == "1")
            {
                txtSavingGrantAmt.Enabled = true;
            }

            // Must be set on the first request because the postback check below casts
            // ViewState["SaveCardScroll"] straight to bool, and a missing entry would make that
            // cast fail.
            this.ViewState["SaveCardScroll"] = false;
            showData();
            BasePage.RegisterJs("$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
        }

        //如果判断需要滚动条回滚则回滚
        if (IsPostBack & (bool)this.ViewState["SaveCardScroll"])
        {
            // Runs only on a postback where the flag is true; the flag is reset right after, so
            // the scroll script is emitted once per time it is raised.
            BasePage.RegisterJs("$('#divTree').height(window.screen.availHeight-window.screenTop - 80);document.getElementById('divQuery').scrollTop=632;", this.Page);
            BasePage.RegisterJs2("divGv1", "$('#divTree').height(window.screen.availHeight-window.screenTop - 80);document.getElementById('divGv1').scrollTop=360;", this.Page);
            this.ViewState["SaveCardScroll"] = false;
        }
    }

    //控件保存
    public void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            //1.积分对储值转换变量
            decimal dec_fz;
            decimal dec_sj;
            // Empty boxes count as zero, but non-numeric text makes Convert.ToDecimal throw, which
            // lands in the catch at the end and shows the save-failed alert with the exception
            // message.
            if (txtScore.Text.Trim() == "")
            {
                dec_fz = 0;
            }
            else
            {
                dec_fz = Convert.ToDecimal(txtScore.Text.Trim());
            }

            if (txtSavValue.Text.Trim() == "")
            {
                dec_sj = 0;
            }
            else
            {
                dec_sj = Convert.ToDecimal(txtSavValue.Text.Trim());
            }
            // Points without a value are rejected: score "100" with value "" gives dec_fz=100 and
            // dec_sj=0, so the alert shows and nothing is saved. Value without points (0 and 50)
            // passes.
            if (dec_fz > 0 && dec_sj == 0)
            {
                BasePage.Alert("积分转储值参数，请设置换取储值金额，此金额不能为0或空！", this.Page);
                return;
            }

            int iSavPrnNum = 1;
            if (string.IsNullOrEmpty(txtSavPrintNum.Text.Trim()))
            {
                BasePage.Alert("前台储值卡充值打印小票份数不能为空！", this.Page);
                return;
            }
            // int.TryParse accepts surrounding spaces by default, so " 2 " passes here; the value
            // later saved is re-derived from the trimmed text with SIString.TryInt.
            if (!int.TryParse(txtSavPrintNum.Text, out iSavPrnNum))
            {
                BasePage.Alert("前台储值卡充值打印小票份数有误！", this.Page);
                return;
            }

            decimal decSavingGrantAmt = 0;
            // A parse failure blocks saving only while the box is enabled. If it is disabled, text
            // such as "" or "abc" passes this check and is saved as-is, trimmed, under
            // grant_amt_below.
            if (!decimal.TryParse(txtSavingGrantAmt.Text, out decSavingGrantAmt) && txtSavingGrantAmt.Enabled)
            {
                BasePage.Alert("加盟店储值授权金额最低提醒值有误！", this.Page);
                return;
            }

            //检查储值卡储值最高限制
            if (SIString.TryDec(txtVipSaveAmtTopLimit.Text) > 0 && SIString.TryDec(txtVipSaveAmtTopLimit.Text) < SIString.TryDec(txtSavLimitAmt.Text))
            {
                // Reached when txtVipSaveAmtTopLimit holds a positive amount below txtSavLimitAmt,
                // e.g. 100 against 200. A limit of 0 skips the comparison entirely.
                BasePage.Alert("储值卡余额上限不能小于储值卡留底金额 ！", this.Page);
                return;
            }
            //检查储值卡最低消费金额
            if (SIString.TryDec(txtVipLowerAmtLimit.Text) > 0 && SIString.TryDec(txtVipLowerAmtLimit.Text) < 0)
            {
                BasePage.Alert("储值卡付款最低金额限制不能小于0 ！", this.Page);
                return;
            }
            //检查储值卡最高金额比例限制
            if (SIString.TryDec(txtVipRatioAmtTopLimit.Text) > 0 && (SIString.TryDec(txtVipRatioAmtTopLimit.Text) < 0 || SIString.TryDec(txtVipRatioAmtTopLimit.Text) > 100))
            {
                BasePage.Alert("储值卡付款最高比例限制必须大于0且小于等于100 ！", this.Page);
                return;
            }

            //检查储值卡每日限额金额
            if (string.IsNullOrEmpty(txtDayLimit.Text))
            {
                // Only a truly empty box is caught here. Whitespace passes IsNullOrEmpty and is
                // left for SIString.TryDec to interpret.
                BasePage.Alert("储值卡每日限额不能为空", this.Page);
                txtDayLimit.Focus();
                return;
            }
            //检查储值卡每月限额金额
            if (string.IsNullOrEmpty(txtMonthLimit.Text))
            {
                BasePage.Alert("储值卡每月限额不能为空", this.Page);
                txtMonthLimit.Focus();
                return;
            }
            // A month limit of 0 disables the comparison. With day 500 and month 300 the save
            // stops; with day 500 and month 0 it goes on.
            var iDayLimit = SIString.TryDec(txtDayLimit.Text);
            var iMonthLimit = SIString.TryDec(txtMonthLimit.Text);
            if (iMonthLimit > 0 && iMonthLimit < iDayLimit)
            {
                BasePage.Alert("储值卡每月限额不得小于每日限额！", this.Page);
                return;
            }

            //2.写入数据库
            SetValueByPramId("pos_sav_plus", rdo1.Checked ? "1" : "0");
            // Each radio pair is stored as "1" when its Yes button is checked and "0" otherwise,
            // the same encoding showData reads back with Equals("1").
            SetValueByPramId("vip_sav_amt_equal", rdoSaveAmtEqualY.Checked ? "1" : "0");
            SetValueByPramId("pos_vipsav_branch", rdoVipSavBranch.Checked ? "1" : "0");
            SetValueByPramId("pos_sav_prnflow", rdo2.Checked ? "1" : "0");
            SetValueByPramId("pos_sav_prnname", rdo3.Checked ? "1" : "0");
            SetValueByPramId("pos_sav_prnamt", rdoPosSavPrnAmtY.Checked ? "1" : "0");
            SetValueByPramId("pos_spec_sav_prnamt", rdoPosSpecSavPrnAmtY.Checked ? "1" : "0");

            //积分转储值，目标保存的值机智，统一格式，去掉积分的最后一个点.
            string fenzhi = txtScore.Text.Trim();
            // Round-tripping through decimal normalises the text, e.g. "010" becomes "10" and
            // "10." becomes "10". Decimal keeps its scale, so "10.50" stays "10.50". An empty box
            // is saved as an empty string.
            if (!string.IsNullOrEmpty(fenzhi))
            {
                fenzhi = System.Convert.ToDecimal(fenzhi).ToString();
            }

            // Although the conversion rows go through RMVipSaveSetBll, the current points and
            // value boxes are also stored as parameters here.
            SetValueByPramId("vip_to_savamt_accu", fenzhi);

            string sj = txtSavValue.Text.Trim();
            if (!string.IsNullOrEmpty(sj))
            {
                sj = System.Convert.ToDecimal(sj).ToString();
            }

            SetValueByPramId("vip_to_savamt_amt", sj);
            //积分转储值参数end

            //储值卡储值最低消费金额
            string saveAmt = txtSavLimitAmt.Text.Trim();
            if (!string.IsNullOrEmpty(saveAmt))
            {
                saveAmt = System.Convert.ToDecimal(saveAmt).ToString();
            }
            SetValueByPramId("pos_sav_min", saveAmt);

            //前台储值卡充值打印小票份数
            SetValueByPramId("pos_sav_print_num", SIString.TryInt(txtSavPrintNum.Text.Trim(),1).ToString());
            //总部储值卡充值加盟店授权低于金额提醒
            SetValueByPramId("grant_amt_below", txtSavingGrantAmt.Text.Trim());

            // 是否根据积分累计倍数计算储值金额
            SetValueByPramId("vip_to_savamt_accm", rdoVip2SavAmtByAccMultipleOn.Checked ? "1" : "0");

            //储值返利每次操作信息累积到储值数据的份数
            SetValueByPramId("pos_sav_rebate_num", SIString.TryInt(txtReBateNum.Text.Trim(), 1).ToString());

            // 储值卡退还现金直接在退货时执行
            SetValueByPramId("pos_sav_tkzf", rdoCardTKZFY.Checked ? "1" : "0");
            //可以修改赠送的特价金额
            SetValueByPramId("mod_present_spec", rdoModifyPresentSpecY.Checked ? "1" : "0");
            // The discount-tips value is chosen below: No gives "0", Yes with the first tip gives
            // "1", Yes with the second gives "2". Yes with neither tip checked writes nothing, so
            // the converter keeps whatever value it held.
            SetValueByPramId("pos_spec_pay", rdoSpecPayY.Checked ? "1" : "0");
            //积分折抵操作2015-02-06 0：优惠无提示，1：提示-积分折抵
            if (rdoDiscountN.Checked)
            {
                // Disabling the tip buttons here matches the state showData gives for "0", so the
                // page looks the same before the reload.
                rdoDisTips1.Enabled = false;
                rdoDisTips2.Enabled = false;
                _settingConverter.SetSystemValue("pos_sav_discount_tips", "0");
            }
            else if (rdoDiscountY.Checked)
            {
                if (rdoDisTips1.Checked)
                {
                    _settingConverter.SetSystemValue("pos_sav_discount_tips", "1");
                }
                else if (rdoDisTips2.Checked)
                {
                    //输出提示信息：优惠折算过多
                    _settingConverter.SetSystemValue("pos_sav_discount_tips", "2");
                }
            }

            //储值卡余额上限
            SetValueByPramId("vip_save_toplimit", SIString.TryDec(txtVipSaveTopLimit.Text).ToString("0.00"));
            //储值卡充值上限
            SetValueByPramId("vip_savamt_toplimit", SIString.TryDec(txtVipSaveAmtTopLimit.Text).ToString("0.00"));
            //储值卡付款最低金额
            SetValueByPramId("vip_lower_amtlimit", SIString.TryDec(txtVipLowerAmtLimit.Text).ToString("0.00"));
            //储值卡付款最高占比
            SetValueByPramId("vip_ratamt_toplimit", SIString.TryDec(txtVipRatioAmtTopLimit.Text).ToString("0.00"));

            //储值卡每日限额
            string iDayLimitInt = SIString.TryDec(txtDayLimit.Text).ToString("0.00");
            // Saved as a decimal string with two places despite the Int in the variable name, e.g.
            // "300" becomes "300.00".
            SetValueByPramId("vip_day_limit", iDayLimitInt);
            //储值卡每月限额
            string iMonthLimitInt = SIString.TryDec(txtMonthLimit.Text).ToString("0.00");
            SetValueByPramId("vip_month_limit", iMonthLimitInt);

            // All SetSystemValue calls above come before this single SaveSystemValues call. If it
            // reports failure, its Message is alerted and the form is not reloaded, so the user's
            // unsaved inputs stay visible.
            var res = _settingConverter.SaveSystemValues();
            if (!res.IsSuccess)
            {
                BasePage.Alert(res.Message,this.Page);
                return;
            }

            //保存成功后给出成功提示，并且重新展示数据
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW15",
                "<script>alert('保存成功!\\r\\n注意：如果您已经打开了储值卡充值窗口，必\\r\\n"
                + "须重新打开此窗口才能应用新的储值参数控制!');</script>", false);
            // Reloads every control from the converter, so the form shows the stored, normalised
            // values such as "12.50" instead of the typed text.
            showData();
        }
        catch (Exception ex)
        {
            // ex.Message is encoded for the script string, so its quotes and line breaks cannot
            // break the alert.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW16",
                "<script>alert('保存失败!\\n" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>", false);
        }
    }

    //绑定字段属性
    private void setAttribute(RadioButton control, string value, string key = "data-id")
    {
        // Puts the parameter key on the radio button as an HTML attribute (data-id by default) so
        // client script can tell which parameter a button belongs to.
        control.Attributes.Add(key, value);
    }

    /// <summary>
    /// 从数据库中获取数据并且进行各控件显示.
    /// </summary>
    private void showData()
    {
        // Any exception in this block drops to the generic display-error alert, and the controls
        // after the failing step keep their previous state.
        try
        {
            //积分兑换储值参数
            setAttribute(rdo1, "pos_sav_plus");
            rdo1.Checked = GetValueByPramId("pos_sav_plus").Equals("1");
            // The No button is always the inverse of Yes, so exactly one button of each pair is
            // checked after loading.
            rdo1_2.Checked = !rdo1.Checked;

            //退卡直接原路退款参数 start
            setAttribute(rdoCardTKZFY, "pos_sav_tkzf");
            // Uses the defaulting overload: an empty or whitespace-only stored value counts as
            // "1", so the refund option shows as Yes until it is explicitly saved as "0".
            rdoCardTKZFY.Checked = GetValueByPramId("pos_sav_tkzf", "1").Equals("1");
            rdoCardTKZFN.Checked = !rdoCardTKZFY.Checked;

            //退卡直接原路退款参数 end
            //储值退货特价赠送参数 start
            setAttribute(rdoModifyPresentSpecY, "mod_present_spec");
            rdoModifyPresentSpecY.Checked = GetValueByPramId("mod_present_spec", "0").Equals("1");
            rdoModifyPresentSpecN.Checked = !rdoModifyPresentSpecY.Checked;
            //储值退货特价赠送参数 end

            //储值卡特价支付 start
            setAttribute(rdoSpecPayY, "pos_spec_pay");
            rdoSpecPayY.Checked = GetValueByPramId("pos_spec_pay", "0").Equals("1");
            rdoSpecPayN.Checked = !rdoSpecPayY.Checked;
            //储值卡特价支付 end

            //储值赠送额每次储值计算是否按累计额
            setAttribute(rdoSaveAmtEqualY, "vip_sav_amt_equal");
            rdoSaveAmtEqualY.Checked = GetValueByPramId("vip_sav_amt_equal").Equals("1");
            rdoSaveAmtEqualN.Checked = !rdoSaveAmtEqualY.Checked;

            //储值小票打印流水单号控制参数
            setAttribute(rdo2, "pos_sav_prnflow");
            rdo2.Checked = GetValueByPramId("pos_sav_prnflow").Equals("1");
            rdo2_2.Checked = !rdo2.Checked;

            //储值小票打店面名称控制参数
            setAttribute(rdo3, "pos_sav_prnname");
            rdo3.Checked = GetValueByPramId("pos_sav_prnname").Equals("1");
            rdo3_2.Checked = !rdo3.Checked;

            //POS储值卡充值小票是否打印储值金额
            setAttribute(rdoPosSavPrnAmtY, "pos_sav_prnamt");
            // Reads the converter directly with default "0"; only an exact "1" checks Yes, so a
            // value with surrounding spaces would show as No, unlike the trimming GetValueByPramId
            // calls.
            rdoPosSavPrnAmtY.Checked = _settingConverter.GetSystemValue("pos_sav_prnamt", "0") == "1";
            rdoPosSavPrnAmtN.Checked = !rdoPosSavPrnAmtY.Checked;

            setAttribute(rdoPosSpecSavPrnAmtY, "pos_spec_sav_prnamt");
            rdoPosSpecSavPrnAmtY.Checked = _settingConverter.GetSystemValue("pos_spec_sav_prnamt", "0") == "1";
            rdoPosSpecSavPrnAmtN.Checked = !rdoPosSpecSavPrnAmtY.Checked;

            //积分对储值转换数据展示
            BindingGv();
            //储值金额最低消费limit
            txtSavLimitAmt.Text = GetValueByPramId("pos_sav_min").Trim();
            //会员储值折扣控制
            setAttribute(rdoVipSavBranch, "pos_vipsav_branch");
            rdoVipSavBranch.Checked = GetValueByPramId("pos_vipsav_branch").Equals("1");
            rdoVipSavBranch_2.Checked = !rdoVipSavBranch.Checked;

            //前台储值卡充值打印小票份数
            txtSavPrintNum.Text = SIString.TryInt(GetValueByPramId("pos_sav_print_num"), 1).ToString();
            //储值返利每次操作信息累积到储值数据的份数
            txtReBateNum.Text = SIString.TryInt(GetValueByPramId("pos_sav_rebate_num"), 0).ToString();
            //总部储值卡充值加盟店授权低于金额提醒
            txtSavingGrantAmt.Text = GetValueByPramId("grant_amt_below").Trim();
            //是否根据积分累计倍数计算储值金额
            setAttribute(rdoVip2SavAmtByAccMultipleOn, "vip_to_savamt_accm");
            rdoVip2SavAmtByAccMultipleOn.Checked = _settingConverter.GetSystemValue("vip_to_savamt_accm", "0") == "1";
            rdoVip2SavAmtByAccMultipleOff.Checked = !rdoVip2SavAmtByAccMultipleOn.Checked;
            //储值卡余额上限
            txtVipSaveTopLimit.Text = SIString.TryDec(GetValueByPramId("vip_save_toplimit").Trim()).ToString("0.00");
            //储值卡充值上限
            txtVipSaveAmtTopLimit.Text = SIString.TryDec(GetValueByPramId("vip_savamt_toplimit").Trim()).ToString("0.00");
            //储值卡消费最低金额
            txtVipLowerAmtLimit.Text = SIString.TryDec(GetValueByPramId("vip_lower_amtlimit").Trim()).ToString("0.00");
            //储值卡消费最高比例
            txtVipRatioAmtTopLimit.Text = SIString.TryDec(GetValueByPramId("vip_ratamt_toplimit").Trim()).ToString("0.00");

            //云1.4储值卡日限额
            var dayLimit = _settingConverter.GetSystemValue("vip_day_limit");
            // The day and month boxes are only filled when a value is stored; otherwise they keep
            // their current text. Left empty, that text blocks saving through the empty-box checks
            // in btnSave_Click.
            if (!string.IsNullOrEmpty(dayLimit))
            {
                txtDayLimit.Text = SIString.TryDec(dayLimit).ToString("0.00");
            }

            //云1.4储值卡月限
            var monthLimit = _settingConverter.GetSystemValue("vip_month_limit");
            if (!string.IsNullOrEmpty(monthLimit))
            {
                txtMonthLimit.Text = SIString.TryDec(monthLimit).ToString("0.00");
            }

            //积分折抵操作2015-02-06 0：优惠无提示，1：提示-积分折抵
            string sav_discount_tips = "";
            sav_discount_tips = _settingConverter.GetSystemValue("pos_sav_discount_tips");
            // "1" selects Yes with the first tip, "2" selects Yes with the second, and any other
            // value, including empty, selects No with both tip buttons disabled.
            if (sav_discount_tips.Equals("1"))
            {
                rdoDiscountY.Checked = true;
                rdoDisTips1.Checked = true;
                rdoDisTips1.Enabled = true;
                rdoDisTips2.Enabled = true;
                rdoDisTips2.Checked = false;
            }
            else if (sav_discount_tips.Equals("2"))
            {
                rdoDiscountY.Checked = true;
                rdoDisTips2.Enabled = true;
                rdoDisTips2.Checked = true;
                rdoDisTips1.Enabled = true;
                rdoDisTips1.Checked = false;
            }
            else
            {
                rdoDiscountN.Checked = true;
                rdoDiscountY.Checked = false;
                rdoDisTips1.Enabled = false;
                rdoDisTips2.Enabled = false;
            }
        }
        catch
        {
            // Uses the fixed key "SHOW", so a second registration of this alert in the same
            // request is not added again.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
                "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// 获取字段值
    /// </summary>
    /// <param name="pramId"></param>
    /// <returns></returns>
    private string GetValueByPramId(string pramId)
    {
        // Trims whatever the converter returns, so callers compare against "1" without worrying
        // about padding.
        return _settingConverter.GetSystemValue(pramId).Trim();
    }

    /// <summary>
    /// 获取字段值，未获取到则用默认值
    /// </summary>
    /// <param name="pramId"></param>
    /// <param name="deValue"></param>
    /// <returns></returns>
    private string GetValueByPramId(string pramId, string deValue)
    {
        string str = string.Empty;
        str = _settingConverter.GetSystemValue(pramId).Trim();
        // Trimming first means a whitespace-only value like "  " also falls back to deValue.
        if (string.IsNullOrEmpty(str) || str == "")
        {
            str = deValue;
        }
        return str;
    }

    /// <summary>
    /// 设置字段值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool SetValueByPramId(string key, string value)
    {
        // Returns the converter's result, but btnSave_Click ignores it and relies on
        // SaveSystemValues for success or failure.
        return _settingConverter.SetSystemValue(key, value);
    }
    //积分对储值转换 begin

    //添加储值兑换极限
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Add();
    }
    //删除储值兑换极限
    protected void btnDel_Click(object sender, EventArgs e)
    {
        Del();
    }
    /// <summary>
    /// 添加
    /// </summary>
    private void Add()
    {
        // The model takes points and amount from the same boxes btnSave_Click uses, so adding a
        // row reads the current txtScore and txtSavValue.
        t_vip_acctoamt_set model = GetModel();

        // An amount of zero is rejected, e.g. points 100 with an empty or 0 value box.
        if (model.vip_amt == 0 && model.vip_amt != null)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！金额不能为零！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }
        // Caps the amount: 10000000 is accepted, 10000000.01 is rejected.
        if (model.vip_amt > 10000000 && model.vip_amt != null)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！金额不能大于10000000！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }

        //判断储值兑换积分换算比例不能小于0，远期可以存0，表示储值卡到极限金额时，其它的收入尽量积分

        if (model.vip_acc < 0)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！对应积分必须大于等于零！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }

        int iResult = 0;//执行结果更新变量
        string sMsg = "";//执行消息

        

        try
        {
            // Only a return value of 1 counts as inserted; anything else leads to the
            // duplicate-tier message below.
            iResult = _rmVipSaveBll.InsertVipAcc2SavAmt(model);
        }
        catch(Exception ex)
        {
            // Single quotes are removed so the message cannot end the JavaScript string in the
            // alert early.
            sMsg = ex.Message.Replace("'", "");
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！" + sMsg + "');document.getElementById('divQuery').scrollTop=652;</script>", false);
        }
        // On success the grid is rebound and both boxes are cleared, ready for the next tier.
        if (iResult == 1)
        {
            BindingGv();
            txtScore.Text = "";
            txtSavValue.Text = "";
            txtScore.Focus();
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }

        // Reached when the insert did not return 1, including after an exception. All these
        // scripts share the key "myshow", and a second registration with the same type and key is
        // ignored, so after an exception the error alert is the one that runs.
        txtScore.Text = "";
        txtSavValue.Text = "";
        txtScore.Focus();
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！该积分档已存在列表中！');document.getElementById('divQuery').scrollTop=652;</script>", false);

    }

    private void Del()
    {
        // hidNO1 carries the identifier of the grid row selected on the client; empty means no row
        // was chosen.
        string no = hidNO1.Text;
        if (string.IsNullOrEmpty(no))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('请选中一行进行删除！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }
        // The grid is rebound only after a successful delete; a failed delete leaves it as it was.
        if (_rmVipSaveBll.DelVipAcc2SavAmt(no))
        {
            BindingGv();
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }

        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "del", "<script>Alert('删除失败！');document.getElementById('divQuery').scrollTop=652;</script>", false);
        return;
    }

    /// <summary>
    /// 获取实体类
    /// </summary>
    /// <returns></returns>
    private t_vip_acctoamt_set GetModel()
    {
        t_vip_acctoamt_set model = new t_vip_acctoamt_set();
        // "0" marks rows for stored-value cards; IsExistVipAcc filters on the same card_type.
        model.card_type = "0";//针对储值卡
        // Records the server's local time and the current operator on each new row.
        model.oper_date = System.DateTime.Now;
        model.oper_id = GVar.OperId;
        model.vip_acc = SIString.TryDec(txtScore.Text.Trim());
        model.vip_amt = SIString.TryDec(txtSavValue.Text.Trim());
        return model;
    }

    /// <summary>
    /// 判断是否是已存积分档
    /// </summary>
    /// <param name="vip_acc"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public bool IsExistVipAcc(string vip_acc)
    {
        string strResult = "";
        bool bExist = true;
        string sTable = "t_vip_acctoamt_set";
        // Doubles single quotes in the user value before putting it in the SQL filter, e.g. "1'0"
        // becomes "1''0". A null argument becomes an empty string.
        string sFilter = " and card_type='0' and vip_acc='" + (vip_acc ?? "").Replace("'", "''") + "' ";
        string sField = "vip_amt";
        // The result is whatever GetListCode returns; the vip_amt it writes into strResult is not
        // used, and the initial true is always overwritten.
        bExist = PubClass.GetListCode(null, sTable, sFilter, sField, ref strResult);
        return bExist;
    }
    //积分对储值转换 end
    /// <summary>
    /// 积分兑换储值表绑定
    /// </summary>
    private void BindingGv()
    {
        // Applies the shared column settings to gv1 before each bind.
        ColumnsSetting.SetGeneralColunms(gv1);
        var dt = _rmVipSaveBll.GetAcctoAmtList();
        // An empty table gets one blank row so the grid still renders a row. If the table is null,
        // no row is added and the grid is bound to null.
        if (dt != null && dt.Rows.Count < 1)
        {
            dt.Rows.Add(dt.NewRow());
        }

        gv1.DataSource = dt;
        gv1.DataBind();
    }
    //积分折抵提示radio
    protected void rdoDiscountY_CheckedChanged(object sender, EventArgs e)
    {
        // Enabling the tip buttons only makes them selectable; which tip is stored is decided when
        // btnSave_Click runs.
        if (rdoDiscountY.Checked)
        {
            rdoDisTips1.Enabled = true;
            rdoDisTips2.Enabled = true;
        }
    }

    //积分折抵提示radio
    protected void rdoDiscountN_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoDiscountN.Checked)
        {
            // Turning the discount off disables both tip buttons and resets the choice to the
            // first tip. That way, switching back to Yes starts with one tip checked.
            rdoDisTips1.Enabled = false;
            rdoDisTips2.Enabled = false;
            rdoDisTips1.Checked = true;
            rdoDisTips2.Checked = false;
        }
    }
}
