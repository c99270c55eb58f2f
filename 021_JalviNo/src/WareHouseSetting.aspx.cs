/*
 * Edits warehouse system settings through a SettingConverter built with a fixed list of keys. On
 * the first load, Show reads the stored values into radio buttons, a checkbox and a multiplier
 * text box. btnSave_Click validates the multiplier, Save stages every control with SetSystemValue
 * and logs each setting, and SaveSystemValues then persists them. btnDefault_Click resets two
 * settings and reloads. The CheckedChanged handlers enable the tip modes only while the zero-stock
 * prompt is on, and the headquarters-only checkbox only under the second mode.
 */
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Core;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.HtmlControls;


/// <summary>
/// 仓库设置Form.
/// </summary>
public partial class ProCode_Stm_WareHouseSetting : BasePage
{
    /// <summary>
    /// Static fields are initialized before instance fields, so SysList is already filled here even
    /// though it is declared below. A new converter is created for every request.
    /// </summary>
    private SettingConverter _settingConverter = new SettingConverter(SysList);

    /// <summary>
    /// These are nine keys naming the settings Show and Save use, some in a different letter case
    /// from the strings passed there.
    /// </summary>
    static List<string> SysList = new List<string>(new string[] { "ISPDORZCBYHEAD", "YP_LINKAGE_NUM", "PROMPT_ZERO", "PROMPT_ZERO_ONLYHQ", "LOOK_OTHER_STOCK", "CH_CHECK_QTY", "cost_price_to_in_price", "cr_sheet_realqty",
        "rt_avg_cost_price"});

