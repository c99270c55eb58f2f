/*
 * Serves as the common base for the site's Web Forms pages: on load it registers the AjaxPro
 * proxy, and after pre-render it adds shared stylesheets and scripts to the head and sends
 * requests that carry no referrer back to the login page, unless the page is exempt. It replaces
 * view-state storage with hidden fields holding machine-key-protected state, deflate-compressed on
 * partial postbacks and otherwise only above a size threshold, and reads it back in the reverse
 * order. Static helpers register client scripts for alerts, closing windows and dialogs, and read
 * the logged-in operator's context from session, rebuilding it from cookies when it is missing.
 * Permission and data-scope helpers turn that context into SQL fragments or condition entries.
 * Other members build grid columns from configuration, turn JSON filter rows into a WHERE
 * fragment, and export formatted grid data to Excel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.PublicComponent;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using EVMETOR.CalteNo.Configuration;
using Newtonsoft.Json;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// Pages derive from this class to get the handlers wired in its constructor and the view-state
/// overrides. Most helpers are static, so popup pages and controls can call them with any Page
/// instance. The operator context they depend on comes from GVar, which reads the current
/// HttpContext session.
/// </summary>
public class BasePage : System.Web.UI.Page
{
    /// <summary>
    /// Wiring handlers in the constructor attaches them before any page lifecycle event runs. A
    /// derived page's own Page_Load still runs as well, because these are separate delegates on the
    /// same events.
    /// </summary>
    public BasePage()
    {
        this.PreRenderComplete += new EventHandler(BasePage_PreRenderComplete);
        this.Load += new EventHandler(BasePage_OnLoad);
    }
    protected void BasePage_OnLoad(object sender, EventArgs e)
    {
        // Registering the BasePage type makes AjaxPro emit a client proxy for its [AjaxMethod]
        // members, such as SheetSettingLog, on every derived page. This is why client script can
        // call those methods without a page-specific class.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(BasePage), (System.Web.UI.Page)this.Page);
    }
    /// <summary>
    /// Runs once per request after pre-render, when the control tree is final. It first injects the
    /// shared head includes and then applies the referrer rule. Returning early from the exempt
    /// list skips only the referrer rule, because the includes have already been added.
    /// </summary>
    private void BasePage_PreRenderComplete(Object sender, EventArgs e)
    {
        // Every include URL is built on Settings.Path as a prefix. For example, a path of "/app"
        // yields "/app/CSS/InComCSS.css" and "/app/JS/jquery.min.js".
        string path = Settings.Path;
        StringBuilder sb = new StringBuilder();
        // These conditional comments give non-IE browsers and IE 8 or later the same InComCSS.css,
        // while IE 7 gets InComIE7.css instead. The remaining stylesheets and scripts load in
        // every browser.
        sb.AppendFormat("\n<!--[if !IE]><!--><link  type='text/css' href='{0}/CSS/InComCSS.css' rel='stylesheet' ><!--<![endif]--> \n", path);
        sb.AppendFormat("<!--[if gte IE 8]><link  type='text/css' href='{0}/CSS/InComCSS.css' rel='stylesheet' ><![endif]--> \n", path);
        sb.AppendFormat("<!--[if IE 7]><link  type='text/css' href='{0}/CSS/InComIE7.css' rel='stylesheet' ><![endif]--> \n", path);
        sb.AppendFormat("<link  type='text/css' href='{0}/CSS/SystemUI.css' rel='stylesheet' > \n", path);
        sb.AppendFormat("<link  type='text/css' href='{0}/CSS/beautyCSS.css' rel='stylesheet' > \n", path);
        sb.AppendFormat("<script type='text/javascript' src='{0}/JS/jquery.min.js'></script> \n", path);
        sb.AppendFormat("<script type='text/javascript' src='{0}/JS/Common.js' ></script>", path);
        sb.AppendFormat("<script type='text/javascript' src='{0}/JS/jqprint.js' ></script>", path);
        // All includes go into a single Literal, so they are added as one block at the end of the
        // head's control collection, after whatever the page's markup already placed there.
        Literal l = new Literal();
        l.ID = "ComJS";
        l.Text = sb.ToString();
        // A page whose head element lacks runat="server" has a null Header, and it gets no shared
        // includes.
        if (this.Page.Header != null && !this.Page.Header.Controls.Contains(l))
        {
            this.Page.Header.Controls.Add(l);
        }

        // The sender of PreRenderComplete is the page being rendered, so the URL below is this
        // request's URL.
        System.Web.UI.Page page = sender as System.Web.UI.Page;

        // Request.Path excludes the query string, so only the file name is left after the last
        // slash. For example, "/app/Sys/ItemList.aspx" becomes "ItemList.aspx".
        string url = page.Page.Request.Path;
        url = url.Substring(url.LastIndexOf('/') + 1);

        // Each check lowercases the file name and matches it by prefix, so URL casing does not
        // matter. A match returns before the referrer check, which lets these login, frame, picker
        // and input pages open with no referrer.
        if (url.ToLower().StartsWith("login.aspx"))
        { return; }
        if (url.ToLower().StartsWith("adminlogin.aspx"))
        { return; }
        if (url.ToLower().StartsWith("mainindex.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basitemimput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("mainchart.aspx"))
        { return; }
        if (url.ToLower().StartsWith("mainflow.aspx"))
        { return; }
        if (url.ToLower().StartsWith("mainbottom.aspx"))
        { return; }
        if (url.ToLower().StartsWith("errorpage.aspx"))
        { return; }
        if (url.ToLower().StartsWith("columnset.aspx"))
        { return; }
        if (url.ToLower().StartsWith("commonquery.aspx"))
        { return; }
        if (url.ToLower().StartsWith("itemselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucaccountingcode.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucbasecode.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucbasecodeall.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucbranchno.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucitemno.aspx"))
        { return; }
        if (url.ToLower().StartsWith("ucitemplaceselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("uploadfile.aspx"))
        { return; }
        if (url.ToLower().StartsWith("supplierinput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("viptypeinput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("companyinfo.aspx"))
        { return; }
        if (url.ToLower().StartsWith("operatordetail.aspx"))
        { return; }
        if (url.ToLower().StartsWith("vipinfoinput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("promotionguide.aspx"))
        { return; }
        if (url.ToLower().StartsWith("branchwarehousedetail.aspx"))
        { return; }
        if (url.ToLower().StartsWith("itemlocation.aspx"))
        { return; }
        if (url.ToLower().StartsWith("colorprotect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("selectitem.aspx"))
        { return; }
        if (url.ToLower().StartsWith("selectvipnum.aspx"))
        { return; }
        if (url.ToLower().StartsWith("selectmessage.aspx"))
        { return; }
        if (url.ToLower().StartsWith("dynamicselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("systemmsginput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("publicnoticeinput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("selectitem.aspx"))
        { return; }
        if (url.ToLower().StartsWith("itemclsselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("supcustselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("sheettempscript.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basemoreselect.aspx"))
        { return; }
        if (url.ToLower().StartsWith("selectusersformac.aspx"))
        { return; }
        if (url.ToLower().StartsWith("lockinfo.aspx"))
        { return; }
        if (url.ToLower().StartsWith("printmodelseleted.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basitemimputapp.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basclothesimputapp.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basitemimput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("basclothesimput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("itemplacedetail.aspx"))
        { return; }
        if (url.ToLower().StartsWith("duductiteminput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("duductclsinput.aspx"))
        { return; }
        if (url.ToLower().StartsWith("duductbrandinput.aspx"))
        { return; }

        // This is a substring test on the whole encoded query string, so any query containing the
        // text "ComPage=1" is exempt. For example, "?id=5&ComPage=1" passes.
        if (page.Page.Request.QueryString.ToString().Contains("ComPage=1"))
        { return; }

        // A request with no Referer header, such as a URL typed into the address bar, is sent to
        // login. The relative path resolves against the current page's URL, so it reaches the root
        // Login.aspx from a page two folders deep. Response.Redirect ends the response here.
        if (Request.UrlReferrer == null)
        {
            Response.Redirect("../../Login.aspx");
        }
    }

    /// <summary>
    /// A message as the text of a JavaScript string in single quotes: its line breaks (real ones, or the "\\r\\n" escapes
    /// some callers write) show as line breaks, and quotes, backslashes and tags are escaped, so any message shows.
    /// </summary>
    private static string AlertText(string message)
    {
        string text = (message ?? "").Replace("\\r\\n", "\n").Replace("\r\n", "\n");
        return HttpUtility.JavaScriptStringEncode(text);
    }

    /// <summary>
    /// 消息框提示
    /// </summary>
    /// <param name="str_Message"></param>
    public static void Alert(string str_Message, System.Web.UI.Page page)
    {
        // Calling Trim means the message must not be null. An empty or whitespace-only message
        // registers nothing. The random suffix gives each call its own key, so two alerts in one
        // request both run; ScriptManager registers a repeated type and key only once. The alert
        // fires 200 ms after the startup script runs.
        if (str_Message.Trim() != "")
        {
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptMessKey" + new Random().NextDouble().ToString(), "<script>setTimeout(function(){alert('" + AlertText(str_Message) + "')},200);</script>", false);
        }
    }

    /// <param name="str_Message"></param>
    /// <param name="href"></param>
    public static void Alert(string str_Message, string href, System.Web.UI.Page page)
    {
        // alert blocks until the user dismisses it, so navigation to href happens only afterwards.
        // The href is written into the single-quoted script exactly as passed. This overload
        // registers the script even when the message is empty.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptHrefKey" + new Random().NextDouble().ToString(), "<script>alert('" + AlertText(str_Message) + "');window.location.href='" + href + "'</script>", false);
    }

    public static void AlertAndRefresh(string str_Message, System.Web.UI.Page page)
    {
        // Setting location.href to document.URL reloads the page with a GET request, so the user
        // dismisses the alert first and the browser does not resend the form of the postback.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptHrefKey" + new Random().NextDouble().ToString(), "<script>alert('" + AlertText(str_Message) + "');window.location.href=document.URL;</script>", false);
    }



    public static void AlertRefresh(string str_Message, System.Web.UI.Page page)
    {
        // This needs a popup window: the opener must exist and define a global refresh() function.
        // If it does not, the script fails before window.close, and the popup stays open.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptAlertRefreshKey" + new Random().NextDouble().ToString(), "<script>alert('" + AlertText(str_Message) + "');window.opener.refresh();window.close();</script>", false);
    }

    public static void AlertRefresh(System.Web.UI.Page page)
    {
        // This is the same opener refresh and close as above, without a message, for popups that
        // finish silently.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptRefreshKey" + new Random().NextDouble().ToString(), "<script>window.opener.refresh();window.close();</script>", false);
    }

    /// <summary>
    /// 消息框提示,弹出框关闭
    /// </summary>
    /// <param name="str_Message"></param>
    public static void WindowClose(string str_Message, System.Web.UI.Page page)
    {
        // The alert blocks, so the popup closes only after the user has read the message.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptMessCloseKey" + new Random().NextDouble().ToString(), "<script>alert('" + AlertText(str_Message) + "');window.close();</script>", false);
    }

    /// <summary>
    /// 弹出框关闭,不弹出消息
    /// </summary>
    public static void WindowClose(System.Web.UI.Page page)
    {
        // This closes the window immediately, with no message. The random key means it is never
        // merged with another close script in the same request.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptCloseKey" + new Random().NextDouble().ToString(), "<script>window.close();</script>", false);
    }

    public static void Confirm(string str_Message, System.Web.UI.Page page, string clickID)
    {
        if (str_Message.Trim() != "")
        {
            // With addScriptTags set to true, ScriptManager wraps the text in a script element
            // itself, so the text carries no tags. When the user answers OK, the script clicks the
            // element whose client ID is clickID; Cancel does nothing. An empty or whitespace
            // message registers nothing.
            ScriptManager.RegisterStartupScript(page, page.GetType(), null, "javascript: if(confirm('" + str_Message + "')){document.getElementById('" + clickID + "').click();} else{}", true);
        }
    }


    /// <summary>
    /// 后台执行Js
    /// </summary>
    /// <param name="strJs">传入的Js字符串</param>
    /// <param name="page">页面</param>
    public static void RegisterJs(string strJs, System.Web.UI.Page page)
    {
        // The caller supplies the raw script body, which is wrapped in script tags. The random key
        // means repeated calls in one request all run.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ScriptRegisterJs" + new Random().NextDouble().ToString(), "<script>" + strJs + "</script>", false);
    }

    /// <summary>
    /// 刷新显示价格
    /// </summary>
    /// <param name="strJs">传入的Js字符串</param>
    /// <param name="page">页面</param>
    public static void RegisterJs2(string regKey, string strJs, System.Web.UI.Page page)
    {
        // Unlike RegisterJs, the caller chooses the key. A second registration with the same key
        // in the same request is ignored, so a page can register a script once even when the code
        // path runs repeatedly.
        ScriptManager.RegisterStartupScript(page, page.GetType(), regKey, "<script>" + strJs + "</script>", false);
    }

    /// <summary>
    /// 单据设置's and 配送设置's 还原默认: their script (SheetSettingLog) calls it after the reset, through the BasePage
    /// proxy every page registers, and it logs the reset in 操作日志 as their 保存 logs a setting.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public void SheetSettingLog(string title)
    {
        // The title is passed twice: once as given, and once with 还原默认 appended. For example, a
        // title T is logged as T and T还原默认 against table t_sys_system.
        PubClass.GetOperLog(title, title + "还原默认", "U", "默认", "t_sys_system", "后台数据库日志");
    }

    /// <summary>
    /// CheckSettings runs before the dialog opens. The Ticks value makes every dialog URL unique.
    /// For example, frmId "F1", tableId 2 and opeId "7" give
    /// ColumnSet.aspx?t=&lt;ticks&gt;&amp;frm_id=F1&amp;table_id=2&amp;oper_id=7, and &amp;page_id=
    /// is added only when page_id is non-empty.
    /// </summary>
    public static void OpenColumnsSettingWindow(string frmId, int tableId, string opeId, GridViewEx gvRpt, System.Web.UI.Page page, string btnQueryClientID, string page_id = null)
    {
        ColumnsSetting.CheckSettings(frmId, tableId, opeId, gvRpt);
        string url = "../../CommonPage/ColumnSet.aspx?t=" + System.DateTime.Now.Ticks.ToString() + "&frm_id=" + frmId + "&table_id=" + tableId + "&oper_id=" + opeId;
        if (!string.IsNullOrEmpty(page_id))
        {
            url += "&page_id=" + page_id;
        }
        // showModalDialog blocks the script until the 550x429 dialog closes, and it passes the
        // opener window as dialog arguments. The key "SHOW" is fixed, so only one such dialog
        // script registers per request.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "SHOW", "<script>var iWidth=550;var iHeight=429;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('" + url + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){document.getElementById('" + btnQueryClientID + "').click();}}</script>", false);
    }


    /// <summary>
    /// This is the threshold, in characters of protected base64 state, above which state is
    /// compressed on full postbacks. For example, a 1500-character state is compressed and an
    /// 800-character state is left as is.
    /// </summary>
    private static int LimitLength = 1096;
    /// <summary>
    /// This is the SharpZipLib Deflater level used by Compress; 9 is its strongest and slowest
    /// setting.
    /// </summary>
    private static int ZipLevel = 9;
    /// <summary>
    /// Protect and Unprotect must use the same purpose string, or MachineKey.Unprotect cannot read
    /// the data. Changing this value makes state posted by pages rendered before the change
    /// unreadable.
    /// </summary>
    private const string PageStatePurpose = "BasePage.PageState";

    /// <summary>
    /// MachineKey.Protect encrypts and signs the bytes with the application's machine key, bound to
    /// PageStatePurpose. On a web farm every server needs the same key for postbacks to load.
    /// </summary>
    private static byte[] ProtectPageState(byte[] data)
    {
        return System.Web.Security.MachineKey.Protect(data, PageStatePurpose);
    }

    private static byte[] UnprotectPageState(byte[] data)
    {
        // This throws if the data was altered, was protected under another key or purpose, or is
        // not protected data. A bad view-state field therefore stops the postback here.
        return System.Web.Security.MachineKey.Unprotect(data, PageStatePurpose);
    }
    /// <summary>
    /// The pipeline is the same on both branches: LosFormatter base64, then raw bytes, then
    /// MachineKey.Protect, then base64 again. Partial postbacks always compress, while full
    /// postbacks compress only above LimitLength and record that choice in a flag field.
    /// LoadPageStateFromPersistenceMedium reverses these steps and tells the formats apart by the
    /// field names.
    /// </summary>
    protected override void SavePageStateToPersistenceMedium(object pViewState)
    {
        // During a partial postback only ScriptManager-registered hidden fields reach the client,
        // so this branch uses ScriptManager.RegisterHiddenField instead of ClientScript.
        if (Utils.IsMsAjaxCallback(Request))
        {
            // LosFormatter writes base64 text. It is decoded back to bytes so that
            // MachineKey.Protect works on the raw serialized state.
            LosFormatter formater = new LosFormatter(true, string.Empty);

            using (StringWriter sw = new StringWriter())
            {
                formater.Serialize(sw, pViewState);

                // The protected bytes are base64-encoded because Compress takes a base64 string
                // and decodes it itself.
                string state = Convert.ToBase64String(ProtectPageState(Convert.FromBase64String(sw.ToString())));
                byte[] btStateCompress = Convert.FromBase64String(state);

                btStateCompress = Compress(state);
                // LoadPageStateFromPersistenceMedium checks for __COMPRESSEDVS before anything
                // else. It assumes this field is always deflated, so no flag field goes with it.
                ScriptManager.RegisterHiddenField(this, "__COMPRESSEDVS", Convert.ToBase64String(btStateCompress));
            }
        }
        else
        {

            StringWriter writer = new StringWriter();

            LosFormatter formater = new LosFormatter(true, string.Empty);

            formater.Serialize(writer, pViewState);

            // This step matches the partial-postback branch. The state is protected first and
            // compressed afterwards, and LimitLength is measured on the protected base64 length.
            string state = Convert.ToBase64String(ProtectPageState(Convert.FromBase64String(writer.ToString())));

            bool bCompress = false;

            // For example, 1500 characters is more than 1096, so the state is deflated, re-encoded
            // as base64 and flagged "true". A 900-character state is stored unchanged and flagged
            // "false".
            if (state.Length > LimitLength)
            {

                bCompress = true;

                byte[] btStateCompress = Compress(state);

                state = Convert.ToBase64String(btStateCompress);

            }

            ClientScript.RegisterHiddenField("__MSPVSTATE", state);
            // bool.ToString gives "True" or "False". Lowercasing makes the value match the exact
            // "true" comparison on load.
            ClientScript.RegisterHiddenField("__MSPVSTATE_ZIP", bCompress.ToString().ToLower());

        }
    }
    /// <summary>
    /// The input is base64 and the output is raw deflate bytes. Close flushes the final compressed
    /// block before ToArray runs; MemoryStream.ToArray still works after the wrapping stream has
    /// closed it. The 128 KB value is only the stream's internal buffer size.
    /// </summary>
    public static byte[] Compress(string pViewState)
    {
        byte[] data = Convert.FromBase64String(pViewState);
        MemoryStream ms = new MemoryStream();

        ICSharpCode.SharpZipLib.Zip.Compression.Deflater compressor
            = new ICSharpCode.SharpZipLib.Zip.Compression.Deflater(ZipLevel);

        ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream str
            = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(ms, compressor, 128 * 1024);

        str.Write(data, 0, data.Length);
        str.Close();

        return ms.ToArray();
    }
    /// <summary>
    /// The order mirrors the save: a posted __COMPRESSEDVS means a partial postback, and otherwise
    /// the classic __MSPVSTATE pair is read. Each path inflates if needed, unprotects, and hands
    /// base64 back to LosFormatter.
    /// </summary>
    protected override object LoadPageStateFromPersistenceMedium()
    {
        string ajaxByte = Request.Form["__COMPRESSEDVS"];
        if (ajaxByte != null)
        {
            byte[] byteMap = Convert.FromBase64String(ajaxByte);
            // DeCompress decodes the base64 string itself and returns the inflated protected
            // bytes, which go straight to UnprotectPageState.
            byteMap = DeCompress(ajaxByte);
            LosFormatter formatter = new LosFormatter(true, string.Empty);
            return DeserializePageState(formatter, UnprotectPageState(byteMap));
        }

        // A postback that reaches this line must carry __MSPVSTATE. Convert.FromBase64String and
        // DeCompress both throw on a null string.
        string state = Request.Form.Get("__MSPVSTATE");

        string bComp = Request.Form.Get("__MSPVSTATE_ZIP");

        byte[] bCompressMap;

        // Only the exact string "true" means the state is compressed. Any other value, including a
        // missing flag, makes the state be read as plain base64.
        if (bComp == "true")
        {
            bCompressMap = DeCompress(state);
        }
        else
        {
            bCompressMap = Convert.FromBase64String(state);
        }

        LosFormatter formater = new LosFormatter(true, string.Empty);

        // Unprotecting must happen after inflating, because the save step compressed the protected
        // bytes and not the other way round.
        return DeserializePageState(formater, UnprotectPageState(bCompressMap));

    }

    /// <summary>
    /// A page with no state at all is saved by Mono as an empty string, which LosFormatter can't read back: no state.
    /// </summary>
    private static object DeserializePageState(LosFormatter formatter, byte[] state)
    {
        // Base64-encoding restores the text form that LosFormatter.Deserialize expects.
        return state.Length == 0 ? null : formatter.Deserialize(Convert.ToBase64String(state));
    }
    /// <summary>
    /// This inflates base64-encoded deflate data produced by Compress. Input that is not valid
    /// base64 or not deflate data throws.
    /// </summary>
    public static byte[] DeCompress(string pViewState)
    {
        byte[] data = Convert.FromBase64String(pViewState);
        ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream ins
            = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(new MemoryStream(data));

        MemoryStream ms = new MemoryStream();

        int size;
        // Reading in 4096-byte chunks lets the loop handle output of any size. Read returns 0 only
        // at the end of the stream, which ends the loop.
        byte[] writeData = new byte[4096];

        while (true)
        {
            size = ins.Read(writeData, 0, writeData.Length);

            if (size > 0)
            {
                ms.Write(writeData, 0, size);
            }
            else
            {
                break;
            }
        }

        ins.Close();

        return ms.ToArray();
    }

    /// <summary>
    /// 操作权限
    /// </summary>
    /// <param name="eOperGrant"></param>
    /// <returns></returns>
    public static bool GetUserGrant(EnOperGrant eOperGrant)
    {
        // This looks up the grant for the operator in the session context. The argument order is
        // operator first, then grant, which differs from the menu overload below.
        return CommonBLL.GetUserGrant(GVar.OperId, eOperGrant);
    }

    /// <summary>
    /// 用于检查登录员工是否有 某功能菜单信息操作权限
    /// </summary>
    /// <param name="strMenuId"></param>
    /// <returns></returns>
    public static DataRow GetUserGrant(string strMenuId)
    {
        // This overload passes the menu id first and the operator id second, and it returns the
        // operator's grant row for that menu. CommonBLL.GetUserGrant's result for a menu with no
        // grant is handled by callers, for example as null in GetChangePriceGrant.
        return CommonBLL.GetUserGrant(strMenuId, GVar.OperId);
    }


    /// <summary>
    /// 数据权限（盘点，报溢，报损，零售，会员，销售）
    /// 门店 客户 供应商 
    /// </summary>
    /// <returns></returns>
    public static String GetDataGrantBranch()
    {
        // This returns a comma-separated list of quoted branch numbers for use inside an SQL IN
        // clause, or null when no branch restriction applies. The operator whose trimmed id is
        // "1001" always gets null.
        if (GVar.OperId.Trim().Equals("1001"))
        {
            return null;
        }
        // For area operators at branch "0000", the result is every branch of the operator's area
        // whose branch_header is "0000". An area operator at any other branch gets just that
        // branch.
        if (GVar.IsAreaOper)
        {
            if (GVar.LoginBranchNo.Equals("0000"))
            {
                BDBranchInfoBll cBKindbLL = new BDBranchInfoBll();
                DataTable Ckindb = cBKindbLL.GetBranchList(GVar.CBranchAearNo);
                // Filtering a copy leaves the BLL's table unchanged. The row filter keeps only
                // rows whose branch_header column equals '0000'.
                Ckindb = new DataView(Ckindb.Copy(), "branch_header='0000'", "", DataViewRowState.CurrentRows).ToTable();
                String strBranch = "";
                // The first column of each row is trimmed and quoted. For example, rows 0101 and
                // 0102 give '0101','0102'. When no rows match, the method returns an empty string
                // instead of null.
                if (Ckindb.Rows.Count > 0)
                {
                    for (int i = 0; i < Ckindb.Rows.Count; i++)
                    {
                        if (strBranch == "")
                        {
                            strBranch = "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                        else
                        {
                            strBranch = strBranch + "," + "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                    }
                }
                return strBranch;
            }
            else
            {
                return "'" + GVar.LoginBranchNo + "'";
            }
        }
        else
        {
            // For a non-area operator with TradeType "1", the list is whatever GetChainBranchList
            // returns for the login branch, built from column 0 in the same quoted, comma-joined
            // form.
            if (GVar.TradeType == "1")
            {
                BDBranchInfoBll cBKindbLL = new BDBranchInfoBll();
                DataTable Ckindb = cBKindbLL.GetChainBranchList(GVar.LoginBranchNo);
                String strBranch = "";
                if (Ckindb.Rows.Count > 0)
                {
                    for (int i = 0; i < Ckindb.Rows.Count; i++)
                    {
                        if (strBranch == "")
                        {
                            strBranch = "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                        else
                        {
                            strBranch = strBranch + "," + "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                    }
                }
                return strBranch;
            }
            else
            {
                // A non-area operator at a trade type other than "1" is restricted to the login
                // branch, unless that branch is "0000". In that case the method falls through and
                // returns null, meaning no restriction.
                if (!GVar.LoginBranchNo.Equals("0000"))
                {
                    return "'" + GVar.LoginBranchNo + "'";
                }
            }
        }
        return null;
    }
    /// <summary>
    /// True when a picker's callback is a plain function name and its arguments plain literals, so both may be
    /// written into the row's script.
    /// </summary>
    public static bool IsPlainCallback(string callback, string args)
    {
        // The callback must be one identifier, such as onPick; "a.b" or "f()" fails. The args may
        // hold only word characters, spaces, commas, periods, quotes and hyphens, so "1,'x'"
        // passes and "x);y(" fails. Both must pass for true.
        return System.Text.RegularExpressions.Regex.IsMatch(callback, @"^[A-Za-z_$][\w$]*$")
            && System.Text.RegularExpressions.Regex.IsMatch(args, @"^[\w\s,.'""-]*$");
    }
    /// <summary>
    /// 变价权限（零售，销售）
    /// </summary>
    /// <returns></returns>
    public static bool GetChangePriceGrant(string MenuID)
    {
        // The operator "1001" may always change prices. Any other operator needs a grant row for
        // the menu whose grant7 column reads "1". A missing row means false.
        if (GVar.OperId.Trim().Equals("1001"))
        {
            return true;
        }
        DataRow UserGrant = CommonBLL.GetUserGrant(MenuID, GVar.OperId);
        if (UserGrant == null)
        {
            return false;
        }
        return SIString.TryStr(UserGrant["grant7"]).Equals("1");
    }

    /// <summary>
    /// 结合门店、客户、类别、品牌数据权限，组成权限条件
    /// </summary>
    /// <param name="conditions"></param>
    public void GetDataGrantConditions(ref Dictionary<string, string> conditions)
    {
        // This adds entries to the caller's dictionary. Dictionary.Add throws on an existing key,
        // so the dictionary must not already hold DataGrantBranch, DataGrantType, ItemClsDataGrant
        // or ItemBrandDataGrant. The operator "1001" gets no entries at all, not even the
        // item-grant ones.
        if (GVar.OperId.Trim().Equals("1001"))
        {
            return;
        }

        if (GVar.IsAreaOper)
        {
            // The branch logic matches GetDataGrantBranch for area operators. An area with no
            // matching branches adds an empty-string DataGrantBranch and not a null one.
            if (GVar.LoginBranchNo.Equals("0000"))
            {
                BDBranchInfoBll cBKindbLL = new BDBranchInfoBll();
                DataTable Ckindb = cBKindbLL.GetBranchList(GVar.CBranchAearNo);
                Ckindb = new DataView(Ckindb.Copy(), "branch_header='0000'", "", DataViewRowState.CurrentRows).ToTable();
                String strBranch = "";
                if (Ckindb.Rows.Count > 0)
                {
                    for (int i = 0; i < Ckindb.Rows.Count; i++)
                    {
                        if (strBranch == "")
                        {
                            strBranch = "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                        else
                        {
                            strBranch = strBranch + "," + "'" + Ckindb.Rows[i][0].ToString().Trim() + "'";
                        }
                    }
                }
                conditions.Add("DataGrantBranch", strBranch);
            }
            else
            {
                conditions.Add("DataGrantBranch", "'" + GVar.LoginBranchNo + "'");
            }
        }
        else
        {
            // Unlike GetDataGrantBranch, the "0000" login branch is checked before the trade type,
            // so a non-area operator at "0000" adds no branch condition in either trade type.
            if (!GVar.LoginBranchNo.Equals("0000"))
            {
                if (GVar.TradeType == "1")
                {
                    BDBranchInfoBll cBKindbLL = new BDBranchInfoBll();

                    // The branch list comes from SelectBranch, with the second argument passed
                    // through exactly as written, and not from GetChainBranchList as in
                    // GetDataGrantBranch.
                    DataTable Firstdb = cBKindbLL.SelectBranch("", "'1','3','8'");
                    String strBranch = "";
                    // This keeps the login branch itself and every branch whose branch_header is
                    // the login branch, sorted by branch_no. For example, login 0101 with children
                    // 0105 and 0103 gives '0101','0103','0105'.
                    DataTable Ckindb = new DataView(Firstdb.Copy(), "branch_no='" + GVar.LoginBranchNo + "' or branch_header='" + GVar.LoginBranchNo + "'", "branch_no", DataViewRowState.CurrentRows).ToTable();
                    for (int i = 0; i < Ckindb.Rows.Count; i++)
                    {
                        if (strBranch == "")
                        {
                            strBranch = "'" + Ckindb.Rows[i]["branch_no"].ToString().Trim() + "'";
                        }
                        else
                        {
                            strBranch = strBranch + "," + "'" + Ckindb.Rows[i]["branch_no"].ToString().Trim() + "'";
                        }
                    }
                    conditions.Add("DataGrantBranch", strBranch);
                }
                else
                {
                    conditions.Add("DataGrantBranch", "'" + GVar.LoginBranchNo + "'");
                }
            }
        }

        // When the price_data_grant setting is "0", the method stops here. The branch entry added
        // above stays in place, and only item class and brand conditions are skipped.
        if (PubClass.GetSystemValue("price_data_grant") == "0")
        {
            //判断在系统参数设置中商品权限控制是否开启
            return;
        }

        //商品类别权限
        if (GVar.DataGrantType.Equals("0"))
        {
            if (!string.IsNullOrEmpty(GVar.ItemClsDataGrant.Trim()) && !GVar.ItemClsDataGrant.Trim().ToUpper().Equals("ALL"))
            {
                conditions.Add("DataGrantType", "0");
                conditions.Add("ItemClsDataGrant", GVar.ItemClsDataGrant.Trim());
            }
        }
        else if (GVar.DataGrantType.Equals("1"))//商品品牌权限
        {
            if (!string.IsNullOrEmpty(GVar.ItemBrandDataGrant.Trim()) && !GVar.ItemBrandDataGrant.Trim().ToUpper().Equals("ALL"))
            {
                conditions.Add("DataGrantType", "1");
                conditions.Add("ItemBrandDataGrant", GVar.ItemBrandDataGrant.Trim());
            }
        }
    }

    /// <summary>
    /// This adds keys to the passed table. Hashtable.Add throws if a key already exists, so it
    /// expects a table that does not yet contain them. Quantity and Percent both follow
    /// NumberFormat.
    /// </summary>
    protected Hashtable SetGlobalFormat(Hashtable ht)
    {
        ht.Add("Text", "");
        ht.Add("Date", GVar.DateFormat);
        ht.Add("DateTime", GVar.DateTimeFormat);
        // The standard "N2" format is replaced by a custom pattern with no group separator. For
        // example, 1234.5 is shown as 1234.50 and not as 1,234.50. For Rate, "N2" becomes four
        // decimals, so 0.125 is shown as 0.1250.
        ht.Add("Quantity", (GVar.NumberFormat == "N2" ? "####0.00" : GVar.NumberFormat));
        ht.Add("Money", (GVar.AmountFormat == "N2" ? "####0.00" : GVar.AmountFormat));
        ht.Add("Price", (GVar.PriceFormat == "N2" ? "####0.00" : GVar.PriceFormat));
        ht.Add("Percent", (GVar.NumberFormat == "N2" ? "####0.00" : GVar.NumberFormat));
        ht.Add("Rate", (GVar.RateFormat == "N2" ? "####0.0000" : GVar.RateFormat));
        return ht;
    }

    public static void SetGridViewColumn(string menuId, string tableId, GridViewEx gv)
    {
        // Fixed table layout sizes columns from their declared widths instead of their content,
        // and keep-all with normal wrapping keeps cell text from breaking inside words.
        gv.Attributes.Add("style", "table-layout:fixed;word-break:keep-all;word-wrap:normal;");
    }

    /// <summary>
    /// The context is cached in session under "GlobarVar". When it is absent, it is rebuilt from
    /// the SessionVar cookie, unless the TimeOut cookie shows the login is too old or no SessionVar
    /// cookie exists. In those two cases the property returns null, and members that dereference
    /// GVar then fail.
    /// </summary>
    public static JalviNo.CalteNo.PublicComponent.GlobalVar GVar
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["GlobarVar"] == null)
            {
                // The TimeOut app setting, in minutes, must exist and be an integer. Without a
                // TimeOut cookie the login time is taken as now, so the elapsed time is 0 and the
                // rebuild goes ahead.
                int iTimeOut = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["TimeOut"].ToString());
                DateTime loginTime = DateTime.Now;
                if (System.Web.HttpContext.Current.Request.Cookies["TimeOut"] != null)
                {
                    loginTime = Convert.ToDateTime(System.Web.HttpContext.Current.Request.Cookies["TimeOut"].Value);
                }
                // The cast truncates. For example, with TimeOut 30, a login 30.9 minutes ago gives
                // 30, which is not over 30, so the context is rebuilt; 31.2 minutes gives 31 and
                // returns null.
                int iTimeSpan = (int)(DateTime.Now - loginTime).TotalMinutes;
                if (iTimeSpan > iTimeOut)
                {
                    return null;
                }

                GlobalVar globalVar = new GlobalVar();
                System.Web.HttpCookie sessionVar = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
                if (sessionVar == null)
                {
                    return null;
                }
                // The cookie values were URL-encoded with the encoding named by the TextEncoding
                // setting, so they are decoded with that same encoding. Otherwise, non-ASCII names
                // such as operator or branch names come back garbled.
                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(System.Configuration.ConfigurationSettings.AppSettings["TextEncoding"].ToString());
                globalVar.OperId = HttpUtility.UrlDecode(sessionVar.Values["OperId"], encoding);
                globalVar.OperName = HttpUtility.UrlDecode(sessionVar.Values["OperName"], encoding);
                globalVar.LoginBranchNo = HttpUtility.UrlDecode(sessionVar.Values["LoginBranchNo"], encoding);
                globalVar.LoginBranchName = HttpUtility.UrlDecode(sessionVar.Values["LoginBranchName"], encoding);
                globalVar.BranchHeader = HttpUtility.UrlDecode(sessionVar.Values["BranchHeader"], encoding);
                // Every flag read from the cookie is true only when its decoded text is exactly
                // "1". Anything else, including a missing value, is false.
                globalVar.IsBranchLeague = (HttpUtility.UrlDecode(sessionVar.Values["IsBranchLeague"], encoding) == "1");
                globalVar.IsSupVisible = (HttpUtility.UrlDecode(sessionVar.Values["IsSupVisible"], encoding) == "1");
                globalVar.Sale_id = SIString.TryStr(HttpUtility.UrlDecode(sessionVar.Values["Sale_id"], encoding));
                globalVar.Sale_flag = (HttpUtility.UrlDecode(sessionVar.Values["Sale_flag"], encoding) == "1");
                globalVar.SuperGrant_flag = HttpUtility.UrlDecode(sessionVar.Values["SuperGrant_flag"], encoding) == "1";
                globalVar.TradeType = HttpUtility.UrlDecode(sessionVar.Values["TradeType"], encoding);
                globalVar.CashierFlag = HttpUtility.UrlDecode(sessionVar.Values["CashierFlag"], encoding);
                string strRightDiscountRate = HttpUtility.UrlDecode(sessionVar.Values["RightDiscountRate"], encoding);
                // An empty RightDiscountRate means a rate of 1. Any other text is parsed with the
                // current culture's decimal format.
                globalVar.RightDiscountRate = strRightDiscountRate != "" ? decimal.Parse(strRightDiscountRate) : Convert.ToDecimal(1);
                globalVar.CBranchAearNo = HttpUtility.UrlDecode(sessionVar.Values["CBranchAearNo"], encoding);
                globalVar.CBranchAearName = HttpUtility.UrlDecode(sessionVar.Values["CBranchAearName"], encoding);
                globalVar.PriceRight = HttpUtility.UrlDecode(sessionVar.Values["PriceRight"], encoding);

                // The class and brand grants come from the database and not from the cookie. These
                // queries run only when the session has no cached context.
                EVMETOR.ISHOP4.BLL.SYSOperatorBll bllSysOperator = new EVMETOR.ISHOP4.BLL.SYSOperatorBll();
                globalVar.ItemClsDataGrant = bllSysOperator.GetItemClsDataGrant(globalVar.OperId);
                globalVar.ItemBrandDataGrant = bllSysOperator.GetItemBrandDataGrant(globalVar.OperId);

                globalVar.IsAreaOper = (HttpUtility.UrlDecode(sessionVar.Values["IsAreaOper"], encoding) == "1");
                globalVar.Cus_Name = HttpUtility.UrlDecode(sessionVar.Values["Cus_Name"], encoding);
                globalVar.Cus_Address = HttpUtility.UrlDecode(sessionVar.Values["Cus_Address"], encoding);
                globalVar.OperGuid = HttpUtility.UrlDecode(sessionVar.Values["OperGuid"], encoding);
                globalVar.IsDemo = (HttpUtility.UrlDecode(sessionVar.Values["IsDemo"], encoding) == "1");
                globalVar.LockUserMessage = HttpUtility.UrlDecode(sessionVar.Values["LockUserMessage"], encoding);
                globalVar.ServerIP = HttpUtility.UrlDecode(sessionVar.Values["ServerIP"], encoding);
                globalVar.LocalMac = HttpUtility.UrlDecode(sessionVar.Values["LocalMac"], encoding);

                // Storing the object in session means later requests in the same session skip the
                // cookie parsing and the database queries until the session expires.
                System.Web.HttpContext.Current.Session["GlobarVar"] = globalVar;

                return System.Web.HttpContext.Current.Session["GlobarVar"] as JalviNo.CalteNo.PublicComponent.GlobalVar;
            }
            else
            {
                return System.Web.HttpContext.Current.Session["GlobarVar"] as JalviNo.CalteNo.PublicComponent.GlobalVar;
            }
        }
    }
    /// <summary>
    /// A new entity is built on every read from the current GVar values. DataGrantType "0" maps to
    /// class grants, "1" maps to brand grants, and anything else maps to None.
    /// </summary>
    public static DataGrantEntity CurDataGrant
    {
        get
        {
            DataGrantEntity _DataGrantEntity = new DataGrantEntity();
            _DataGrantEntity.ItemDataGrantType = GVar.DataGrantType == "0" ? DataGrantType.ItemClsDataGrant : GVar.DataGrantType == "1" ? DataGrantType.ItemBrandDataGrant : DataGrantType.None;
            _DataGrantEntity.ItemClsDataGrant = GVar.ItemClsDataGrant;
            _DataGrantEntity.ItemBrandDataGrant = GVar.ItemBrandDataGrant;
            return _DataGrantEntity;
        }
    }
    /// <summary>
    /// Under AutoEventWireup this method name binds to the page's Error event. A first-request
    /// error transfers to ErrorPage.aspx with the form preserved. On a postback, only the login
    /// page, identified by its compiled type name, is transferred; other pages' postback errors are
    /// not handled here.
    /// </summary>
    public void Page_Error(object source, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            Server.Transfer("~/ErrorPage.aspx", true);
        }
        else
        {
            if (source.ToString().Equals("ASP.login_aspx"))
            {
                Server.Transfer("~/ErrorPage.aspx", true);
            }
        }
    }

    /// <summary>
    /// Each row from GetProName whose use_flag is "1" becomes one 120-pixel column. Its header is
    /// the row's type_name, or a default label when that is empty. The output keeps the order of
    /// the rows.
    /// </summary>
    protected List<BoundFieldEx> GetVipProColumn()
    {
        RMVipInfoBll bllVipInfo = new RMVipInfoBll();
        List<BoundFieldEx> list = new List<BoundFieldEx>();
        DataTable dtCodeVipType = bllVipInfo.GetProName();
        if (dtCodeVipType != null)
        {
            foreach (DataRow dr in dtCodeVipType.Rows)
            {
                string type_name = EVMETOR.Common.SIString.TryStr(dr["type_name"]);
                string type_no = EVMETOR.Common.SIString.TryStr(dr["type_no"]);
                string use_flag = EVMETOR.Common.SIString.TryStr(dr["use_flag"]);
                if (use_flag.Equals("1"))
                {
                    BoundFieldEx field = new BoundFieldEx();
                    // The codes V1 to V9 map to annex_property1 to annex_property9, V0 maps to
                    // annex_property10, and D1 to D3 map to vip_spec_date1 to vip_spec_date3. The
                    // same name is used for DataField, SortExpression and ColName.
                    switch (type_no)
                    {
                        case "V1":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性1";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property1";
                            field.SortExpression = "annex_property1";
                            field.ColName = "annex_property1";
                            break;
                        case "V2":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性2";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property2";
                            field.SortExpression = "annex_property2";
                            field.ColName = "annex_property2";
                            break;
                        case "V3":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性3";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property3";
                            field.SortExpression = "annex_property3";
                            field.ColName = "annex_property3";
                            break;
                        case "V4":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性4";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property4";
                            field.SortExpression = "annex_property4";
                            field.ColName = "annex_property4";
                            break;
                        case "V5":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性5";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property5";
                            field.SortExpression = "annex_property5";
                            field.ColName = "annex_property5";
                            break;
                        case "V6":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性6";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property6";
                            field.SortExpression = "annex_property6";
                            field.ColName = "annex_property6";
                            break;
                        case "V7":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性7";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property7";
                            field.SortExpression = "annex_property7";
                            field.ColName = "annex_property7";
                            break;
                        case "V8":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性8";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property8";
                            field.SortExpression = "annex_property8";
                            field.ColName = "annex_property8";
                            break;
                        case "V9":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性9";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property9";
                            field.SortExpression = "annex_property9";
                            field.ColName = "annex_property9";
                            break;
                        case "V0":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "属性10";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "annex_property10";
                            field.SortExpression = "annex_property10";
                            field.ColName = "annex_property10";
                            break;
                        case "D1":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "特殊日期1";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "vip_spec_date1";
                            field.SortExpression = "vip_spec_date1";
                            field.ColName = "vip_spec_date1";
                            break;
                        case "D2":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "特殊日期2";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "vip_spec_date2";
                            field.SortExpression = "vip_spec_date2";
                            field.ColName = "vip_spec_date2";
                            break;
                        case "D3":
                            field.HeaderText = !string.IsNullOrEmpty(type_name) ? type_name : "特殊日期3";
                            field.HeaderStyle.Width = 120;
                            field.DataField = "vip_spec_date3";
                            field.SortExpression = "vip_spec_date3";
                            field.ColName = "vip_spec_date3";
                            break;
                        default:
                            break;
                    }
                    list.Add(field);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// Nine system values decide which pro_code columns appear, in the order 1 to 9. A value that
    /// is missing, empty or "0" hides its column.
    /// </summary>
    protected List<BoundFieldEx> GetItemProColumn()
    {
        List<BoundFieldEx> list = new List<BoundFieldEx>();

        string item_pro_code1 = PubClass.GetSystemValue("item_pro_code1", "0");
        string item_pro_code2 = PubClass.GetSystemValue("item_pro_code2", "0");
        string item_pro_code3 = PubClass.GetSystemValue("item_pro_code3", "0");
        string item_pro_code4 = PubClass.GetSystemValue("item_pro_code4", "0");
        string item_pro_code5 = PubClass.GetSystemValue("item_pro_code5", "0");
        string item_pro_code6 = PubClass.GetSystemValue("item_pro_code6", "0");
        string item_pro_code7 = PubClass.GetSystemValue("item_pro_code7", "0");
        string item_pro_code8 = PubClass.GetSystemValue("item_pro_code8", "0");
        string item_pro_code9 = PubClass.GetSystemValue("item_pro_code9", "0");
        if (!string.IsNullOrEmpty(item_pro_code1) && !item_pro_code1.Equals("0"))
        {
            BoundFieldEx c1 = new BoundFieldEx();
            string[] label1 = item_pro_code1.Split('/');
            // The header is the second '/'-separated part of the setting. For example, "1/Size"
            // gives "Size", "a/b/c" gives "b", and a value with no '/' gives an empty header.
            c1.HeaderText = label1.Length > 1 ? label1[1] : "";
            c1.HeaderStyle.Width = 120;
            c1.DataField = "pro_code1";
            c1.SortExpression = "pro_code1";
            c1.ColName = "pro_code1";
            list.Add(c1);
        }
        if (!string.IsNullOrEmpty(item_pro_code2) && !item_pro_code2.Equals("0"))
        {
            BoundFieldEx c2 = new BoundFieldEx();
            string[] label2 = item_pro_code2.Split('/');
            c2.HeaderText = label2.Length > 1 ? label2[1] : "";
            c2.HeaderStyle.Width = 120;
            c2.DataField = "pro_code2";
            c2.SortExpression = "pro_code2";
            c2.ColName = "pro_code2";
            list.Add(c2);
        }
        if (!string.IsNullOrEmpty(item_pro_code3) && !item_pro_code3.Equals("0"))
        {
            BoundFieldEx c3 = new BoundFieldEx();
            string[] label3 = item_pro_code3.Split('/');
            c3.HeaderText = label3.Length > 1 ? label3[1] : "";
            c3.HeaderStyle.Width = 120;
            c3.DataField = "pro_code3";
            c3.SortExpression = "pro_code3";
            c3.ColName = "pro_code3";
            list.Add(c3);
        }
        if (!string.IsNullOrEmpty(item_pro_code4) && !item_pro_code4.Equals("0"))
        {
            BoundFieldEx c4 = new BoundFieldEx();
            string[] label4 = item_pro_code4.Split('/');
            c4.HeaderText = label4.Length > 1 ? label4[1] : "";
            c4.HeaderStyle.Width = 120;
            c4.DataField = "pro_code4";
            c4.SortExpression = "pro_code4";
            c4.ColName = "pro_code4";
            list.Add(c4);
        }
        if (!string.IsNullOrEmpty(item_pro_code5) && !item_pro_code5.Equals("0"))
        {
            BoundFieldEx c5 = new BoundFieldEx();
            string[] label5 = item_pro_code5.Split('/');
            c5.HeaderText = label5.Length > 1 ? label5[1] : "";
            c5.HeaderStyle.Width = 120;
            c5.DataField = "pro_code5";
            c5.SortExpression = "pro_code5";
            c5.ColName = "pro_code5";
            list.Add(c5);
        }
        if (!string.IsNullOrEmpty(item_pro_code6) && !item_pro_code6.Equals("0"))
        {
            BoundFieldEx c6 = new BoundFieldEx();
            string[] label6 = item_pro_code6.Split('/');
            c6.HeaderText = label6.Length > 1 ? label6[1] : "";
            c6.HeaderStyle.Width = 120;
            c6.DataField = "pro_code6";
            c6.SortExpression = "pro_code6";
            c6.ColName = "pro_code6";
            list.Add(c6);
        }
        if (!string.IsNullOrEmpty(item_pro_code7) && !item_pro_code7.Equals("0"))
        {
            BoundFieldEx c7 = new BoundFieldEx();
            string[] label7 = item_pro_code7.Split('/');
            c7.HeaderText = label7.Length > 1 ? label7[1] : "";
            c7.HeaderStyle.Width = 120;
            c7.DataField = "pro_code7";
            c7.SortExpression = "pro_code7";
            c7.ColName = "pro_code7";
            list.Add(c7);
        }
        if (!string.IsNullOrEmpty(item_pro_code8) && !item_pro_code8.Equals("0"))
        {
            BoundFieldEx c8 = new BoundFieldEx();
            string[] label8 = item_pro_code8.Split('/');
            c8.HeaderText = label8.Length > 1 ? label8[1] : "";
            c8.HeaderStyle.Width = 120;
            c8.DataField = "pro_code8";
            c8.SortExpression = "pro_code8";
            c8.ColName = "pro_code8";
            list.Add(c8);
        }
        if (!string.IsNullOrEmpty(item_pro_code9) && !item_pro_code9.Equals("0"))
        {
            BoundFieldEx c9 = new BoundFieldEx();
            string[] label9 = item_pro_code9.Split('/');
            c9.HeaderText = label9.Length > 1 ? label9[1] : "";
            c9.HeaderStyle.Width = 120;
            c9.DataField = "pro_code9";
            c9.SortExpression = "pro_code9";
            c9.ColName = "pro_code9";
            list.Add(c9);
        }
        return list;
    }

    /// <summary>
    /// 生成过滤条件语句
    /// </summary>
    /// <param name="strJson">过滤Json条件</param>
    /// <returns></returns>
    protected string CreateFiltrateWhere(string strJson)
    {
        // Each JSON row names a column (Text), an operator (Expression), a value and a join
        // (Condition). Rows with an empty value or failing validation are left out, and a row's
        // join is written after it. The last row's join is cleared, and other rows default to AND.
        StringBuilder sb = new StringBuilder();
        List<FiltrateWhereModel> listFiltrateWhere = JsonConvert.DeserializeObject<List<FiltrateWhereModel>>(strJson);
        for (int i = 0; i < listFiltrateWhere.Count; i++)
        {
            if (i == listFiltrateWhere.Count - 1)
            {
                listFiltrateWhere[i]._condition = "";
            }
            else
            {
                if (string.IsNullOrEmpty(listFiltrateWhere[i].Condition))
                {
                    listFiltrateWhere[i].Condition = "AND";
                }
            }
            FiltrateWhereModel item = listFiltrateWhere[i];
            if (!string.IsNullOrEmpty(item.Value))
            {
                // A row is skipped unless Text is a plain or dotted identifier, Expression is one
                // of the listed operators, Condition is AND, OR or empty in any case, and, for
                // Format "5", Value parses as an invariant-culture number. Format "5" values are
                // written unquoted, so this parse check is what keeps them numeric.
                if (!System.Text.RegularExpressions.Regex.IsMatch(item.Text ?? "", @"^[A-Za-z_][\w.]*$")
                    || !new string[] { "=", "<>", "!=", ">", ">=", "<", "<=", "含有", "左含有", "不含" }.Contains(item.Expression)
                    || !System.Text.RegularExpressions.Regex.IsMatch(item.Condition ?? "", "^(?i:AND|OR)?$")
                    || (item.Format == "5" && !decimal.TryParse(item.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)))
                {
                    continue;
                }
                // These date columns are compared as text through CONVERT. The three match
                // operators use style 120, the yyyy-mm-dd hh:mi:ss form, and always match against
                // that text.
                string[] dateArray = new string[] { "oper_date", "pay_date", "acc_date", "work_date", "end_date", "begin_date" };
                if (dateArray.Contains(item.Text))
                {
                    if (item.Expression == "含有" || item.Expression == "左含有" || item.Expression == "不含")
                    {
                        item.Text = string.Format("CONVERT(varchar, {0}, 120)", item.Text);
                    }
                    else
                    {
                        // Other operators on a date column need a value that DateTime.TryParse
                        // accepts, with the current culture; otherwise the row is dropped.
                        DateTime valueTime;
                        if (!DateTime.TryParse(item.Value, out valueTime))
                        {
                            continue;
                        }

                        // The patterns are not anchored, and reg2 and reg3 also match longer
                        // values, so reg1 is tested first. A value with seconds is compared
                        // exactly as style 120. A value without seconds becomes a prefix match on
                        // style 120. A date-only value is compared against style 23, the
                        // yyyy-mm-dd form.
                        if (item.Expression == "=")
                        {
                            string reg1 = @"\d{4}-\d{2}-\d{2}\s+\d{2}:\d{2}:\d{2}";//yyyy-mm-dd hh:mm:ss
                            string reg2 = @"\d{4}-\d{2}-\d{2}\s+\d{2}:\d{2}";//yyyy-MM-dd hh:mm
                            string reg3 = @"\d{4}-\d{2}-\d{2}";//yyyy-MM-dd
                            if (System.Text.RegularExpressions.Regex.IsMatch(item.Value, reg1))
                            {
                                item.Text = string.Format("CONVERT(varchar, {0}, 120)", item.Text);
                            }
                            else if (System.Text.RegularExpressions.Regex.IsMatch(item.Value, reg2))
                            {
                                item.Expression = "左含有";
                                item.Text = string.Format("CONVERT(varchar, {0}, 120)", item.Text);
                            }
                            else if (System.Text.RegularExpressions.Regex.IsMatch(item.Value, reg3))
                            {
                                item.Text = string.Format("CONVERT(varchar, {0}, 23)", item.Text);
                            }
                        }
                        else
                        {
                            // Range operators such as > or <= on a date column compare style-120
                            // strings. This orders correctly because that form is fixed-width and
                            // runs from year down to second.
                            item.Text = string.Format("CONVERT(varchar, {0}, 120)", item.Text);
                        }

                    }
                }
                // Doubling single quotes keeps a value such as A'1 inside its SQL string literal,
                // where it becomes 'A''1'.
                item.Value = item.Value.Replace("'", "''");
                // The last row and the other rows produce the same text apart from a trailing
                // space. For example, a single row price, >=, 10 with Format "5" gives " price >=
                // 10 ", while Format "1" with 含有 and A'1 gives " item_no like '%A''1%' ".
                if (listFiltrateWhere.Count - i == 1)
                {
                    if (item.Format == "5")
                    {
                        if (item.Expression == "含有")
                        {
                            sb.AppendFormat(" {0} like  '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "左含有")
                        {
                            sb.AppendFormat(" {0} like  '{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "不含")
                        {
                            sb.AppendFormat(" {0} not like  '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else
                        {
                            sb.AppendFormat(" {0} {1} {2} {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                    }
                    else
                    {
                        if (item.Expression == "含有")
                        {
                            sb.AppendFormat(" {0} like '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "左含有")
                        {
                            sb.AppendFormat(" {0} like '{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "不含")
                        {
                            sb.AppendFormat(" {0} not like  '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else
                        {
                            sb.AppendFormat(" {0} {1} '{2}' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                    }
                }
                else
                {
                    if (item.Format == "5")
                    {
                        if (item.Expression == "含有")
                        {
                            sb.AppendFormat(" {0} like  '%{2}%' {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "左含有")
                        {
                            sb.AppendFormat(" {0} like  '{2}%' {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "不含")
                        {
                            sb.AppendFormat(" {0} not like  '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else
                        {
                            sb.AppendFormat(" {0} {1} {2} {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                    }
                    else
                    {
                        if (item.Expression == "含有")
                        {
                            sb.AppendFormat(" {0} like '%{2}%' {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "左含有")
                        {
                            sb.AppendFormat(" {0} like '{2}%' {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else if (item.Expression == "不含")
                        {
                            sb.AppendFormat(" {0} not like  '%{2}%' {3}", item.Text, item.Expression, item.Value, item._condition);
                        }
                        else
                        {
                            sb.AppendFormat(" {0} {1} '{2}' {3} ", item.Text, item.Expression, item.Value, item._condition);
                        }
                    }
                }
            }
        }
        // a row left out at the end leaves the join (AND/OR) of the row before it, which ends no condition
        return System.Text.RegularExpressions.Regex.Replace(sb.ToString(), @"\s(?i:AND|OR)\s*$", " ");
    }

    /// <summary>
    /// 导出的是带后台显示格式的数据
    /// </summary>
    /// <param name="data">导出的数据</param>
    /// <param name="title">报表名</param>
    protected virtual void Export(DataTable data, string title)
    {
        // The export_setting value is read as "rows per sheet|maximum rows". With one part only
        // the per-sheet size is set; with three or more parts neither is set. When the setting is
        // empty the defaults are 100000 rows per sheet and at most 300000 rows.
        DataTable dtData = data;
        int dataCount = dtData.Rows.Count;
        int? rowPerSheetCount = null;
        int? sheetCount = null;
        string exportSetting = CommonBLL.GetSystemValue("export_setting");
        if (!string.IsNullOrEmpty(exportSetting))
        {
            string[] splitSetting = exportSetting.Split('|');
            if (splitSetting.Length == 1)
            {
                rowPerSheetCount = SIString.TryInt(splitSetting[0]);
            }
            else if (splitSetting.Length == 2)
            {
                rowPerSheetCount = SIString.TryInt(splitSetting[0]);
                sheetCount = SIString.TryInt(splitSetting[1]);
            }
        }
        else
        {
            rowPerSheetCount = 100000;
            sheetCount = 300000;
        }
        if (sheetCount.HasValue)
        {
            // For example, with the setting "50000|200000", an export of 250000 rows shows the
            // alert and writes no file. When no maximum is set, any row count goes ahead.
            if (dataCount > (int)sheetCount && sheetCount.HasValue)
            {
                Alert("当前导出数据量过大，请联系管理！", this.Page);
                return;
            }
        }
        string fileName = this.createFileName(title, true);
        string exportDir = this.generateExportDir();
        string fullName = System.IO.Path.Combine(exportDir, fileName);
        string finalFileName = fullName;
        // The generator receives finalFileName by ref and may replace it with the path it actually
        // wrote. Only the part after the last backslash is kept for the client URL; a name with no
        // backslash is kept whole.
        JalviNo.CalteNo.Common.ExcelHelper.GenerateExcelXLSXZip(dtData, fullName, rowPerSheetCount, ref finalFileName);
        finalFileName = getClientExportFilePath(finalFileName.Substring(finalFileName.LastIndexOf("\\") + 1));
        // The page must define a client function named Export. The fixed key means only one export
        // script registers per request.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptexport", "<script>Export('" + finalFileName + "');</script>", false);
    }

    /// <summary>
    /// The name is the report name plus a timestamp to the second. For example, a title Sales gives
    /// Sales_&lt;date&gt;_&lt;HHmmss&gt;.xlsx, so two exports of the same report in the same second
    /// get the same name.
    /// </summary>
    protected virtual string createFileName(string reportName, bool is2007 = false)
    {
        string fileName = string.Empty;
        string exsName = "xls";
        if (is2007)
        {
            exsName = "xlsx";
        }
        fileName += string.Format("{0}_{1}." + exsName, reportName, System.DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));
        return fileName;
    }

    /// <summary>
    /// The folder is mapped under the application root. Only a newly created folder gets the
    /// IIS_IUSRS Modify rule; an existing folder keeps its permissions as they are.
    /// </summary>
    protected virtual string generateExportDir()
    {
        string exportDir = HttpContext.Current.Server.MapPath("~/ExportFiles");
        if (!System.IO.Directory.Exists(exportDir))
        {
            System.IO.DirectoryInfo directoryInfo = System.IO.Directory.CreateDirectory(exportDir);
            System.Security.AccessControl.DirectorySecurity directorySecurity = new System.Security.AccessControl.DirectorySecurity();
            directorySecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                "IIS_IUSRS",
                System.Security.AccessControl.FileSystemRights.Modify,
                System.Security.AccessControl.InheritanceFlags.ContainerInherit,
                System.Security.AccessControl.PropagationFlags.InheritOnly,
                System.Security.AccessControl.AccessControlType.Allow));
            directoryInfo.SetAccessControl(directorySecurity);
        }
        return exportDir;
    }

    protected virtual string getClientExportFilePath(string fileName)
    {
        // This path is relative to the current page's URL, so the client's Export function
        // resolves it from the page that started the export.
        return "ExportFiles/" + fileName;
    }

    /// <summary>
    ///  根据类型格式化DataTable
    /// </summary>
    /// <param name="value">input</param>
    /// <param name="type">格式化类型</param>
    /// <param name="formatStr">格式化字符串</param>
    /// <returns></returns>
    protected virtual string Formatter(string value, GlobalFormatType type, string formatStr)
    {
        // Date values are parsed with the current culture. In a .NET format string, "/" means the
        // culture's date separator, so on a culture that uses "-", the yyyy/MM/dd format would
        // show dashes; the Replace forces slashes. Numeric types are parsed as decimal, and
        // invalid text throws. Text and None return the value unchanged.
        string strFormat = value;
        switch (type)
        {
            case GlobalFormatType.Date:
                DateTime tmpDt = DateTime.Parse(value);
                strFormat = tmpDt.ToString(formatStr);
                if (formatStr.Trim() == "yyyy/MM/dd")
                {
                    strFormat = strFormat.Replace("-", "/");
                }
                break;
            case GlobalFormatType.DateTime:
                strFormat = DateTime.Parse(value).ToString(formatStr);
                break;
            case GlobalFormatType.Money:
            case GlobalFormatType.Percent:
            case GlobalFormatType.Quantity:
            case GlobalFormatType.Price:
            case GlobalFormatType.Rate:
                strFormat = decimal.Parse(value).ToString(formatStr);
                break;
        }
        return strFormat;
    }

    /// <summary>
    /// DataTable呈现格式化，判断是否格式化显示
    /// </summary>
    /// <param name="targetDt">目标DataTable</param>
    /// <param name="formatCols">需格式化的列</param>
    /// <returns>格式化后的DataTable</returns>
    protected virtual DataTable DataTableFormat(DataTable targetDt, DataControlFieldCollection formatCols)
    {
        // The method works on a copy, so the caller's table is untouched. Columns bound by the
        // fields are moved into field order and renamed to their header text. A TemplateFieldEx
        // with ColFlag 1 claims a 行号 column in its position, adding the column when it is missing.
        DataTable dt = targetDt.Copy();
        List<string> columns = new List<string>();
        int orderIndex = 0;
        foreach (DataControlField f in formatCols)
        {
            BoundFieldEx col = f as BoundFieldEx;
            if (col != null && dt.Columns.IndexOf(col.DataField) != -1)
            {
                dt.Columns[col.DataField].SetOrdinal(orderIndex++);
                dt.Columns[col.DataField].ColumnName = col.HeaderText;
                columns.Add(col.HeaderText);
                // A hidden field's column has already been moved and renamed, but its header is
                // removed from the keep list, so the column is dropped below.
                if (!col.Visible || !col.ColVisible)
                {
                    columns.Remove(col.HeaderText);
                }
            }
            else
            {
                HyperLinkFieldEx hyCol = f as HyperLinkFieldEx;
                if (hyCol != null && dt.Columns.IndexOf(hyCol.DataTextField) != -1)
                {
                    dt.Columns[hyCol.DataTextField].SetOrdinal(orderIndex++);
                    dt.Columns[hyCol.DataTextField].ColumnName = hyCol.HeaderText;
                    columns.Add(hyCol.HeaderText);
                    if (!hyCol.Visible || !hyCol.ColVisible)
                    {
                        columns.Remove(hyCol.HeaderText);
                    }
                }
                else
                {
                    TemplateFieldEx tfCol = f as TemplateFieldEx;
                    if (tfCol != null && tfCol.ColFlag == 1)
                    {
                        columns.Add(tfCol.HeaderText);
                        if (dt.Columns.Contains("行号"))
                        {
                            dt.Columns["行号"].SetOrdinal(orderIndex++);
                        }
                        else
                        {
                            dt.Columns.Add("行号").SetOrdinal(orderIndex++);
                        }
                        if (!tfCol.Visible || !tfCol.ColVisible)
                        {
                            columns.Remove(tfCol.HeaderText);
                        }
                    }
                    else
                    {
                        EditCellField editColumnCol = f as EditCellField;
                        if (editColumnCol != null && dt.Columns.IndexOf(editColumnCol.DataField) != -1)
                        {
                            dt.Columns[editColumnCol.DataField].SetOrdinal(orderIndex++);
                            dt.Columns[editColumnCol.DataField].ColumnName = editColumnCol.HeaderText;
                            columns.Add(editColumnCol.HeaderText);
                            if (!editColumnCol.Visible || !editColumnCol.ColVisible)
                            {
                                columns.Remove(editColumnCol.HeaderText);
                            }
                        }
                    }
                }
            }
        }

        // Copying the columns into an array first lets the loop remove columns from the table
        // without changing the collection it is iterating over.
        DataColumn[] array = new DataColumn[dt.Columns.Count];
        dt.Columns.CopyTo(array, 0);
        foreach (DataColumn column in array)
        {
            if (columns.IndexOf(column.ColumnName) == -1 && column.ColumnName != "行号")
            {
                dt.Columns.Remove(column.ColumnName);
            }
        }

        // Clone copies only the schema. A column's DataType can be changed only while the table
        // has no rows, which is why every column is switched to string here, before any row is
        // added.
        DataTable rDt = dt.Clone();
        rDt.Clear();
        foreach (DataColumn cloumn in rDt.Columns)
        {
            cloumn.DataType = typeof(System.String);
        }

        int rowIndex = 1;

        foreach (DataRow row in dt.Rows)
        {
            DataRow resultRow = rDt.NewRow();
            // Assigning ItemArray converts each value to a string for the string columns; DBNull
            // stays DBNull.
            resultRow.ItemArray = row.ItemArray;

            //行号,定死了第一列为行号
            resultRow[0] = rowIndex++;

            foreach (DataControlField f in formatCols)
            {
                // Columns now carry header texts, so each field is found by its HeaderText. For
                // example, a Money field 金额 with the format "####0.00" turns 12.5 into "12.50".
                // Empty values are left as they are.
                if (dt.Columns.Contains(f.HeaderText))
                {
                    BoundFieldEx bfCol = f as BoundFieldEx;

                    if (bfCol != null && bfCol.GlobalFormat != GlobalFormatType.None
                        && !string.IsNullOrEmpty(row[f.HeaderText].ToString()))
                    {
                        resultRow[bfCol.HeaderText] = Formatter(row[bfCol.HeaderText].ToString(), bfCol.GlobalFormat, bfCol.GlobalFormatString);
                    }
                    else
                    {
                        HyperLinkFieldEx hlfCol = f as HyperLinkFieldEx;

                        if (hlfCol != null && hlfCol.GlobalFormat != GlobalFormatType.None
                            && !string.IsNullOrEmpty(row[f.HeaderText].ToString()))
                        {
                            resultRow[hlfCol.HeaderText] = Formatter(row[hlfCol.HeaderText].ToString(), hlfCol.GlobalFormat, hlfCol.GlobalFormatString);
                        }
                        else
                        {
                            TemplateFieldEx tfCol = f as TemplateFieldEx;

                            if (tfCol != null && tfCol.GlobalFormat != GlobalFormatType.None
                                && !string.IsNullOrEmpty(row[f.HeaderText].ToString()))
                            {
                                resultRow[tfCol.HeaderText] = Formatter(row[tfCol.HeaderText].ToString(), tfCol.GlobalFormat, tfCol.GlobalFormatString);
                            }
                            else
                            {
                                EditCellField efCol = f as EditCellField;
                                if (efCol != null && efCol.GlobalFormat != GlobalFormatType.None
                                    && !string.IsNullOrEmpty(row[f.HeaderText].ToString()))
                                {
                                    resultRow[efCol.HeaderText] = Formatter(row[efCol.HeaderText].ToString(), efCol.GlobalFormat, efCol.GlobalFormatString);
                                }
                            }
                        }
                    }
                }
            }
            rDt.Rows.Add(resultRow);
        }
        // Accepting changes marks every row as unchanged, so a consumer that looks at row states
        // sees the result as plain data and not as new rows.
        dt.AcceptChanges();
        rDt.AcceptChanges();

        return rDt;
    }

    /// <summary>
    /// 根据指定的行数，转换成空白行。
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="row"></param>
    public void FillEmptyDt(DataTable dt, int row)
    {
        // This pads the table with blank rows until it has at least row rows. For example, 3 rows
        // and row 10 add 7. A table that is already that long, or longer, is left unchanged and
        // never trimmed.
        if (dt.Rows.Count < row)
        {
            int addcount = row - dt.Rows.Count;

            for (int i = 0; i < addcount; i++)
            {
                // NewRow fills each column with its default value, which is DBNull unless the
                // column defines another default.
                DataRow tmpRw = dt.NewRow();
                dt.Rows.Add(tmpRw);
            }
        }
    }

    /// <summary>
    /// 设定确认栏值
    /// </summary>
    /// <param name="pageModel"></param>
    public void SetPagingModelCheckAll(PagingBase pageModel, string colName = "chkItem")
    {
        // This makes sure the result table has the string column colName, then sets it to "0" on
        // every row, leaving every row unchecked. A null model or a null result table does
        // nothing.
        if (pageModel != null && pageModel.ResultDt != null)
        {
            DataTable dt = pageModel.ResultDt;
            if (!dt.Columns.Contains(colName))
            {
                DataColumn dcCheckAll = new DataColumn();
                dcCheckAll.ColumnName = colName;
                dcCheckAll.DataType = typeof(string);
                dt.Columns.Add(dcCheckAll);
            }
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    dataRow[colName] = "0";
                }
            }
        }
    }
}
