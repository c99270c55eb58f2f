/*
 * Serves client tool files stored in a POS folder two levels above this page. On the first request
 * it fills date and size labels for three of the files. It also shows the login-record panel when
 * sys_save_login is "1". Each download button passes its file name to DownFileFile, which streams
 * that file to the browser as an attachment.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

public partial class ProCode_Adm_ToolsDownload : BasePage
{
    /// <summary>
    /// This is a virtual path relative to the page. Server.MapPath turns it, plus a file name, into
    /// a physical path on disk.
    /// </summary>
    private string _dicPath = "../../POS/";
    private string _posName = "iShopTools2.0.exe";
    private string _posName2 = "GarriVio.exe";
    private string _posName3 = "eShop4Login.exe";
    private string _posName4 = "eShopBarcodePrintTools.rar";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks from the download buttons skip this refresh and go straight to their click
        // handlers.
        if (!IsPostBack)
        {
            Init();
            //文件存在则显示文件信息
            System.IO.FileInfo file = new System.IO.FileInfo(Server.MapPath(_dicPath + _posName));
            // When a file is absent, its labels keep whatever the markup gives them.
            if (file.Exists)
            {
                lbtime.Text = file.LastWriteTime.ToShortDateString();
                //MB
                lbsize.Text = ((decimal)file.Length / 1048576).ToString("0.00") + "MB";
            }

            System.IO.FileInfo file2 = new System.IO.FileInfo(Server.MapPath(_dicPath + _posName2));
            if (file2.Exists)
            {
                lbTime2.Text = file2.LastWriteTime.ToShortDateString();
                //MB
                lbSize2.Text = ((decimal)file2.Length / 1048576).ToString("0.00") + "MB";
            }

            System.IO.FileInfo file4 = new System.IO.FileInfo(Server.MapPath(_dicPath + _posName4));
            if (file4.Exists)
            {
                lbTimeTM.Text = file4.LastWriteTime.ToShortDateString();
                //MB
                lbSizeTM.Text = ((decimal)file4.Length / 1048576).ToString("0.00") + "MB";
            }

            //系统参数开启记录用户登录
            if (PubClass.GetSystemValue("sys_save_login", "0") == "1")
            {
                Div_islogin.Visible = true;
            }
        }
    }

    private void Init()
    {
    }
    private void initSHA1(string sysVarId, string localFilePath, Label lbl, HtmlTableRow tr)
    {
        //服务器sha1
        string serviceSha1 = CommonBLL.GetSystemValue(sysVarId, "");
        //本机sha1
        string localSha1 = string.Empty;
        if (System.IO.File.Exists(localFilePath))
        {
            localSha1 = FileOper.GetFileSha1(localFilePath);
        }
        if (serviceSha1==localSha1)
        {
            lbl.ForeColor = Color.LightSeaGreen;
            lbl.Text = localSha1 + "  安全";
            tr.Visible = false;
        }
        else
        {
            lbl.ForeColor = Color.Red;
            lbl.Text = localSha1;
            tr.Visible = true;
        }
    }

    /// <summary>
    /// 下载POS控件
    /// </summary>
    /// <param name="dicPath"></param>
    /// <param name="posName"></param>
    private void DownFileFile(string dicPath, string posName)
    {
        string dicMap = Server.MapPath(dicPath + posName);  //获取控件物理路径
        //判断文件是否存在
        if (!System.IO.File.Exists(dicMap))
        {
            // When the file is missing, the user gets an alert and normal page rendering
            // continues; no download starts.
            Alert(string.Format("服务器不存在文件{0}，请联系系统管理员更新。", posName), this.Page);
            return;
        }
        System.IO.FileInfo DownloadFile = new System.IO.FileInfo(dicMap);
        //以字符流的形式下载文件
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        // The attachment disposition makes the browser save the file under posName. Content-Length
        // comes from the file's size on disk.
        Response.AddHeader("Content-Disposition", "attachment;filename=" + posName);
        Response.AddHeader("Content-Length", DownloadFile.Length.ToString());
        Response.AddHeader("Content-Transfer-Encoding", "binary");
        Response.ContentType = "application/octet-stream";
        // This only sets the declared charset; WriteFile sends the file's bytes unchanged.
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
        Response.WriteFile(DownloadFile.FullName);
        Response.Flush();
        // Response.End stops the rest of the page lifecycle, so no page markup is appended after
        // the file.
        Response.End();
    }
    protected void btnDownload_Click(object sender, EventArgs e)
    {
        DownFileFile(_dicPath, _posName);
    }
    protected void btnDownload2_Click(object sender, EventArgs e)
    {
        DownFileFile(_dicPath, _posName2);
    }
    protected void btnDownload3_Click(object sender, EventArgs e)
    {
        DownFileFile(_dicPath, _posName3);
    }
    protected void btnDownloadTM_Click(object sender, EventArgs e)
    {
        DownFileFile(_dicPath, _posName4);
    }
}
