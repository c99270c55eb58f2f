/*
 * Handles uploads inside a popup, where the uptype query value chooses the destination and the
 * checks. For types other than CHANGEFILES, onBeforeUpload checks the file and the file is saved
 * in the folder from GetRootPathByType. onUploadSuccess then calls parent-window script with a
 * page-relative path and an app-relative path. CHANGEFILES files go to a temporary folder after a
 * size check and an extension deny list. hidUpType carries the type across the postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

public partial class ProCode_Adm_CompanyLogoUpFile : BasePage
{
    /// <summary>
    /// Destination used only for CHANGEFILES uploads.
    /// </summary>
    string saveFilePath = "~/POS/TempPos";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // If the uptype parameter is missing, ToString on null throws; the exception is
                // caught and hidUpType stays empty, which later maps to the default image folder.
                hidUpType.Text = Request.QueryString["uptype"].ToString().Trim().ToUpper();
            }
            catch (Exception)
            {

            }
        }
    }
    /// <summary>
    /// 上传图片
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_ServerClick(object sender, EventArgs e)
    {
        try
        {
            string upType = hidUpType.Text.Trim();
            if (FileUpload1.HasFile)
            {
                // Computed for every type but used only in the non-CHANGEFILES branch.
                string strRootPath = GetRootPathByType(upType);
                string rootPath = Server.MapPath(strRootPath); //根路径
                string tempSavePath = Server.MapPath(saveFilePath);
                string fileName = FileUpload1.FileName;   //用户上传的文件的文件名（不包括路径）
                try
                {
                    if (upType != "CHANGEFILES")
                    {  //其它类型
                        if (!onBeforeUpload(rootPath))   //判断文件是否符合上传条件
                        {
                            return;
                        }
                        // The client's original file name is used as the name on disk.
                        FileUpload1.SaveAs(rootPath + "/" + fileName);
                        onUploadSuccess(upType, strRootPath, fileName);
                    }
                    else
                    {
                        if (!System.IO.Directory.Exists(tempSavePath))
                        {
                            System.IO.Directory.CreateDirectory(tempSavePath);
                        }
                        // 52428800 bytes is 50 × 1024 × 1024, the 50 MB limit.
                        if (FileUpload1.PostedFile.ContentLength > 52428800)
                        {
                            Alert("上传文件大小不能超过50M，请重新选择！", this.Page);
                            return;
                        }
                        // Trailing dots and spaces are trimmed before the extension is taken, so
                        // "a.aspx." gives ".ASPX"; upper-casing makes the match case-insensitive.
                        string ext = Path.GetExtension(fileName.TrimEnd('.', ' ')).ToUpper();
                        List<string> deniedFiles = new List<string>() { ".ASPX", ".ASP", ".ASHX", ".ASMX", ".ASCX", ".ASAX", ".AXD", ".SVC", ".CSHTML", ".VBHTML", ".MASTER", ".CER", ".SOAP", ".REM", ".SHTML", ".SHTM", ".STM", ".PHP", ".JSP", ".CS", ".VB", ".HTA", ".HTM", ".HTML", ".SVG", ".XAMLX", ".XOML", ".RULES" };
                        // The whole trimmed name is also compared with WEB.CONFIG, because that
                        // file is matched by name rather than by extension.
                        if (deniedFiles.Contains(ext) || fileName.TrimEnd('.', ' ').ToUpper() == "WEB.CONFIG")
                        {
                            Alert("不允许上传该类型的文件，请重新选择！", this.Page);
                            return;
                        }
                        FileUpload1.SaveAs(tempSavePath + "/" + fileName);
                        Alert("上传成功！", this.Page);
                    }
                }
                catch (Exception ex)
                {
                    Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
                }
            }
            else
            {
                Alert("请选择相应需上传的文件！", this.Page);
            }
        }
        catch (Exception ex)
        {
            Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
        }
    }

    /// <summary>
    /// 上传文件之前的操作
    /// </summary>
    /// <returns></returns>
    private bool onBeforeUpload(string path)
    {
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }
        string upType = hidUpType.Text.Trim();
        string fileName = FileUpload1.FileName;
        // Takes the text after the last dot, upper-cased; a name with no dot yields the whole
        // name, which then matches neither list.
        string strTmp = FileUpload1.FileName.Split('.')[FileUpload1.FileName.Split('.').Length - 1].ToUpper();
        List<string> voiceType = new List<string>() { "SHEET_SCAN_SUCCESS", "SHEET_SCAN_ERROR" };
        List<string> voiceFiles = new List<string>() { "OGG", "MP3" };
        List<string> imgFiles = new List<string>() { "JPG", "JPEG", "GIF", "PNG" };
        // Voice types accept only OGG or MP3, with no size cap. Every other type must be an image
        // of at most 204800 bytes, which is 200 × 1024, or 200 KB.
        if (voiceType.Contains(upType.ToUpper()))
        {
            if (!voiceFiles.Contains(strTmp))
            {
                Alert(string.Format("请选择正确的文件格式，如{0}等。当前上传的文件为{1}，请检查！", string.Join("|", voiceFiles), fileName), this.Page);
                return false;
            }
        }
        else
        {
            if (!imgFiles.Contains(strTmp))
            {
                Alert(string.Format("请选择正确的文件格式，如{0}等。当前上传的文件为{1}，请检查！", string.Join("|", imgFiles), fileName), this.Page);
                return false;
            }
            if (FileUpload1.PostedFile.ContentLength > 204800)
            {
                Alert("上传图片文件大小不能超过200KB，请重新选择！", this.Page);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 根据类型获取文件上传的根路径
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isAbsolutePath">判断是否需要返回绝对路径</param>
    /// <returns></returns>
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
        // Converts to the page-relative form with a trailing slash, for example "~/Photo/SysLog"
        // to "../../Photo/SysLog/", so the caller can append the file name directly.
        if (!isAbsolutePath)
        {
            rootPath = rootPath.Replace("~/", "../../");
            rootPath += "/";
        }

        return rootPath;
    }

    private void onUploadSuccess(string type, string rootPath, string fileName)
    {
        Alert("上传成功！", this.Page);

        // absolutePath keeps the "~" form, for example "~/Photo/SysLog/logo.png", while path
        // becomes "../../Photo/SysLog/logo.png". Both are passed, together with the type, to
        // parent.refreshimg after parent.close is called.
        string absolutePath = rootPath + "/" + fileName;
        string path = GetRootPathByType(type, false);
        path += fileName;
        RegisterJs("parent.close();parent.refreshimg('" + hidUpType.Text.ToString() + "','" + path + "','" + absolutePath + "');", this.Page);
    }

}
