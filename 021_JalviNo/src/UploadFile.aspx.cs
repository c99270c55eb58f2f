/*
 * Imports item codes from a tab-separated text file into the parent page. The upload button
 * requires sheet_no and a chosen file name, then saves the posted file under a folder taken from
 * the ChartImageHandler setting. It reads every line split on tabs, deletes the saved copy, and
 * passes the rows to ImportData. ImportData joins the first column into a comma list, stores it in
 * the parent's ctl00_hidItems field and calls the parent's GetFunc("SelectItems").
 */
using System;
using System.Collections;
using System.IO;
using System.Configuration;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_UploadFile : BasePage
{
    EVMETOR.ISHOP4.BLL.BDItemInfoBll bdItemInfoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();

    /// <summary>
    /// Set only on first load. Page instances are rebuilt per request, so on the upload postback
    /// these are empty again.
    /// </summary>
    private string _sheetNo = string.Empty;
    private string _transNo = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["trans_no"]))
            {
                this._transNo = Request.QueryString["trans_no"].ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["sheet_no"]))
            {
                this._sheetNo = Request.QueryString["sheet_no"].ToString();
            }
        }
    }

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Read from the query string again because the field copy is empty on postback.
        string sheetNo = Request.QueryString["sheet_no"];
        if (string.IsNullOrEmpty(sheetNo))
        {
            BasePage.Alert("没有单号!",this.Page);
            return;
        }
        // The name comes from the hidden field hideFileName; only its base name and extension are
        // used to build the saved name.
        string upfile = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(upfile))
        {
            BasePage.Alert("请先选择要导入的文件，然后再导入!",this.Page);
            return;
        }
        //上传并导入
        this.UploadAndImportFile(upfile);
    }

    private void UploadAndImportFile(string fileName)
    {
        string filePath = string.Empty;
        // The folder is the third ";"-separated part of ChartImageHandler with its first four
        // characters removed, mapped to a physical path. A missing setting or a shorter value
        // throws and is reported as a configuration alert.
        try
        {
            //获取配置文件的默认图片文件夹，并把虚拟路径转换为实际的物理路径
            filePath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(new char[] { ';' })[2].Substring(4));
        }
        catch
        {
            BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
            return;
        }
        //判断文件夹不存在则创建
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }

        // 当前上传文件类型
        string fileExtension = Path.GetExtension(fileName);
        // The stamp goes between base name and extension, e.g. "items.txt" becomes "items" plus
        // the 14-digit stamp plus ".txt". An existing file with that name is deleted first.
        string tempDate = DateTime.Now.ToString("yyyyMMddhhmmss");
        string tempFileName = string.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(fileName), tempDate, fileExtension);

        string savePath = Path.Combine(filePath, tempFileName);
        if (File.Exists(savePath))//是否有相同文件，文件名相同就先删除
        {
            File.Delete(savePath);
        }
        // The extension is compared upper-cased, so ".txt" and ".TXT" both pass. Other types are
        // rejected before anything is saved.
        if (!fileExtension.ToUpper().Equals(".TXT"))
        {
            BasePage.Alert("导入的格式不正确，只能导入.TXT文件!", this.Page);
            return;
        }

        /****上传 写入到服务器*****************************************************/
        fileUpload.PostedFile.SaveAs(savePath);
        /****文件写入完毕*****************************************************/

        //根据本地的地址读取文件中的数据
        string[] record;
        ArrayList dataList = new ArrayList();
        using (StreamReader read = new StreamReader(savePath))
        {
            string line;
            while ((line = read.ReadLine()) != null)//读取每一行数据
            {
                // Every line is kept, even a blank one, which yields a single empty field.
                record = line.Split('\t');
                dataList.Add(record);
            }
        }

        //删除上传的文件
        if (File.Exists(savePath))
        {
            File.Delete(savePath);
        }

        if (dataList.Count > 0)
        {
            ImportData(dataList);
        }
        else
        {
            BasePage.Alert("文件为空，请重新导入！", this.Page);
        }
    }
    protected void ImportData(ArrayList dataList)
    {
        string itemCode = string.Empty;

        // Column 0 of each row is joined with commas, e.g. rows "A1\t3" and "B2" give "A1,B2".
        // TrimEnd then removes the final comma and any trailing empty codes.
        for (int i = 0; i < dataList.Count; i++)
        {
            itemCode += ((string[])dataList[i])[0] + ",";  //商品编码

        }
        itemCode = itemCode.TrimEnd(new char[] { ',' });

        // The list is JavaScript-string encoded before being placed inside the quoted assignment.
        BasePage.RegisterJs("parent.document.getElementById('ctl00_hidItems').value='" + HttpUtility.JavaScriptStringEncode(itemCode) + "';parent.GetFunc('SelectItems');", this.Page);
     }
}
