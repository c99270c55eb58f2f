/*
 * Requests a pay-service application QR code for this installation and records the application
 * serial number that the settings page later signs. On first load the read-only fields are filled
 * from the lock information in GVar, and if no serial number or QR address is stored yet,
 * btnSave_Click runs at once. That handler sends the fields as a GET query and shows the returned
 * address in the returnShow frame. It then takes the serial number from that address and persists
 * both through Save. btnQuery_Click opens the settings page in apply mode to fetch the merchant
 * id.
 */
using System;
using System.IO;
using System.Net;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.OleDb;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Drawing.Imaging;


/// <summary>
/// JSON shape of the merchant-id lookup reply read by the settings page, which checks only success
/// and OutMerchantId.
/// </summary>
public class GetJalviNoPayId
{
    //检验结果是否成功
    public bool success { get; set; }
    //返回描述
    public string message { get; set; }
    //Ea数据
    public string data { get; set; }
    public string DataVerification { get; set; }
    public string OutMerchantId { get; set; }
}

public partial class ProCode_Adm_JalviNoPayApply : BasePage
{
    #region 初始化页面
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The fields are filled from licence data on the first load and locked, so the user
            // does not type the request parameters.
            txtno.Enabled = false;
            txtproduct.Enabled = false;
            txtcustno.Enabled = false;
            txtshopname.Enabled = false;
            txttype.Enabled = false;

