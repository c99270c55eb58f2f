/*
 * Edits three appearance settings kept as system values: whether a custom system color is used,
 * the highlight for unprinted sheets, and the style for selected sheet rows. Each is stored as "0"
 * when off or "1/value" when on. Show parses these into radio buttons and inputs on first load;
 * btnSave_Click writes them back through Save, which logs after each write, then alerts success or
 * the exception message. Page_Load also registers the page type with AjaxPro and emits layout and
 * color-picker script on every request.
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

public partial class ProCode_Adm_AppearanceSetting : BasePage
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.RadioButton rdoSysColorY;
    protected global::System.Web.UI.WebControls.RadioButton rdoSysColorN;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sysCol;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden colorHide;
    protected global::System.Web.UI.WebControls.RadioButton rdoSheetNotPrintColorY;
    protected global::System.Web.UI.WebControls.RadioButton rdoSheetNotPrintColorN;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSheetNotPrintColor;
    protected global::System.Web.UI.WebControls.RadioButton rdoSheetRowSelectedStyleY;
    protected global::System.Web.UI.WebControls.RadioButton rdoSheetRowSelectedStyleN;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSheetRowSelectedStyle;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button Button2;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the type registration is redone each time.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_AppearanceSetting), this.Page);
        if (!IsPostBack)
        {
            SaveCheck();
            // Controls are filled only on first load so a postback keeps the user's choices for
            // Save to read.
            Show();
        }
        // Sits outside the IsPostBack check so the color-picker init and the layout sizing script
        // are emitted after each postback as well.
        BasePage.RegisterJs("initSysColorSet();SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Any exception from the settings or log calls inside Save lands here with its
            // message; calls Save already made before the failure are not undone.
            Save();
            BasePage.Alert("保存成功！", this.Page);
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败！\n" + ex.Message, this.Page);
        }
    }

    private bool SaveCheck()
    {
        return true;
    }
    /// <summary>
    /// 显示
    /// </summary>
    private void Show()
    {
        try
        {
            // Default "0" means off with no color; any other value is split on '/' as
            // "flag/color", e.g. "1/#336699" checks Yes and puts #336699 in the hidden field.
            string isSysColor = PubClass.GetSystemValue("isSysColor", "0");
            string[] sysColor;
            if (!isSysColor.Equals("0"))
            {
                sysColor = isSysColor.Split('/');
                if (sysColor[0].Trim().Equals("1"))
                {
                    this.rdoSysColorY.Checked = true;
                    this.rdoSysColorN.Checked = false;
                    this.colorHide.Value = sysColor[1];
                }
                else
                {
                    // A flag other than "1" selects No but still loads the stored color, so a
                    // value lacking '/' raises an exception that the catch below reports.
                    this.rdoSysColorY.Checked = false;
                    this.rdoSysColorN.Checked = true;
                    this.colorHide.Value = sysColor[1];
                }
            }
            else
            {
                this.rdoSysColorY.Checked = false;
                this.rdoSysColorN.Checked = true;
                this.colorHide.Value = string.Empty;
            }

            string noPrint = PubClass.GetSystemValue("show_not_print_style", "0/");
            // Defaults are set first, so a missing, malformed or disabled setting leaves No
            // checked with the color #FFA200.
            this.rdoSheetNotPrintColorY.Checked = false;
            this.rdoSheetNotPrintColorN.Checked = true;
            this.txtSheetNotPrintColor.Value = "#FFA200";
            string[] arrNP;
            if (!string.IsNullOrEmpty(noPrint))
            {
                arrNP = noPrint.Split('/');
                // Only exactly two parts with flag "1" enable it: "1/#FF0000" shows #FF0000, while
                // "1" alone or "1/a/b" keeps the defaults.
                if (arrNP.Length == 2 && ("1").Equals(arrNP[0]))
                {
                    this.rdoSheetNotPrintColorY.Checked = true;
                    this.rdoSheetNotPrintColorN.Checked = false;
                    this.txtSheetNotPrintColor.Value = arrNP[1];
                }
            }

            string rowSelect = PubClass.GetSystemValue("sheet_selected_style", "0/");
            // Same rule as the unprinted-sheet setting: defaults first, overridden only by a
            // two-part value whose flag is "1".
            this.rdoSheetRowSelectedStyleY.Checked = false;
            this.rdoSheetRowSelectedStyleN.Checked = true;
            this.txtSheetRowSelectedStyle.Value = "#FFA200";
            if (!string.IsNullOrEmpty(rowSelect))
            {
                string[] arrRS = rowSelect.Split('/');
                if (arrRS.Length == 2 && ("1").Equals(arrRS[0]))
                {
                    this.rdoSheetRowSelectedStyleY.Checked = true;
                    this.rdoSheetRowSelectedStyleN.Checked = false;
                    this.txtSheetRowSelectedStyle.Value = arrRS[1];
                }
            }
        }
        catch (Exception)
        {
            // Any read or parse failure produces an alert instead of an error page; controls keep
            // whatever was set before the failure.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    private void Save()
    {
        string logModule = "系统设置";//日志模块名
        string logFlow = "";//日志流水号
        string logOperate = "U";//日志操作种类
        string logOwner = "";//日志所有者
        string logTable = "t_sys_system";//日志涉及表
        // Each setting is written as "1/value" when Yes is checked and plain "0" when No is
        // checked, the format Show parses.
        string is_value = rdoSysColorY.Checked ? "1" : "0";
        string hide_value = this.colorHide.Value;
        // An empty hidden color is stored as "default", so enabling without a pick gives
        // "1/default" rather than "1/".
        if (string.IsNullOrEmpty(hide_value))
        {
            hide_value = "default";
        }
        is_value = is_value == "1" ? is_value + "/" + hide_value : is_value;
        PubClass.SetSystemValue("isSysColor", is_value);
        //保存日志
        logOwner = rdoSysColorY.Checked ? "启用" : "不启用";
        // A log entry follows each write, with the owner field recording enabled or not enabled.
        PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");


        string no_print = rdoSheetNotPrintColorY.Checked ? "1" : "0";
        // Unlike the system color, an empty box is stored as-is, giving "1/"; Show then finds two
        // parts and loads an empty color.
        string no_print_style = this.txtSheetNotPrintColor.Value;
        no_print = no_print == "1" ? no_print + "/" + no_print_style : no_print;
        PubClass.SetSystemValue("show_not_print_style", no_print);
        //保存日志
        logOwner = rdoSheetNotPrintColorY.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");

        string rowSelect = rdoSheetRowSelectedStyleY.Checked ? "1" : "0";
        string rowSelcted_style_value = this.txtSheetRowSelectedStyle.Value;
        // Same format as the unprinted-sheet style, with the text box value used unchanged after
        // the "1/" prefix.
        rowSelect = rowSelect == "1" ? rowSelect + "/" + rowSelcted_style_value : rowSelect;
        PubClass.SetSystemValue("sheet_selected_style", rowSelect);
        //保存日志
        logOwner = rdoSheetRowSelectedStyleY.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(logModule, logFlow, logOperate, logOwner, logTable, "后台数据库日志");
    }
}
