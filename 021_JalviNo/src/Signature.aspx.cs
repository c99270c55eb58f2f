using System;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;

public partial class ProCode_Adm_Signature : BasePage
{
    SYSCustomerBll _objCusBll = new SYSCustomerBll();

    /// <summary>
    /// 页面加载时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type so client script can call SaveLogoPath, after a postback too.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_Signature), Page);
        if (!IsPostBack)
        {
            InitLogInfo();
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }

    /// <summary>
    /// 保存前检查
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SaveCheck();  
    }

    /// <summary>
    /// 保存前检查
    /// </summary>
    /// <returns></returns>
    private bool SaveCheck()
    {
        return true;
    }

    /// <summary>
    /// 加载登录标识
    /// </summary>
    public void InitLogInfo()
    {
        //页眉标识
        var headerPath = PubClass.GetSystemValue("sheet_print_header", "");
        // An empty stored value means no custom logo; the image keeps its default source.
        if (headerPath != "")
        {
            // "~" becomes "../.." so the app-relative path resolves from this page two folders
            // deep; encoding keeps quotes in the path from breaking the script string.
            RegisterJs2("sheet_print_header", "document.getElementById('imgHeader').src = '" + System.Web.HttpUtility.JavaScriptStringEncode(headerPath.Replace("~", "../..")) + "';", this.Page);
        }

        //页脚标识
        var footerPath = PubClass.GetSystemValue("sheet_print_footer", "");
        if (footerPath != "")
        {
            RegisterJs2("sheet_print_footer", "document.getElementById('imgFooter').src = '" + System.Web.HttpUtility.JavaScriptStringEncode(footerPath.Replace("~", "../..")) + "';", this.Page);
        }
    }

    /// <summary>
    /// 页眉标识
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnHeaderReset_Click(object sender, EventArgs e)
    {
        // Deleting the key restores the default; InitLogInfo then finds it empty and sets no image
        // source.
        PubClass.DeleteSystemValue("sheet_print_header");
        Alert("还原成功！", this.Page);
        InitLogInfo();
    }

    /// <summary>
    /// 页脚标识
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFooterReset_Click(object sender, EventArgs e)
    {
        PubClass.DeleteSystemValue("sheet_print_footer");
        Alert("还原成功！", this.Page);
        InitLogInfo();
    }

    /// <summary>
    /// 保存标识路径 [Type-类型(sheet_print_header,sheet_print_footer),AbsolutePath-绝度路径]
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="absolutePath">绝度路径</param>
    [AjaxMethod]
    public void SaveLogoPath(string type, string absolutePath)
    {
        if (string.IsNullOrWhiteSpace(type) || string.IsNullOrWhiteSpace(absolutePath))
        {
            return;
        }
        // Type is lower-cased and only the two logo keys are accepted, so callers cannot write
        // other settings; blank input is silently ignored.
        string key = type.ToLower();
        if (key != "sheet_print_header" && key != "sheet_print_footer")
        {
            return;
        }
        PubClass.SetSystemValue(key, absolutePath);
    }
}