            txtno.Text = GVar.LockKey; //锁号
            txtproduct.Text = GVar.ProductName;
            //机构代码    
            if (GVar.ArrLockUser.Length >= 7)
            {
                txtcustno.Text = GVar.ArrLockUser[1].ToString();  //机构代码
                txtshopname.Text = GVar.ArrLockUser[0].ToString();   //客户名称
            }
            // The type parameter is fixed at "1".
            txttype.Text = "1";
            txtserialno.Text = PubClass.GetSystemValue("spayapply_serialno", "");
            returnShow.Attributes["src"] = PubClass.GetSystemValue("spayapply_url", "");
            // A missing serial number or QR address triggers an immediate request, so the first
            // visit shows a code without a click; once both are saved, later visits reuse them.
            if (txtserialno.Text.Trim() == "" || (returnShow.Attributes["src"] ?? "") == "")
            {
                btnSave_Click(null, null); //请求二维码
            }
        }
        RegisterJs("resizeHeight()", this.Page);
    }

    #endregion 初始化页面


    /// <summary>
    /// 设置申请信息
    /// </summary> 
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Centres an 800 by 530 dialog on the available screen; the random filter value gives
        // every opening a distinct URL.
        string url = "var iWidth=800;var iHeight=530;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + url + "window.showModalDialog('EvmetorPaySetting.aspx?menuId=E220&apply=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=思迅Pay设置; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string resultInfo = "http://apply.payportal.example/Operation/CreateQrcode?";
            //传入参数
            Dictionary<string, string> parameter = new Dictionary<string, string>();

            parameter.Add("no", txtno.Text.Trim());
            parameter.Add("product", txtproduct.Text.Trim());
            parameter.Add("product_code", "ESeShopKLMY6");
            parameter.Add("custno", txtcustno.Text.Trim());//机构代码
            parameter.Add("shopname", txtshopname.Text.Trim());
            parameter.Add("type", txttype.Text.Trim());
            // On the first request the serial number is empty; the returned address carries the
            // serial number that is kept afterwards.
            parameter.Add("serialno", txtserialno.Text.Trim());

            string paramStr = GetParms(parameter);
            string getResultInfo = HttpGet(resultInfo + paramStr);
            SpayApply getInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<SpayApply>(getResultInfo);  //转换为Json对象
            // A failed request yields an empty body, which deserializes to null and reaches the
            // failure alert; success is not checked, only that data is present.
            if (getInfo != null && getInfo.data != null)
            {
                string InputID = getInfo.data;
                returnShow.Attributes["src"] = InputID;
                //Iframe显示二维码
                string value = "serialno=(?<name>.*)";
                // Captures everything after "serialno=" to the end of the line, so an address
                // ending in "?serialno=AB12" yields "AB12"; with no match the serial number box
                // keeps its value.
                var serialno = new Regex(value);
                var match = serialno.Match(getInfo.data);
                string returnserialno = "";
                if (match != null && match.Success)
                {
                    returnserialno = match.Groups["name"].Value;
                }
                if (returnserialno != "")
                {
                    txtserialno.Text = returnserialno;
                }
                // Save stores both the serial number and the frame address, so the next load skips
                // the request.
                Save();
            }
            else
            {
                Alert("申请提交失败！", this.Page);
                return;
            }
        }
        catch (Exception ex)
        {
            // Exceptions from parsing or saving are shown with their message.
            Alert(ex.Message, this.Page);
        }
    }

    /// <summary>    
    /// 根据指定内容及路径生成条码图片    
    /// </summary>    
    /// <param name="content">条码内容</param>    
    /// <param name="filePath">条码图片的输出路径（包括文件名）</param>    
    /// <param name="photoWidth">条码图片的宽度</param>    
    /// <param name="photoHeight">条码图片的高度</param>    
    public void CreateQrCode(string content, string filePath, int photoWidth, int photoHeight)
    {
        // Returns without writing anything when the content is empty or either size is not
        // positive.
        if (string.IsNullOrEmpty(content))
            return;

        if (photoWidth <= 0 || photoHeight <= 0)
            return;

        //new一个枚举    
        BarcodeWriter writer = new BarcodeWriter();
        writer.Format = BarcodeFormat.QR_CODE;
        QrCodeEncodingOptions options = new QrCodeEncodingOptions();
        //支持非ASCII编码，如中文    
        options.DisableECI = true;
        //设置内容编码    
        options.CharacterSet = "UTF-8";
        //设置二维码的宽度和高度    
        options.Width = photoWidth;
        options.Height = photoHeight;
        //设置二维码的边距,单位不是固定像素    
        options.Margin = 1;
        writer.Options = options;

        //生成二维码    
        Bitmap bitmap = writer.Write(content);
        //保存图片    
        string outputFilePath = filePath;
        // The image is written as PNG whatever extension filePath has.
        bitmap.Save(outputFilePath, ImageFormat.Png);
        bitmap.Dispose();
    }
    /// <summary>
    /// key=value pairs joined by ampersands, with values appended as they are and the trailing
    /// ampersand trimmed; an empty dictionary gives "".
    /// </summary>
    private string GetParms(Dictionary<string, string> dic)
    {
        string str = "";
        foreach (KeyValuePair<string, string> item in dic)
        {
            str += item.Key + "=" + item.Value + "&";
        }
        str = str.TrimEnd('&');
        return str;
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    /// <summary>
    /// Get http 请求返回数据
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string HttpGet(string url)
    {
        string resultInfo = string.Empty;
        try
        {
            // Any exception, including an HTTP error status, is swallowed and "" is returned.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            using (Stream responseStream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(responseStream))
                {
                    resultInfo = sr.ReadToEnd();
                }
            }
        }
        catch (Exception)
        {
        }
        return resultInfo;
    }

    #region 方法

    public void Save()
    {
        string logType = "系统设置";
        string logDesc = "";
        string operType = "U";
        string logData = "";
        string logTable = "t_sys_system";

        try
        {
            // The serial number stored here is the value the settings page signs in
            // btnGetShopno_Click, and the address is reloaded into the frame on the next visit.
            PubClass.SetSystemValue("spayapply_serialno", this.txtserialno.Text.Trim());
            logDesc = "思迅pay申请流水号：" + this.txtserialno.Text;
            logData = this.txtserialno.Text;
            PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

            PubClass.SetSystemValue("spayapply_url", (this.returnShow.Attributes["src"] ?? "").Trim());
            logDesc = "思迅pay申请地址：" + (this.returnShow.Attributes["src"] ?? "");
            logData = (this.returnShow.Attributes["src"] ?? "");
            PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

            // Any exception in the writes or logs above shows the failure alert instead.
            EVMETOR.ISHOP4.BLL.CommonBLL.InsertMobilePayMess("思迅pay申请设置已经修改");
            Alert("申请提交成功！", this.Page);
        }
        catch
        {
            Alert("申请提交失败！", this.Page);
        }
    }

    public void SetDefault()
    {
        try
        {
            // Only the yzf_key setting is cleared; the stored serial number and QR address are
            // untouched, so the next load does not request a new code.
            PubClass.SetSystemValue("yzf_key", "");
            Alert("还原默认成功！", Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, Page);
        }
    }

    #endregion 方法

}

/// <summary>
/// JSON reply of the QR request; success is read as text here, and only data is used.
/// </summary>
public class SpayApply
{
    /// <summary>
    /// 请求状态
    /// </summary>
    public string success { get; set; }
    /// <summary>
    /// 信息描述
    /// </summary>
    public string message { get; set; }
    /// <summary>
    /// 返回的二维码地址
    /// </summary>
    public string data { get; set; }
}
