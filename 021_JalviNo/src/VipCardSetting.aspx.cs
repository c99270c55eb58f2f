/*
 * Edits the card-reading and card-number settings kept in the system configuration table. On the
 * first load, showData copies each stored value into its dropdown or text box. btnSave_Click
 * writes every control's value back under its key, and SetDefault writes fixed defaults and then
 * reloads the controls from storage. All reads and writes go through GetValueByPramId and
 * SetValueByPramId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using System.IO.Ports;

using JalviNo.eShop.FrameWorkLib;


public class ProCode_Vip_VipCardSetting : BasePage
{
    protected DropDownList ddlCardType, ddlIcwType, ddlConc, ddlIcType;
    protected TextBox txtCardNoPreText, txtCardNoAfterText, txtL, txtM1CardPwd;
    protected Button btnSave, btnDefault, btnClose;


    protected void Page_Load(object sender, EventArgs e)
    {
      
        if (!Page.IsPostBack)
        {
            showData();
        }
        // The layout script is registered on every request, postbacks included.
        RegisterJs("SetDivHegith(1, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);
    }


    public void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The card password is optional, but if one is entered it must be exactly 6 characters
            // after trimming.
            if (!string.IsNullOrEmpty(txtM1CardPwd.Text.Trim()))
            {
                if (txtM1CardPwd.Text.Trim().Length != 6)
                {
                    Alert("卡密码必须为6位,请重新输入!", this.Page);
                    txtM1CardPwd.Focus();
                    return;
                }
            }

            // Each setting is written with its own call, in this order, with trimmed text values.
            SetValueByPramId("pos_save_card_type", ddlCardType.SelectedValue);
            SetValueByPramId("pos_save_ictype", ddlIcType.SelectedValue);
            SetValueByPramId("pos_save_Read_type", ddlIcwType.SelectedValue);
            SetValueByPramId("pos_save_Read_Coe", ddlConc.SelectedValue);
            SetValueByPramId("pos_save_Read_s", txtL.Text.Trim());
            SetValueByPramId("pos_vipcard_header", txtCardNoPreText.Text.Trim());
            SetValueByPramId("pos_vipcard_footer", txtCardNoAfterText.Text.Trim());
            SetValueByPramId("M1", txtM1CardPwd.Text.Trim());

            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW15", "<script>alert('保存成功!');</script>", false);
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW16", "<script>alert('保存失败!" + ex.Message + "');</script>", false);
        }
    }

    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    /// <summary>
    /// 将配置回复为默认值
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Defaults are "NONE" for the four dropdown keys, "9600" for pos_save_Read_s, and
            // empty strings for the header, footer and M1 keys. showData then reloads the controls
            // from what was stored.
            SetValueByPramId("pos_save_card_type", "NONE");
            SetValueByPramId("pos_save_ictype", "NONE");
            SetValueByPramId("pos_save_Read_type", "NONE");
            SetValueByPramId("pos_save_Read_Coe", "NONE");
            SetValueByPramId("pos_save_Read_s", "9600");
            SetValueByPramId("pos_vipcard_header", "");
            SetValueByPramId("pos_vipcard_footer", "");
            SetValueByPramId("M1", "");
            showData();
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }

    private void showData()
    {
        try
        {

            // Assigning a stored value that a dropdown does not list throws. The catch then shows
            // one generic alert, and the controls after the failing one are left unchanged.
            this.ddlCardType.SelectedValue = GetValueByPramId("pos_save_card_type").Trim();
            this.ddlIcType.SelectedValue = GetValueByPramId("pos_save_ictype").Trim();
            this.ddlIcwType.SelectedValue = GetValueByPramId("pos_save_Read_type").Trim();
            this.ddlConc.SelectedValue = GetValueByPramId("pos_save_Read_Coe").Trim();
            this.txtL.Text = GetValueByPramId("pos_save_Read_s").Trim();
            txtCardNoPreText.Text = GetValueByPramId("pos_vipcard_header").Trim();
            txtCardNoAfterText.Text = GetValueByPramId("pos_vipcard_footer").Trim();
            txtM1CardPwd.Attributes.Add("Value", GetValueByPramId("M1").Trim());
        }
        catch
        {
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// 通过系统配置表ID取系统配置表的值
    /// </summary>
    /// <param name="pramId">系统配置表的ID</param>
    private string GetValueByPramId(string pramId)
    {
        // Trims the stored value, so values saved with padding come back without it.
        return CommonBLL.GetSystemValue(pramId).Trim();
    }

    /// <summary>
    /// 通过 系统配置表ID 写系统配置表的值
    /// </summary>
    /// <param name="key">系统配置表的ID</param>
    /// <returns>true：成功，false：异常</returns>
    private bool SetValueByPramId(string key, string value)
    {
        return CommonBLL.SetSystemValue(key, value);
    }
}
