/*
 * Shows and saves one promotion flag of t_sys_system through a SettingConverter built over a
 * single key. On first load the stored value picks the Yes or No radio button. Saving writes the
 * choice, adds an operation log entry, and commits both through SaveSystemValues. The result of
 * the save is shown to the user in an alert.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Common;

/// <summary>
/// 特价设置 (menu 2101, a tab of the settings screen): the promotion settings of t_sys_system.
/// </summary>
public class ProCode_Spe_SpecialitySetting : BasePage
{
    protected RadioButton rdoItemSelectY;
    protected RadioButton rdoItemSelectN;
    protected Button btnSave;

    static List<string> SysList = new List<string>(new string[] { "PROMOTION_ITEMSELECT" });

    private SettingConverter _settingConverter = new SettingConverter(SysList);

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Show();
        }
    }

    private void Show()
    {
        //联机促销(PQ/DQ)只能选择非称重商品
        bool itemSelect = _settingConverter.GetSystemValue("promotion_itemselect", "0").Equals("1");
        rdoItemSelectY.Checked = itemSelect;
        rdoItemSelectN.Checked = !itemSelect;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The value and the log entry are set first and SaveSystemValues runs last. A failed
            // result shows its message, and an exception at any step shows the exception text.
            _settingConverter.SetSystemValue("promotion_itemselect", rdoItemSelectY.Checked ? "1" : "0");
            _settingConverter.GetOperLog("特价设置", "", "U", rdoItemSelectY.Checked ? "启用" : "不启用", "t_sys_system", "promotion_itemselect");
            ResultResponse<bool> result = _settingConverter.SaveSystemValues();
            if (!result.IsSuccess)
            {
                Alert(result.Message, this.Page);
                return;
            }
            Alert("保存成功!", this.Page);
        }
        catch (Exception ex)
        {
            Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }
}
