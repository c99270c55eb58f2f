/*
 * Edits the three system settings for the external shop connection: app id, app secret and linked
 * warehouse code, all three read by the order query page. On the first request Show loads the
 * stored values into the form. btnSave_Click writes each value through Save and logs the change.
 * btnDefault_Click reloads the stored values, discarding unsaved edits.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Weixin_YZSystemSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // SaveCheck and ShowFormat have empty bodies, so only Show changes the form here.
            SaveCheck();
            ShowFormat();
            Show();
        }
        RegisterJs("SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            Save();
            Alert("保存成功！", this.Page);
        }
        catch (Exception ex)
        {
            // The failure alert includes the exception message after a line break.
            Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    public void SaveCheck()
    {

    }
    #region 显示
    private void Show()
    {
        try
        {
            txtAppID.Text = PubClass.GetSystemValue("yz_appid", "");
            txtAppSecert.Text = PubClass.GetSystemValue("yz_appsecert", "");
            txtBranchNo.objNo.Text = PubClass.GetSystemValue("yz_branchno", "");
            // The warehouse display name is looked up from the saved code as a Yz_Branch base
            // record.
            txtBranchNo.objName.Text = PubClass.GetBaseName(txtBranchNo.objNo.Text.Trim(), BaseType.Yz_Branch);
        }
        catch
        {
            // Any exception while loading shows one alert and leaves the remaining fields as they
            // were.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    #endregion

    private void ShowFormat()
    {
   
    }
    #region 保存
    public void Save()
    {
        //写日志
        string tableName = "系统设置";
        string billNo = "";
        string logType = "U";
        string value = "";
        string tableDesc = "t_sys_system";

        // Each value is trimmed, stored, then logged as one entry of type U against t_sys_system.
        PubClass.SetSystemValue("yz_appid", txtAppID.Text.Trim());
        billNo = "有赞APP应用ID：" + txtAppID.Text;
        value = txtAppID.Text;
        PubClass.GetOperLog(tableName, billNo, logType, value, tableDesc, "后台数据库日志");


        PubClass.SetSystemValue("yz_appsecert", txtAppSecert.Text.Trim());
        // The secret is logged only as asterisks, so this log entry never contains the stored
        // secret.
        billNo = "有赞APP应用密钥：******";
        value = "******";
        PubClass.GetOperLog(tableName, billNo, logType, value, tableDesc, "后台数据库日志");

        PubClass.SetSystemValue("yz_branchno", txtBranchNo.objNo.Text.Trim());
        billNo = "有赞APP有赞关联仓库：" + txtBranchNo.objNo.Text;
        value = txtBranchNo.objNo.Text;
        PubClass.GetOperLog(tableName, billNo, logType, value, tableDesc, "后台数据库日志");

    }
    #endregion

    #region 还原默认
    /// <summary>
    /// Calls Show, so it restores the last saved settings rather than any fixed defaults.
    /// </summary>
    public void SetDefault()
    {
        try
        {
            Show();
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception err)
        {
            Alert("还原默认失败！\n" + err.Message, this.Page);
        }
    }
    #endregion
    
}
