/*
 * Edits the one-card settings ICId, ICUser, ICPwd and ICStatus, kept as system values through
 * PubClass. Show fills the controls on the first request, and Save writes each value and logs it
 * with the password masked. SetDefault writes the fixed defaults straight to storage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Common;
/// <summary>
///功能：一卡通设置
/// </summary> 
public partial class ProCode_Adm_OneCardSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // First request only, so posted values survive until Save reads them.
        if (!IsPostBack)
        {
            Show();
        }
        BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery',50);", Page);
    }

    public void Show()
    {
        try
        {
            // The fallbacks "01", "", "" and "1" match the values SetDefault writes.
            this.txtICId.Text = PubClass.GetSystemValue("ICId", "01");
            this.txtICUser.Text = PubClass.GetSystemValue("ICUser", "");
            // The password goes into the rendered value attribute rather than Text; Save still
            // reads it back through Text.
            this.txtICPwd.Attributes.Add("value", PubClass.GetSystemValue("ICPwd", ""));
            // A stored status that is not an item of the list throws, and the catch below turns
            // that into a single alert.
            this.txtICStatus.SelectedValue = PubClass.GetSystemValue("ICStatus", "1");
        }
        catch
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        String url1 = "系统设置";
        String strDesc = "";
        String strOperChangeType = "U";
        String strOldValue = "";
        String strTable = "t_sys_system";
        try
        {
            PubClass.SetSystemValue("ICId", txtICId.Text.Trim());
            strDesc = "一卡通编号：" + this.txtICId.Text;
            strOldValue = this.txtICId.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
            PubClass.SetSystemValue("ICUser", txtICUser.Text.Trim());
            strDesc = "一卡通用户：" + this.txtICUser.Text;
            strOldValue = this.txtICUser.Text;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
            // The password is saved in full, but its log entry carries only ******.
            PubClass.SetSystemValue("ICPwd", txtICPwd.Text.Trim());
            strDesc = "一卡通密码：******";
            strOldValue = "******";
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
            
            PubClass.SetSystemValue("ICStatus", txtICStatus.SelectedValue.Trim());
            strDesc = "一卡通状态：" + this.txtICStatus.SelectedValue;
            strOldValue = this.txtICStatus.SelectedValue;
            PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

            Alert("保存成功！", this.Page);
        }
        catch
        {
            Alert("保存失败！", this.Page);
        }
    }
    /// <summary>
    /// 设置为默认数据
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Written without operation log entries, and the controls on the page are not
            // refreshed by this call.
            PubClass.SetSystemValue("ICId", "01");
            PubClass.SetSystemValue("ICUser", "");
            PubClass.SetSystemValue("ICPwd", "");
            PubClass.SetSystemValue("ICStatus", "1");
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

}
