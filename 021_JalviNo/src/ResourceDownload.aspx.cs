/*
 * Serves a download page for an installer and a runtime package kept in a folder relative to the
 * page. On the first load it checks the installer's SHA1 against a stored system value and shows
 * both file sizes. It also shows a version comment read from an executable in an update subfolder,
 * the package date, and the site root cut from the request URL. Each download button sends one
 * file through DownFileFile. The trade-versions system value is copied to a hidden field on every
 * request.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

public partial class ProCode_Adm_ResourceDownload : BasePage
{
    protected Label Label3;
    protected Label lbSize2;
    protected Label lbTime2;
    protected Button btnDownload2;
    protected Label lblSoftWareName;
    protected Label lbsize;
    protected Label lbsign;
    protected Label lbtime;
    protected Button btnDownload;
    protected HtmlTableRow trWarning;
    protected HiddenField HidTradeVersion;
    protected Label lblWWW;
    protected Label Label6;
    protected Label Label7;

    private string _dicPath = "../../POS/";
    private string _posName = "CalteNoPosSetUp.exe";
    private string _posVersion = "JalviNo.CalteNo.Pos.exe";

    private string _posName2 = "dotNetFx40_Full_x86_x64.exe";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Init();
            InitSrvInfo();

            FileInfo fileInfo = new FileInfo(Server.MapPath(_dicPath + _posName));
            if (fileInfo.Exists)
            {
                // Bytes are divided by 1048576 in decimal and shown to two places, so 5,242,880
                // bytes shows as 5.00MB.
                lbsize.Text = ((decimal)fileInfo.Length / 1048576).ToString("0.00") + "MB";
                // This error text stays unless the executable exists and its version Comments is
                // non-empty. lbtime then shows that comment, not a time.
                lbtime.Text = "获取版本号出错!";
                string versionPath = Server.MapPath(_dicPath + "POSUpdate4.0//"+ _posVersion);
                // The existence check keeps GetVersionInfo, which throws for a missing file, from
                // being called.
                FileVersionInfo versionInfo = File.Exists(versionPath) ? FileVersionInfo.GetVersionInfo(versionPath) : null;
                if (versionInfo != null && SIString.TryStr(versionInfo.Comments).Trim() != string.Empty)
                {
                    lbtime.Text = SIString.TryStr(versionInfo.Comments).Trim();
                }

            }

            FileInfo fileInfo2 = new FileInfo(Server.MapPath(_dicPath + _posName2));
            if (fileInfo2.Exists)
            {
                lbTime2.Text = fileInfo2.LastWriteTime.ToShortDateString();
                lbSize2.Text = ((decimal)fileInfo2.Length / 1048576).ToString("0.00") + "MB";
            }
        }
        // This sits outside the IsPostBack check, so the hidden field is refreshed on every
        // postback too.
        string strTradeVersions = PubClass.GetSystemValue("TradeVersions");
        HidTradeVersion.Value = strTradeVersions;
    }

    // 截取下载页面的域名
    public void InitSrvInfo()
    {
        string urlPath = SIString.TryStr(Request.Url).Trim().ToLower();
        int srvNamePos = urlPath.IndexOf("procode/adm");
        if (srvNamePos>0)
        {
            lblWWW.Text = urlPath.Substring(0, srvNamePos).Trim().ToLower();
        }
        else
        {
            lblWWW.Text = "网址截取失败！";
        }
    }

    /// <summary>
    /// 初始化用于文件校验的签名
    /// </summary>
    private void Init()
    {

        // 初始化主程序
        initSHA1("PosSetup_Signature", Server.MapPath(_dicPath + _posName), lbsign, trWarning);

    }

    /// <summary>
    /// 初始化SHA1签名
    /// </summary>
    /// <param name="sysVarId"></param>
    /// <param name="localFilePath"></param>
    /// <param name="lbl"></param>
    /// <param name="tr"></param>
    private void initSHA1(string sysVarId, string localFilePath, Label lbl, HtmlTableRow tr)
    {
        // 从系统取出原先存储的文件sha1值
        string sysSignature = CommonBLL.GetSystemValue(sysVarId);

        // 计算文件的sha1散列值
        string localSignature = string.Empty;
        if (System.IO.File.Exists(localFilePath))
        {
            // 本地文件存在，则生成其sha1散列值
            localSignature = FileOper.GetFileSha1(localFilePath);
        }

        // This is a plain case-sensitive string comparison, so the stored value must have the same
        // case and format that GetFileSha1 produces. On a match the hash is shown green with the
        // marker text and the warning row is hidden. Otherwise it is shown red and the row is made
        // visible.
        if (sysSignature == localSignature)
        {
            // 如果文件的sha1散列值相同
            lbl.ForeColor = System.Drawing.Color.LightGreen;
            lbl.Text = localSignature + "  安全";
            tr.Visible = false;
        }
        else
        {
            // 如果文件的sha1散列值不相同
            lbl.ForeColor = System.Drawing.Color.Red;
            lbl.Text = localSignature;
            tr.Visible = true;
        }
    }

    private void DownFileFile(string dicPath, string posName)
    {
        // 判断要下载文件是否存在，如果不存在则弹出警告框

        string downFilePath = Server.MapPath(dicPath + posName);
        // A missing file only raises an alert; the page then renders as usual.
        if (!File.Exists(downFilePath))
        {
            Alert(String.Format("服务器不存在文件{0}，请联系系统管理员更新。", posName), Page);
            return;
        }

        // 定义FileInfo对象
        FileInfo fileInfo = new FileInfo(downFilePath);

        // Buffered page output and headers are cleared so the response carries only the file bytes
        // and the headers set below.
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        // The file name goes into the header as is, without quoting or encoding.
        Response.AddHeader("Content-Disposition", "attachment;filename=" + posName);
        Response.AddHeader("Content-Length", fileInfo.Length.ToString());
        Response.AddHeader("Content-Transfer-Encoding", "binary");
        Response.ContentType = "application/octet-stream";
        Response.ContentEncoding = Encoding.GetEncoding("gb2312");
        Response.WriteFile(fileInfo.FullName);
        Response.Flush();
        // The request ends after the flush so that no page markup is appended to the file.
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

    /// <summary>
    /// 根据pramId获取系统变量值
    /// </summary>
    /// <param name="pramId"></param>
    /// <returns></returns>
    private string GetValueByPramId(string pramId)
    {
        // The stored value is trimmed before it is returned.
        return CommonBLL.GetSystemValue(pramId).Trim();
    }
    /// <summary>
    /// 更新系统变量值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool SetValueByPramId(string key, string value)
    {
        return CommonBLL.SetSystemValue(key, value);
    }

}
