/*
 * Lets an administrator set, look up and reset the pay service's merchant number, merchant name
 * and face-payment preference, all kept as named system values read and written through PubClass.
 * On first load Show fills the form from those values. An apply=1 query string switches the page
 * to lookup mode, where btnGetShopno_Click signs the stored application serial number and fetches
 * the assigned merchant id over HTTP GET. It then asks CheckShopNo for the merchant name and hands
 * both to page script. Save writes the form back, logs each change and adds the two pay-service
 * payment methods when they are missing, while SetDefault blanks the settings again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using AjaxPro;
using EvmetorPayCore;
using PublicComponent = JalviNo.CalteNo.PublicComponent;

public partial class ProCode_Adm_EvmetorPaySetting : BasePage
{
    #region 初始化页面

    /// <summary>
    /// Business object for the payment-method table; Save uses it to test for and insert the SWX
    /// and SZF rows.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDPaymentInfoBll _paybll = new EVMETOR.ISHOP4.BLL.BDPaymentInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page with AjaxPro on every request, postbacks included, so script can call
        // the AjaxMethod members CheckShopNo and IsSaveShopNo.
        Utility.RegisterTypeForAjax(typeof(ProCode_Adm_EvmetorPaySetting), this.Page);
        if (!IsPostBack)
        {
            // Only the first load copies stored values into the controls; on postback the posted
            // control state is kept, so edits are not overwritten before Save reads them.
            Show();
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);", this.Page);
    }

    #endregion 初始化页面

    /// <summary>
    /// 获取思迅Pay商户号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGetShopno_Click(object sender, EventArgs e)
    {
        // The query string built by GetParms is appended directly to this address, so it must end
        // with the question mark.
        string resultInfo = "http://apply.payportal.example/Operation/GetJalviNoPayId?";
        //传入参数
        Dictionary<string, string> parameter = new Dictionary<string, string>();
        //申请密钥
        string serialno = PubClass.GetSystemValue("spayapply_serialno", "");
        //秘钥
        string key = "YOUR_SIGN_KEY";
        //生成密文
        string getsign = "serialno=" + serialno + "&key=" + key;

        //MD5加密
        string resulut = MD5Encrypt(getsign);
        // The signature sent is the uppercase hex MD5 of the UTF-8 bytes of
        // "serialno=...&key=..."; BitConverter writes bytes 0x0A,0xFF as "0A-FF", and removing
        // dashes then upper-casing gives "0AFF".
        Byte[] b = System.Text.Encoding.UTF8.GetBytes(getsign);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(b);
        resulut = BitConverter.ToString(result).Replace("-", "").ToUpper();
        parameter.Add("serialno", serialno);
        parameter.Add("sign", resulut);
        string paramStr = GetParms(parameter);
        string getResultInfo = HttpGet(resultInfo + paramStr);
        // HttpGet returns an empty string on any failure, and Json.NET turns empty text into null,
        // so a failed request falls into the else branch below.
        GetJalviNoPayId getInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<GetJalviNoPayId>(getResultInfo);  //转换为Json对象
        // The id is shown only when the reply reports success and carries an id; every other
        // reply, including a failed request, is reported to the user as still under review.
        if (getInfo != null && getInfo.success == true && getInfo.OutMerchantId != null)
        {
            // CheckShopNo may also return "" or the literal "ok", and that text is passed to the
            // script as the name unchanged.
            string txtShopName = CheckShopNo(getInfo.OutMerchantId);
            //显示前端显示
            RegisterJs("SettingOutMerchantShow('" + HttpUtility.JavaScriptStringEncode(getInfo.OutMerchantId) + "','" + HttpUtility.JavaScriptStringEncode(txtShopName) + "')", this.Page);
        }
        else
        {
            Alert("审核中", this.Page);
        }
    }

    /// <summary>
    /// Returns the 32-character lowercase hex MD5 of the GB2312 bytes of the input, two digits per
    /// byte, so a byte of 10 becomes "0a".
    /// </summary>
    public string MD5Encrypt(string password)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] encrypteddata = md5.ComputeHash(Encoding.GetEncoding("gb2312").GetBytes(password));
        StringBuilder sb = new StringBuilder();
        foreach (byte d in encrypteddata)
        {
            sb.Append(d.ToString("x2"));
        }
        return sb.ToString();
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
            // Any exception here, including an HTTP error status raised by GetResponse, is
            // swallowed and the empty initial value is returned, so callers cannot tell a failed
            // call from an empty body.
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

    /// <summary>
    /// Joins pairs as key=value separated by ampersands, with values appended as they are; serialno
    /// A1 and sign XY give "serialno=A1&amp;sign=XY". The trailing ampersand is trimmed, and an
    /// empty dictionary yields "".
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



    #region 事件

    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
    }

    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    #endregion 事件

    #region 方法

    //初始化
    public void Show()
    {
        try
        {
            this.txtShopno.Text = PubClass.GetSystemValue("sisspay_shopno", "");
            this.txtPayName.Text = PubClass.GetSystemValue("sisspay_shopname", "");
            ckSpayFaceFirst.Checked = PubClass.GetSystemValue("sisspay_facefirst", "0") == "1";
            // The apply flag comes from the query string; the apply page's btnQuery_Click opens
            // this page with apply=1, and the value is mirrored into hidapply for page script.
            string apply = Request.QueryString["apply"];
            hidapply.Text = apply;
            // In apply mode the merchant number can only come from the lookup button: the text box
            // is locked, the button is disabled once a number is already stored, and Button2 is
            // hidden.
            if (!string.IsNullOrEmpty(apply) && apply == "1")
            {
                btnGetShopno.Visible = true;
                txtShopno.Enabled = false;
                if (this.txtShopno.Text.Trim() != "")
                {
                    this.btnGetShopno.Enabled = false; ;
                }
                Button2.Visible = false;
            }
            else
            {
                btnGetShopno.Visible = false;
            }
        }
        catch
        {
            // Any failure while reading settings is reported with a script alert rather than an
            // error page.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// Queries the pay core with interface type 8 for the merchant registered under shopNo, sending
    /// eight zeros for an empty lock key or lock serial number. Returns the merchant name when
    /// tradeflag is 1 and a name is present, "" when tradeflag is 2, and "ok" in every other case,
    /// including tradeflag 1 with no name.
    /// </summary>
    [AjaxMethod]
    public string CheckShopNo(string shopNo)
    {
        var cmd = new EvmetorPayInfo();
        cmd.interface_type = 8;
        cmd.evmetor_pay_id = shopNo;
        cmd.app_name = PublicComponent.Constants.ProductSubShortName;
        cmd.softdog_id = string.IsNullOrEmpty(PublicComponent.GlobalContext.Gvar.LockKey) ? "00000000" : PublicComponent.GlobalContext.Gvar.LockKey;
        cmd.lock_serial_no = string.IsNullOrEmpty(PublicComponent.GlobalContext.Gvar.LockSerialNo) ? "00000000" : PublicComponent.GlobalContext.Gvar.LockSerialNo;
        PayMain spaymain = new PayMain();
        var result = spaymain.Main(cmd);
        if (result.tradeflag == 1 && !string.IsNullOrEmpty(result.merchant_name))
        {
            return result.merchant_name;
        }
        else if (result.tradeflag == 2)
        {
            return "";
        }
        return "ok";
    }

    [AjaxMethod]
    public bool IsSaveShopNo()
    {
        // True when any merchant number is stored; the value is not trimmed, so whitespace counts
        // as stored.
        return PubClass.GetSystemValue("sisspay_shopno", "") != "";
    }

    public void Save()
    {
        string logType = "系统设置";
        string logDesc = "";
        string operType = "U";
        string logData = "";
        string logTable = "t_sys_system";

        try
        {
            // When a number is stored and the box is left blank, this branch writes the blank
            // number and the current name and logs both, leaving the face-payment flag unchanged
            // and adding no payment methods. A blank box with nothing stored goes to the else
            // branch and is rejected.
            if (PubClass.GetSystemValue("sisspay_shopno", "") != "" && this.txtShopno.Text.Trim() == "")
            {
                PubClass.SetSystemValue("sisspay_shopno", this.txtShopno.Text.Trim());
                logDesc = "思迅Pay商户号：" + this.txtShopno.Text;
                logData = this.txtShopno.Text;
                PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

                PubClass.SetSystemValue("sisspay_shopname", this.txtPayName.Text.Trim());
                logDesc = "思迅Pay商户名称：" + this.txtPayName.Text;
                logData = this.txtPayName.Text;
                PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

                EVMETOR.ISHOP4.BLL.CommonBLL.SetSystemValue("sisspay_sisspayapi", "payapi.payportal.example");
            }
            else
            {
                if (this.txtShopno.Text.Trim() == "")
                {
                    Alert("思迅Pay商户号不能为空，请重新输入！", this.Page); return;

                }
                // Each setting is written and then logged with its own description; the log
                // records the untrimmed text while the stored value is trimmed.
                PubClass.SetSystemValue("sisspay_shopno", this.txtShopno.Text.Trim());
                logDesc = "思迅Pay商户号：" + this.txtShopno.Text;
                logData = this.txtShopno.Text;
                PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

                PubClass.SetSystemValue("sisspay_shopname", this.txtPayName.Text.Trim());
                logDesc = "思迅Pay商户名称：" + this.txtPayName.Text;
                logData = this.txtPayName.Text;
                PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

                PubClass.SetSystemValue("sisspay_facefirst", ckSpayFaceFirst.Checked ? "1" : "0");
                logDesc = "是否优先启用思迅pay刷脸：" + (ckSpayFaceFirst.Checked ? "1" : "0");
                logData = (ckSpayFaceFirst.Checked ? "1" : "0");
                PubClass.GetOperLog(logType, logDesc, operType, logData, logTable, "后台数据库日志");

                EVMETOR.ISHOP4.BLL.CommonBLL.SetSystemValue("sisspay_sisspayapi", "payapi.payportal.example");

                //添加思迅Pay支付方式
                EVMETOR.ISHOP4.MODEL.t_bd_payment_info model = new EVMETOR.ISHOP4.MODEL.t_bd_payment_info();
                // Each payment row is inserted only if no row with that pay way and flag "0"
                // exists, so repeated saves add no duplicates; the same model object is reused for
                // the second insert after all its fields are reassigned.
                if (!_paybll.Exists("SWX", "0"))
                {
                    model.pay_way = "SWX";
                    model.pay_flag = "0";
                    model.pay_name = "思迅Pay_微信";
                    model.rate = 1;
                    model.default_amt = 0;
                    model.jf_flag = "1";
                    model.acc_flag = "";
                    model.pay_memo = "系统默认";
                    _paybll.Insert(model);
                }
                if (!_paybll.Exists("SZF", "0"))
                {
                    model.pay_way = "SZF";
                    model.pay_flag = "0";
                    model.pay_name = "思迅Pay_支付宝";
                    model.rate = 1;
                    model.default_amt = 0;
                    model.jf_flag = "1";
                    model.acc_flag = "";
                    model.pay_memo = "系统默认";

                    _paybll.Insert(model);
                }
            }

            // Reached after either branch; an exception anywhere above jumps to the failure alert,
            // and settings already written stay in place.
            EVMETOR.ISHOP4.BLL.CommonBLL.InsertMobilePayMess("思迅pay设置已经修改");
            Alert("保存成功！", this.Page);
        }
        catch
        {
            Alert("保存失败！", this.Page);
        }
    }

    /// <summary>
    /// Blanks the merchant number and name, clears the face-payment flag and restores the API host;
    /// payment-method rows added by Save remain.
    /// </summary>
    public void SetDefault()
    {
        try
        {
            PubClass.SetSystemValue("sisspay_shopno", "");
            PubClass.SetSystemValue("sisspay_sisspayapi", "payapi.payportal.example");
            PubClass.SetSystemValue("sisspay_shopname", "");
            PubClass.SetSystemValue("sisspay_facefirst", "0");
            Alert("还原默认成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, this.Page);
        }
    }

    #endregion 方法

    /// <summary>
    /// 思迅人脸
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ckSpayFaceFirst_CheckedChanged(object sender, EventArgs e)
    {
        // Checking the box is refused, and the box is unchecked again, unless the mobile-payment
        // sub-appid setting holds non-blank text; unchecking is never blocked.
        CheckBox obj = sender as CheckBox;
        if (obj != null && obj.Checked)
        {
            string subAppid = PubClass.GetSystemValue("wzf_sub_appid", "");
            if (string.IsNullOrEmpty(subAppid.Trim()))
            {
                obj.Checked = false;
                Alert("此参数开启，请先确认已填写【移动支付】中的[子公众号/小程序Appid]！", this.Page);
            }
        }
    }
}
