/*
 * Upload dialog that adds a second-screen play file or changes the branch list of an existing one.
 * The first request reads the mode, branch list, existing names and row id from the query string.
 * rowid is kept in ViewState and the mode in hidIsModify, because the isModify field resets on
 * each request. In modify mode the upload returns "rowid{n}${branches}" to the parent. In add mode
 * it checks the name, extension and size, saves the file under ~/DoubleScreenFiles and returns
 * "{file}${branches}".
 */
using EVMETOR.Common;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
/// <summary>
/// 双屏设置
/// </summary>
public class ProCode_Rtm_DoubleScreenUpFile : BasePage
{
    private bool isModify;
    protected Controls_UCBaseCode txtTo;
    protected FileUpload FileUploadBF;
    protected TextBox hidBFExistNames;
    protected TextBox hidIsModify;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnUpload;
    protected Button btnBFClose;
    /// <summary>
    /// Kept in ViewState so the row id survives until the upload postback; reads as "" when unset.
    /// </summary>
    private string rowid { get { return ViewState["rowid"] as string ?? ""; } set { ViewState["rowid"] = value; } }
    private string _savePath = "~/DoubleScreenFiles";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // A missing query parameter throws here, and the empty catch leaves the remaining
                // fields at their defaults.
                isModify = Request.QueryString["type"].ToString().Trim() == "1";
                string branchlist = Request.QueryString["branchlist"].ToString().Trim();
                hidBFExistNames.Text = Request.QueryString["existnames"].ToString().Trim().ToUpper();
                if (isModify)
                {
                    txtTo.objNo.Text = branchlist;
                    txtTo.objTextShow.Text = branchlist;
                    FileUploadBF.Enabled = false;
                    hidIsModify.Text = "1";
                    rowid = Request.QueryString["rowid"].ToString().Trim();
                }
                else
                {
                    hidIsModify.Text = "";
                    rowid = "";
                }
            }
            catch (Exception)
            {
            }
        }
    }
    protected void btnUpload_ServerClick(object sender, EventArgs e)
    {
        try
        {
            // The mode is re-read from the hidden box because the isModify field is reset on each
            // request.
            isModify = (hidIsModify.Text == "1");
            if (isModify)
            {
                // In modify mode the upload control is disabled, so only the branch list is sent
                // back.
                if (!FileUploadBF.HasFile)
                {
                    try
                    {
                        if (txtTo.objNo.Text.Trim().Contains("ALL,"))
                        {
                            txtTo.objNo.Text = "ALL,";
                        }
                        if (string.IsNullOrEmpty(rowid))
                        {
                            // "-100" stands in when no row id was passed. With rowid "3" and
                            // branches "ALL," the result is "rowid3$ALL,".
                            rowid = "-100";
                        }
                        string inventorymanage = "rowid" + rowid + "$" + txtTo.objNo.Text.Trim();
                        // JavaScriptStringEncode escapes quotes and backslashes so the value stays
                        // inside the single-quoted script argument.
                        BasePage.RegisterJs("parent.close();parent.refreshinfo('" + HttpUtility.JavaScriptStringEncode(inventorymanage) + "');", this.Page);
                    }
                    catch (Exception ex)
                    {
                        BasePage.Alert("修改失败，原因：" + ex.Message.ToString(), this.Page);
                    }
                }
            }
            else
            {
                if (FileUploadBF.HasFile)
                {
                    string path = Server.MapPath(_savePath);
                    string fileName = FileUploadBF.FileName;
                    // Takes the text after the last dot, in upper case: "clip.final.avi" gives
                    // "AVI", and a name with no dot gives the whole name.
                    string name = FileUploadBF.FileName.Split('.')[FileUploadBF.FileName.Split('.').Length - 1].ToUpper();
                    string[] arrExistName = hidBFExistNames.Text.Split('|');
                    // Both sides are upper-cased, so "a.jpg" matches "A.JPG" in the list built by
                    // the settings page.
                    if (arrExistName.Contains(fileName.ToUpper()))
                    {
                        BasePage.Alert("列表中已包含相同名称的文件，请重新选择！", this.Page);
                        return;
                    }
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    try
                    {
                        if ((name != "JPG") && (name != "JPEG") && (name != "GIF") && (name != "PNG") && (name != "MPG") && (name != "AVI") && (name != "WMV") && (name != "RMVB"))
                        {
                            BasePage.Alert("请选择正确的播放文件格式，如JPG、JPEG、AVI等！", this.Page);
                            return;
                        }
                        if ((name == "JPG") || (name == "JPEG") || (name == "GIF") || (name == "PNG"))
                        {
                            // The size in MB is rounded to a whole number using midpoint-to-even:
                            // 4.4 MB becomes 4 and passes, 4.5 MB becomes 4 and passes, 4.6 MB
                            // becomes 5 and is rejected.
                            if (Math.Round(FileUploadBF.PostedFile.ContentLength / 1024.0 / 1024.0, 0) > 4)
                            {
                                BasePage.Alert("图片文件过大，文件大小限制在4M以内！", this.Page);
                                return;
                            }
                        }
                        if ((name == "MPG") || (name == "AVI") || (name == "WMV") || (name == "RMVB"))
                        {
                            if (Math.Round(FileUploadBF.PostedFile.ContentLength / 1024.0 / 1024.0, 0) > 100)
                            {
                                BasePage.Alert("视频文件过大，文件大小限制在100M以内！", this.Page);
                                return;
                            }
                        }
                        FileUploadBF.SaveAs(path + "/" + fileName);
                        BasePage.Alert("上传成功！", this.Page);
                        if (txtTo.objNo.Text.Trim().Contains("ALL,"))
                        {
                            txtTo.objNo.Text = "ALL,";
                        }
                        // Builds the "name$branches" value that the settings page splits on '$'.
                        fileName = fileName + "$" + txtTo.objNo.Text.Trim();
                        BasePage.RegisterJs("parent.close();parent.refreshinfo('" + HttpUtility.JavaScriptStringEncode(fileName) + "');", this.Page);
                    }
                    catch (Exception ex)
                    {
                        BasePage.Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
                    }
                }
                else
                {
                    BasePage.Alert("请选择相应需上传的文件！", this.Page);
                }
            }
        }
        catch (Exception ex)
        {
            BasePage.Alert("上传失败，原因：" + ex.Message.ToString(), this.Page);
        }
    }
}
