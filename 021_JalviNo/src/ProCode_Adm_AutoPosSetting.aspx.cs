/*
 * Edits the eight header and footer lines printed on self-service POS receipts, held as
 * autopos_prn_* system values. Show loads each into its text box with a fallback default on first
 * load; Save trims and writes all eight in order, logging after each one; SetDefault writes the
 * fallback values back and calls Show to refresh the boxes. Each path catches its own errors and
 * reports them with an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.WebControl;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;

public partial class ProCode_Adm_AutoPosSetting : BasePage
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_title;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_title1;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer2;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer3;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer4;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer5;
    protected global::System.Web.UI.WebControls.TextBox txtpos_prn_footer6;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDefault;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.TextBox hidDescription;
    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the AjaxPro registration is redone each
        // time.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_AutoPosSetting), this.Page);
        if (!IsPostBack)
        {           
            // Loaded only on first request so a postback keeps the typed text for Save to read.
            Show();
        }
        // Emitted on every request, outside the IsPostBack check, so layout sizing runs again
        // after each postback.
        BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery',50);", this.Page);

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Save shows its own success or failure alert, so this handler adds none.
        Save();
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
   {
       try
       {
           // The title falls back to the product sub-name constant, the first two footers to
           // thank-you and welcome text, and the rest to empty; SetDefault writes these same
           // values.
           txtpos_prn_title.Text = PubClass.GetSystemValue("autopos_prn_title", JalviNo.CalteNo.PublicComponent.Constants.ProductSubFullName);
           txtpos_prn_title1.Text =  PubClass.GetSystemValue("autopos_prn_title1", "");
           txtpos_prn_footer.Text =  PubClass.GetSystemValue("autopos_prn_footer", "谢谢惠顾！");
           txtpos_prn_footer2.Text = PubClass.GetSystemValue("autopos_prn_footer2", "欢迎下次光临！");
           txtpos_prn_footer3.Text = PubClass.GetSystemValue("autopos_prn_footer3", "");
           txtpos_prn_footer4.Text =  PubClass.GetSystemValue("autopos_prn_footer4", "");
           txtpos_prn_footer5.Text = PubClass.GetSystemValue("autopos_prn_footer5", "");
           txtpos_prn_footer6.Text = PubClass.GetSystemValue("autopos_prn_footer6", "");
       }
       catch
       {
           ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
       }
   }
    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {
        string logModule = "系统设置";//日志模块名
        string logFlow = "";//日志流水号
        string logOperate = "U";//日志操作种类
        string logOwner = "";//日志所有者
        string logTable = "t_sys_system";//日志涉及表

        try
        {

            // Values are stored trimmed, while the log text and owner below use the untrimmed box
            // text.
            PubClass.SetSystemValue("autopos_prn_title", this.txtpos_prn_title.Text.Trim());
            logFlow = "小票标题：" + this.txtpos_prn_title.Text;
            logOwner = this.txtpos_prn_title.Text;
            // One log entry per write, so a failure partway keeps the calls already made, skips
            // the remaining lines and shows the failure alert.
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");
            
            PubClass.SetSystemValue("autopos_prn_title1", this.txtpos_prn_title1.Text.Trim());
            logFlow = "附加信息1：" + this.txtpos_prn_title1.Text;
            logOwner = this.txtpos_prn_title1.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");
           
            PubClass.SetSystemValue("autopos_prn_footer", this.txtpos_prn_footer.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer.Text;
            logOwner = this.txtpos_prn_footer.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");


            PubClass.SetSystemValue("autopos_prn_footer2", this.txtpos_prn_footer2.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer2.Text;
            logOwner = this.txtpos_prn_footer2.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");

            PubClass.SetSystemValue("autopos_prn_footer3", this.txtpos_prn_footer3.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer3.Text;
            logOwner = this.txtpos_prn_footer3.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");


            PubClass.SetSystemValue("autopos_prn_footer4", this.txtpos_prn_footer4.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer4.Text;
            logOwner = this.txtpos_prn_footer4.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");



            PubClass.SetSystemValue("autopos_prn_footer5", this.txtpos_prn_footer5.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer5.Text;
            logOwner = this.txtpos_prn_footer5.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");

            PubClass.SetSystemValue("autopos_prn_footer6", this.txtpos_prn_footer6.Text.Trim());
            logFlow = "票尾信息1：" + this.txtpos_prn_footer6.Text;
            logOwner = this.txtpos_prn_footer6.Text;
            PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");

            // Shown only after all eight writes and log calls complete without an exception.
            BasePage.Alert("保存成功！", this.Page);
        }
        catch
        {
            // The exception is swallowed without its message, unlike SetDefault's failure alert.
            BasePage.Alert("保存失败！", this.Page);
        }
    }
    /// <summary>
    /// 还原默认
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Restoring defaults resets the receipt title and footer settings to the values Show
            // falls back to, then reloads them onto the page.
            PubClass.SetSystemValue("autopos_prn_title", JalviNo.CalteNo.PublicComponent.Constants.ProductSubFullName);
            PubClass.SetSystemValue("autopos_prn_title1", "");
            PubClass.SetSystemValue("autopos_prn_footer", "谢谢惠顾！");
            PubClass.SetSystemValue("autopos_prn_footer2", "欢迎下次光临！");
            PubClass.SetSystemValue("autopos_prn_footer3", "");
            PubClass.SetSystemValue("autopos_prn_footer4", "");
            PubClass.SetSystemValue("autopos_prn_footer5", "");
            PubClass.SetSystemValue("autopos_prn_footer6", "");
            Show();
            BasePage.Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            // The failure alert here includes the exception message; a failure partway leaves
            // earlier default writes already made.
            BasePage.Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }
}
