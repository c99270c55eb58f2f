/*
 * Manages two audio cues, sheet-scan success and sheet-scan error, kept as files under
 * ~/Content/media. On first load it builds each cue's URL from the Referer, choosing .mp3 or .ogg
 * by browser, and then labels each cue as custom or system default. Labelling, upload and reset
 * all rely on one shared state: a file named with a "_default" suffix exists only while a custom
 * file has replaced the original. Upload moves the original aside to that backup name, but only
 * once, and then puts the new file in place. Reset moves the backup back over the active file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;

public partial class ProCode_Adm_MediaSetting : BasePage
{
    #region --字段、方法管理

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the page type with AjaxPro lets client script call the [AjaxMethod] members
        // below; the resize script after the if block is registered on every request, postbacks
        // included.
        Utility.RegisterTypeForAjax(typeof(ProCode_Adm_MediaSetting), Page); //方法注册
        if (!IsPostBack)//如果不是回发
        {//初始化页
            Show();
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);//设置网页随着窗体变化
    }

    /// <summary>
    /// 页面初始化时，显示界面
    /// </summary>
    private void Show()
    {
        // The base URL is the Referer cut just before "ProCode", keeping the trailing slash, so a
        // referer ending in "/app/ProCode/Adm/Main.aspx" yields one ending in "/app/".
        System.Web.HttpBrowserCapabilities bc = System.Web.HttpContext.Current.Request.Browser;
        var refer = System.Web.HttpContext.Current.Request.Headers["Referer"];
        var baseUrl = refer.Substring(0, refer.IndexOf("ProCode"));

        // Browsers in this list get the .mp3 files and all others get .ogg; the chosen URL's
        // extension later decides which backup file ShowSheetScanTip checks.
        var chrome = new List<string> { "Safari", "InternetExplorer" };
        if (chrome.Contains(bc.Browser))
        {
            txtSheetScanSuccessFile.Text = string.Format("{0}{1}", baseUrl, "Content/media/sheet_scan_success.mp3");
            txtSheetScanErrorFile.Text = string.Format("{0}{1}", baseUrl, "Content/media/sheet_scan_error.mp3");
        }
        else
        {
            txtSheetScanSuccessFile.Text = string.Format("{0}{1}", baseUrl, "Content/media/sheet_scan_success.ogg");
            txtSheetScanErrorFile.Text = string.Format("{0}{1}", baseUrl, "Content/media/sheet_scan_error.ogg");
        }
        ShowSheetScanTip("SHEET_SCAN_SUCCESS", txtSheetScanSuccessFile.Text);
        ShowSheetScanTip("SHEET_SCAN_ERROR", txtSheetScanErrorFile.Text);

    }

    /// <summary>
    /// 保存页面信息
    /// </summary>
    private void Save()
    {

    }
    /// <summary>
    /// Matches the type case-insensitively: the two sheet-scan types map to ~/Content/media and any
    /// other value maps to ~/Photo/SysLog. With isAbsolutePath false, "~/Content/media" becomes
    /// "../../Content/media/", with a trailing slash.
    /// </summary>
    public static string GetRootPathByType(string type, bool isAbsolutePath = true)
    {

        string rootPath = string.Empty;
        switch (type.ToUpper())
        {
            case "SHEET_SCAN_SUCCESS":
            case "SHEET_SCAN_ERROR":
                rootPath = "~/Content/media";
                break;
            default:
                rootPath = "~/Photo/SysLog";
                break;
        }

        if (!isAbsolutePath)
        {
            rootPath = rootPath.Replace("~/", "../../");
            rootPath += "/";
        }
        return rootPath;

    }

    /// <summary>
    /// 上传音频文件
    /// </summary>
    /// <param name="uptype">音频类型</param>
    /// <param name="relativePath">相对文件路径</param>
    /// <param name="absolutePath">绝对文件路径</param>
    /// <returns></returns>
    [AjaxMethod]
    public bool UploadSheetScanAudioFile(string uptype, string relativePath, string absolutePath)
    {
        bool ret = true;
        // The extension keeps its dot and runs from the last '.' to the end, so "x/a.Mp3" gives
        // ".Mp3"; a path with no '.' makes Substring throw.
        string ext = relativePath.Substring(relativePath.LastIndexOf("."), relativePath.Length - relativePath.LastIndexOf("."));
        // Both the client-side name and the uploaded server path must end in .mp3 or .ogg,
        // compared case-insensitively; GetExtension's null result is turned into an empty string,
        // which fails the check.
        if (!IsSheetScanAudioExtension(ext) || !IsSheetScanAudioExtension(Path.GetExtension(absolutePath) ?? string.Empty))
        {
            return false;
        }

        string rootPath = GetRootPathByType(uptype);
        string dirName = "sheet_scan_";
        string sheetScan_success1 = string.Empty;
        string sheetScan_success2 = string.Empty;

        string sheetScan_error1 = string.Empty;
        string sheetScan_error2 = string.Empty;

        // Any type other than the success one is treated as the error cue; for success with ".mp3"
        // the names become sheet_scan_success.mp3 and sheet_scan_success_default.mp3.
        if("SHEET_SCAN_SUCCESS".Equals(uptype.ToUpper()))
        {
            sheetScan_success1 = dirName + "success";
            sheetScan_success2 = sheetScan_success1 + "_default";
        }
        else
        {
            sheetScan_error1 = dirName + "error";
            sheetScan_error2 = sheetScan_error1 + "_default";
        }


        sheetScan_success1 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_success1, ext));
        sheetScan_success2 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_success2, ext));
        sheetScan_error1 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_error1, ext));
        sheetScan_error2 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_error2, ext));

        try
        {
            if ("SHEET_SCAN_SUCCESS".Equals(uptype.ToUpper()))
            {
                // The active file is renamed to the backup only when no backup exists yet, so
                // repeated uploads keep the first original as the default and simply delete the
                // previous custom file.
                if (!File.Exists(sheetScan_success2) && File.Exists(sheetScan_success1))
                {
                    File.Move(sheetScan_success1, sheetScan_success2);
                }
                if (File.Exists(sheetScan_success1))
                {
                    File.Delete(sheetScan_success1);
                }
                // The uploaded file is moved, not copied, into the active name, so it no longer
                // exists at its upload path afterwards.
                File.Move(Server.MapPath(absolutePath), sheetScan_success1);
            }
            else
            {
                if (!File.Exists(sheetScan_error2) && File.Exists(sheetScan_error1))
                {
                    File.Move(sheetScan_error1, sheetScan_error2);
                }
                if (File.Exists(sheetScan_error1))
                {
                    File.Delete(sheetScan_error1);
                }
                File.Move(Server.MapPath(absolutePath), sheetScan_error1);
            }
        }
        catch (Exception e)
        {
            // Any file error is reported to the user through Alert and returns false; steps
            // already done, such as the backup rename, stay in place.
            Alert("同步音频文件失败！" + e.Message, Page);
            ret = false;
        }
        return ret;
    }

    [AjaxMethod]
    public bool ResetSheetScanAudioFile(string uptype, string relativePath)
    {
        bool ret = true;
        // Only the client-side name's extension is checked here, because reset touches no uploaded
        // file.
        string ext = relativePath.Substring(relativePath.LastIndexOf("."), relativePath.Length - relativePath.LastIndexOf("."));
        if (!IsSheetScanAudioExtension(ext))
        {
            return false;
        }

        string rootPath = GetRootPathByType(uptype);
        string dirName = "sheet_scan_";
        string sheetScan_success1 = string.Empty;
        string sheetScan_success2 = string.Empty;

        string sheetScan_error1 = string.Empty;
        string sheetScan_error2 = string.Empty;

        if ("SHEET_SCAN_SUCCESS".Equals(uptype.ToUpper()))
        {
            sheetScan_success1 = dirName + "success";
            sheetScan_success2 = sheetScan_success1 + "_default";
        }
        else
        {
            sheetScan_error1 = dirName + "error";
            sheetScan_error2 = sheetScan_error1 + "_default";
        }

        sheetScan_success1 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_success1, ext));
        sheetScan_success2 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_success2, ext));
        sheetScan_error1 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_error1, ext));
        sheetScan_error2 = Server.MapPath(string.Format("{0}/{1}{2}", rootPath, sheetScan_error2, ext));

        try
        {
            if ("SHEET_SCAN_SUCCESS".Equals(uptype.ToUpper()))
            {
                // When a backup exists, the custom file is deleted and the backup is renamed back
                // to the active name; with no backup the cue is already default and nothing
                // changes. After a reset no backup remains, so the label shows default again.
                if (File.Exists(sheetScan_success1) && File.Exists(sheetScan_success2))
                {
                    File.Delete(sheetScan_success1);
                }
                if (File.Exists(sheetScan_success2))
                {
                    File.Move(sheetScan_success2, sheetScan_success1);
                }
            }
            else
            {
                if (File.Exists(sheetScan_error1) && File.Exists(sheetScan_error2))
                {
                    File.Delete(sheetScan_error1);
                }
                if (File.Exists(sheetScan_error2))
                {
                    File.Move(sheetScan_error2, sheetScan_error1);
                }
            }
        }
        catch (Exception e)
        {
            Alert("恢复默认音频文件失败！" + e.Message, Page);
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// Expects the leading dot and ignores case: ".ogg" and ".MP3" pass, "ogg" does not.
    /// </summary>
    private static bool IsSheetScanAudioExtension(string ext)
    {
        return ".MP3".Equals(ext.ToUpper()) || ".OGG".Equals(ext.ToUpper());
    }

    [AjaxMethod]
    public void ShowSheetScanTip(string uptype, string url)
    {
        // The success root is used for both cue types; they share the same folder, so the error
        // backup is found there as well.
        string rootPath = GetRootPathByType("SHEET_SCAN_SUCCESS");
        string ext = url.Substring(url.LastIndexOf("."), url.Length - url.LastIndexOf("."));
        string filePath1 = string.Empty;
        string filePath2 = string.Empty;

        // The label shows the custom text only when the backup exists for this URL's extension,
        // e.g. an .ogg URL checks sheet_scan_success_default.ogg and ignores any .mp3 backup.
        if ("SHEET_SCAN_SUCCESS".Equals(uptype.ToUpper()))
        {
            if (".MP3".Equals(ext.ToUpper()))
            {
                filePath1 = Server.MapPath(string.Format("{0}/{1}", rootPath, "sheet_scan_success_default.mp3"));
                if (File.Exists(filePath1))
                {
                    lbSheetScanSuccessFile.Text = "自定义";
                }
                else
                {
                    lbSheetScanSuccessFile.Text = "系统默认";
                }
            }
            else
            {
                filePath1 = Server.MapPath(string.Format("{0}/{1}", rootPath, "sheet_scan_success_default.ogg"));
                if (File.Exists(filePath1))
                {
                    lbSheetScanSuccessFile.Text = "自定义";
                }
                else
                {
                    lbSheetScanSuccessFile.Text = "系统默认";
                }
            }
        }
        else
        {
            if (".MP3".Equals(ext.ToUpper()))
            {
                filePath2 = Server.MapPath(string.Format("{0}/{1}", rootPath, "sheet_scan_error_default.mp3"));
                if (File.Exists(filePath2))
                {
                    lbSheetScanErrorFile.Text = "自定义";
                }
                else
                {
                    lbSheetScanErrorFile.Text = "系统默认";
                }
            }
            else
            {
                filePath2 = Server.MapPath(string.Format("{0}/{1}", rootPath, "sheet_scan_error_default.ogg"));
                if (File.Exists(filePath2))
                {
                    lbSheetScanErrorFile.Text = "自定义";
                }
                else
                {
                    lbSheetScanErrorFile.Text = "系统默认";
                }
            }
        }

    }
    
    #endregion

    protected void btnSave_Click(object sender, EventArgs e)
    {

    }
}