    protected void Page_Load(object sender, EventArgs e)
    {

        // Loading only on the first request keeps a postback from overwriting the user's unsaved
        // choices before the click handlers read them.
        if (!IsPostBack)
        {
            Show();
        }
        // Registered on every request, including postbacks, so the sizing script runs again after
        // each round trip.
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);

    }

    /// <summary>
    /// 保存.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            int inTimes = 0;
            // TryParse rejects empty text and non-integers such as "1.5". Of the integers, 0 and
            // anything from 2 up are accepted; 1 and negatives such as -3 are refused.
            if (!int.TryParse(txtCostInPriceTimes.Text, out inTimes))
            {
                Alert("[日结成本价超出进价N(或1/N)倍时取门店进价]倍数设置不正确!", this.Page);
                txtCostInPriceTimes.Focus(); return;
            }
            else
            {
                if (inTimes!=0 && inTimes<=1)
                {
                    Alert("[日结成本价超出进价N(或1/N)倍时取门店进价]倍数必须大于1才有效!", this.Page);
                    txtCostInPriceTimes.Focus(); return;
                }
            }
            // Writes the parsed number back, so " 02" becomes "2", because Save stores the text
            // box contents rather than inTimes.
            txtCostInPriceTimes.Text = inTimes.ToString();
            // Save only stages values; SaveSystemValues persists them, so this order must hold. On
            // a failed result its message is shown and no success alert follows.
            Save();
            ResultResponse<bool> result = _settingConverter.SaveSystemValues();
            if (!result.IsSuccess)
            {
                Alert(result.Message, this.Page);
                return;
            }
            string message = "保存成功!";
            Alert(message, this.Page);
        }
        catch (Exception ex)
        {
            Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 还原默认设置.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        // SetDefault resets only isPDorZCbyHead to 0 and yp_linkage_num to 1 and SaveSystemValues
        // stores them. Show then reloads every control from the stored values.
        try
        {
            SetDefault();
            _settingConverter.SaveSystemValues();
            Show();
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 应用到分店零库存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoStoreN_CheckedChanged(object sender, EventArgs e)
    {
        // Turning the prompt off disables both tip modes, resets the choice to the first mode, and
        // clears and disables the checkbox, so Save then stores 0 for both prompt keys.
        if (rdoStoreN.Checked)
        {
            rdoTips1.Enabled = false; ;
            rdoTips2.Enabled = false;
            rdoTips1.Checked = true;  //回选为默认状态
            rdoTips2.Checked = false;
            cbxTips.Checked = false;
            cbxTips.Enabled = false;
        }
    }

    /// <summary>
    /// 选中提示零库存时，总店使用提示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoTips1_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoTips1.Checked)
        {
            // The headquarters-only option belongs to the second tip mode, so choosing the first
            // clears and disables it.
            cbxTips.Checked = false;
            cbxTips.Enabled = false;
        }
    }

    /// <summary>
    /// 选中提示零库存时，总店使用提示 根据不同选择的情况判断 禁用或使用提示复选框
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoTips2_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoTips2.Checked)
        {
            // Enables the checkbox without checking it.
            cbxTips.Enabled = true;
        }
    }

    /// <summary>
    /// 直接选中应用到分店零库存的 是时 判断提示框的显示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoStoreY_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoStoreY.Checked)
        {
            // Enables the tip modes but leaves their checked state as last set.
            rdoTips1.Enabled = true; ;
            rdoTips2.Enabled = true;
        }
    }

    /// <summary>
    /// 显示方法.
    /// </summary>
    private void Show()
    {
        // Three reads pass a second argument of "0": isPDorZCbyHead, prompt_zero_OnlyHQ and
        // cost_price_to_in_price. The others use the one-argument form. Each radio pair is set
        // both ways so one button of the pair shows checked.
        try
        {
            //盘点单/商品指定库存行数
            if (_settingConverter.GetSystemValue("isPDorZCbyHead", "0").Equals("1"))
            {
                rdoPDorZCbyHeadY.Checked = true;
                rdoPDorZCbyHeadN.Checked = false;
            }
            else
            {
                rdoPDorZCbyHeadY.Checked = false;
                rdoPDorZCbyHeadN.Checked = true;
            }
            if (_settingConverter.GetSystemValue("yp_linkage_num").Equals("1"))
            {
                rdoYPLinkageY.Checked = true;
                rdoYPLinkageN.Checked = false;
            }
            else
            {
                rdoYPLinkageN.Checked = true;
                rdoYPLinkageY.Checked = false;
            }


            /*控制条码零库存*/
            string value;
            value = "";
            // prompt_zero has three states. "1" turns the prompt on in the first tip mode. "2"
            // turns it on in the second mode, with the checkbox taken from prompt_zero_OnlyHQ. Any
            // other value turns it off with every tip control disabled.
            value = _settingConverter.GetSystemValue("prompt_zero");
            if (value.Equals("1"))
            {
                rdoStoreY.Checked = true;
                rdoTips1.Checked = true;
                rdoTips1.Enabled = true; ;
                rdoTips2.Enabled = true;
                cbxTips.Enabled = false;
                cbxTips.Checked = false;
                rdoTips2.Checked = false;
            }
            else if (value.Equals("2"))
            {
                rdoStoreY.Checked = true;
                rdoTips2.Checked = true;
                rdoTips1.Enabled = true; ;
                rdoTips2.Enabled = true;
                var prompt_Zero_OnlyHQ = _settingConverter.GetSystemValue("prompt_zero_OnlyHQ", "0");
                // Only "1" checks the box; it is enabled either way under mode "2".
                if (prompt_Zero_OnlyHQ == "1")
                {
                    cbxTips.Checked = true;
                }
                cbxTips.Enabled = true;
                rdoTips1.Checked = false;
            }
            else
            {
                rdoStoreN.Checked = true;
                rdoStoreY.Checked = false;
                rdoTips1.Enabled = false; ;
                rdoTips2.Enabled = false;
                cbxTips.Enabled = false;
                cbxTips.Checked = false;
            }

            if (_settingConverter.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.Look_Other_Stock).Equals("1"))
            {
                rdoStockQueryN.Checked = false;
                rdoStockQueryY.Checked = true;
            }
            else
            {
                rdoStockQueryN.Checked = true;
                rdoStockQueryY.Checked = false;
            }

            if (_settingConverter.GetSystemValue("ch_check_qty").Equals("1"))
            {
                rdoCHCheckQtyY.Checked = true;
                rdoCHCheckQtyN.Checked = false;
            }
            else
            {
                rdoCHCheckQtyN.Checked = true;
                rdoCHCheckQtyY.Checked = false;
            }

            if (_settingConverter.GetSystemValue("cr_sheet_realqty").Equals("1"))
            {
                rdoCRQtyY.Checked = true;
                rdoCRQtyN.Checked = false;
            }
            else
            {
                rdoCRQtyN.Checked = true;
                rdoCRQtyY.Checked = false;
            }

            if (_settingConverter.GetSystemValue("rt_avg_cost_price").Equals("1"))
            {
                rdoRtCostPriceY.Checked = true;
                rdoRtCostPriceN.Checked = false;
            }
            else
            {
                rdoRtCostPriceN.Checked = true;
                rdoRtCostPriceY.Checked = false;
            }

            // Shown exactly as stored; the multiplier check in btnSave_Click applies only when
            // saving.
            value = ""; value = _settingConverter.GetSystemValue("cost_price_to_in_price", "0");
            txtCostInPriceTimes.Text = value;
        }
        catch
        {
            // Any failure while reading shows one generic alert, and controls already set keep
            // their new state.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// Each setting is staged with SetSystemValue and then logged with GetOperLog, using this menu
    /// name, option code "U", the table name and the setting key. operAction is still empty for the
    /// first two logs.
    /// </summary>
    private void Save()
    {
        string operMenu = "仓库设置";
        string operAction = "";
        string syskey_Option_Save = "U";
        string aftOperValue = "";
        string tableName = "t_sys_system";

        //1 盘点单/商品指定库存行数
        var value = rdoPDorZCbyHeadY.Checked ? "1" : "0";
        // Stores "1" only when the Y button is checked; any other state stores "0".
        _settingConverter.SetSystemValue("isPDorZCbyHead", value);
        aftOperValue = rdoPDorZCbyHeadY.Checked ? "启用" : "不启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "isPDorZCbyHead");


        //2 录入商品时是否联动数量
        if (rdoYPLinkageN.Checked)
        {
            _settingConverter.SetSystemValue("yp_linkage_num", "0");
            aftOperValue = "不启用";
        }
        else if (rdoYPLinkageY.Checked)
        {
            _settingConverter.SetSystemValue("yp_linkage_num", "1");
            aftOperValue = "启用";
        }
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "yp_linkage_num");

        //门店出库商品统一弹出框使用
        if (rdoStoreN.Checked)
        {
            rdoTips1.Enabled = false; ;
            rdoTips2.Enabled = false;
            // N stores 0 for both keys, and Y with the first mode stores 1 and 0. Y with the
            // second mode stores 2, plus 1 or 0 from the checkbox, which is the encoding Show
            // decodes. If Y is checked with neither mode selected, neither key is staged.
            _settingConverter.SetSystemValue("prompt_zero", "0");
            _settingConverter.SetSystemValue("prompt_zero_OnlyHQ", "0");
        }
        else if (rdoStoreY.Checked)
        {
            if (rdoTips1.Checked)
            {
                _settingConverter.SetSystemValue("prompt_zero", "1");
                _settingConverter.SetSystemValue("prompt_zero_OnlyHQ", "0");
            }
            else if (rdoTips2.Checked)
            {
                _settingConverter.SetSystemValue("prompt_zero", "2");
                if (cbxTips.Checked)
                {
                    _settingConverter.SetSystemValue("prompt_zero_OnlyHQ", "1");
                }
                else
                {
                    _settingConverter.SetSystemValue("prompt_zero_OnlyHQ", "0");
                }
            }
        }


        // The log records only on or off, not the tip mode or the headquarters-only flag.
        operAction = "商品出库时，库存量不足时提示：" + (rdoStoreN.Checked ? "不启用" : "启用");
        aftOperValue = rdoStoreN.Checked ? "不启用" : "启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "prompt_zero");


        //1 总中心录入/修改/发送单据或单据出库时，允许分店查询其他分店库存
        if (rdoStockQueryN.Checked)
        {
            // Unlike the pairs below, any state other than N being checked stores "1".
            _settingConverter.SetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.Look_Other_Stock, "0");
        }
        else
        {
            _settingConverter.SetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.Look_Other_Stock, "1");
        }

        operAction = "允许分店查询其他分店库存：" + (rdoStockQueryY.Checked ? "启用" : "不启用");
        aftOperValue = rdoStockQueryY.Checked ? "启用" : "不启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, JalviNo.CalteNo.Domain.SystemKeyConstants.Look_Other_Stock);

        //2 复核单录入时细数量时，与原单数量不一致时进行提示
        if (rdoCHCheckQtyN.Checked)
        {
            // If neither button is checked, no value is staged, but the log below still says 启用
            // because it tests only the N button.
            _settingConverter.SetSystemValue("ch_check_qty", "0");
        }
        else if (rdoCHCheckQtyY.Checked)
        {
            _settingConverter.SetSystemValue("ch_check_qty", "1");
        }

        operAction = "复核单录入时细数量时，与原单数量不一致时进行提示：" + (rdoCHCheckQtyN.Checked ? "不启用" : "启用");
        aftOperValue = rdoCHCheckQtyN.Checked ? "不启用" : "启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "ch_check_qty");

        //3 存货盘点单允许录入负数
        if (rdoCRQtyN.Checked)
        {
            _settingConverter.SetSystemValue("cr_sheet_realqty", "0");
        }
        else if (rdoCRQtyY.Checked)
        {
            _settingConverter.SetSystemValue("cr_sheet_realqty", "1");
        }

        operAction = "存货盘点单允许录入负数：" + (rdoCRQtyN.Checked ? "不启用" : "启用");
        aftOperValue = rdoCRQtyN.Checked ? "不启用" : "启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "cr_sheet_realqty");

        //4 成本价核算采用实时移动加权平均算法
        if (rdoRtCostPriceN.Checked)
        {
            _settingConverter.SetSystemValue("rt_avg_cost_price", "0");
        }
        else if (rdoRtCostPriceY.Checked)
        {
            _settingConverter.SetSystemValue("rt_avg_cost_price", "1");
        }

        operAction = "成本价核算采用实时移动加权平均算法：" + (rdoRtCostPriceN.Checked ? "不启用" : "启用");
        aftOperValue = rdoRtCostPriceN.Checked ? "不启用" : "启用";
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "rt_avg_cost_price");

        //5 日结成本价使用门店进价时使用的倍数，售价参数
        _settingConverter.SetSystemValue("cost_price_to_in_price", txtCostInPriceTimes.Text.Trim());
        // When called from btnSave_Click, the stored text was already normalized there, so it is 0
        // or an integer of at least 2.
        operAction = "日结成本价超出进价N(或1/N)倍时取门店进价：" + txtCostInPriceTimes.Text;
        aftOperValue = txtCostInPriceTimes.Text;
        _settingConverter.GetOperLog(operMenu, operAction, syskey_Option_Save, aftOperValue, tableName, "cost_price_to_in_price");

    }

    /// <summary>
    /// 还原默认
    /// </summary>
    public void SetDefault()
    {
        // Only stages values; callers must call SaveSystemValues afterwards, as btnDefault_Click
        // does.
        _settingConverter.SetSystemValue("isPDorZCbyHead", "0");
        _settingConverter.SetSystemValue("yp_linkage_num", "1");
    }
}
