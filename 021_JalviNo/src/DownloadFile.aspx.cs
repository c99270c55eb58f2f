/*
 * Sends one file from a configured folder to the browser and then deletes it from disk. The file
 * name comes from the filename query string and is cut to its last path segment before use.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

/// <summary>
/// 文件下载
/// </summary>
public partial class CommonPage_DownloadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["filename"]))
        {
            DownLoadFile(Request.QueryString["filename"]);
        }
    }
    /// <summary>
    /// 文件下载
    /// </summary>
    /// <param name="_FileName">文件名称</param>
    private bool DownLoadFile(string _FileName)
    {
        try
        {
            _FileName = Path.GetFileName(_FileName);
            // The folder is the third ';'-separated field of the ChartImageHandler app setting
            // with its first four characters removed, mapped to a physical path with the file name
            // appended.
            string url = ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4);
            string CreateImagePath = Server.MapPath(url + _FileName);

            FileStream MyFileStream = File.OpenRead(CreateImagePath);
            byte[] Buffer = new byte[MyFileStream.Length];
            // The whole file is read into one in-memory buffer, with its length cast to int.
            MyFileStream.Read(Buffer, 0, (int)MyFileStream.Length);


            // Clears current buffer
            Response.Clear();
            Response.AddHeader("Content-Type", "application/notepad");

            // The name is UTF-8 encoded and then URL-encoded so that non-ASCII names survive in
            // the header. Convert.ToChar(34) adds the surrounding double quotes.
            string strFileName = System.Web.HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(_FileName));
            Response.AddHeader("Content-Disposition", "inline;filename=" + System.Convert.ToChar(34) + strFileName + System.Convert.ToChar(34));
            Response.AddHeader("Content-Length", MyFileStream.Length.ToString());
            Response.BinaryWrite(Buffer);
            MyFileStream.Close();
            // The file is deleted once its bytes are in the response buffer, so each file can be
            // fetched only once.
            File.Delete(CreateImagePath);
            Response.Flush();
            // Response.End ends the request by throwing ThreadAbortException, which the catch
            // below receives.
            Response.End();

            return true;
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing setting or a missing file, ends in a false result,
            // and Page_Load ignores that result.
            string error = ex.Message.ToString();
            return false;
        }
    }
}
