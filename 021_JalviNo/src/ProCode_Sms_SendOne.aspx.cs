/*
 * Sends one SMS from a web form through one of several HTTP gateways, chosen by a stored supplier
 * setting, and logs the attempt. GetSetInfo reloads the supplier, account, signature and gateway
 * base address from system settings on every request, because these plain fields are not kept
 * across postbacks. btnSend_Click validates the form, builds a supplier-specific GET query string
 * and hands it to SendMessage. SendMessage reads the gateway reply, decides success or failure,
 * shows an alert and writes a log row through InsertNewLog. The form is cleared by SetNull only
 * after InsertNewLog has read the text boxes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.IO;
using System.Xml;
using System.Web.Security;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Text.RegularExpressions; //添加这个， 使用正则
using EVMETOR.ISHOP4.MODEL;

public class ProCode_Sms_SendOne : BasePage
{
    /// <summary>
    /// Used by SendMessage to turn gateway reply codes into error text and by InsertNewLog to store
    /// the log row.
    /// </summary>
    MSMessFlowBll _mfb = new MSMessFlowBll();

    /// <summary>
    /// Filled by GetSetInfo from Page_Load on each request; they stay null on a request where
    /// reading the settings failed.
    /// </summary>
    private string smsSupplier;
    private string userId;
    private string userPwd;
    private string userEnd;
    private string linkID; //网址编号
    private string linkRef; //网址

    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlButton btnSend;
    protected TextBox hidClsNo;
    protected TextBox hidParentCls;
    protected TextBox txtMemo;
    protected TextBox txtMobile;
    protected TextBox txtContent;
    protected Label lblLen;
    protected TextBox txtEnd;

    #region 页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //获得短信设置
        GetSetInfo();
        // The signature box is filled and locked only on the first load; on postbacks it keeps its
        // view-state value.
        if (!IsPostBack)
        {
            txtEnd.Text = userEnd;
            txtEnd.Enabled = false;
        }
    }
    #endregion

    #region 获得短信设置
    /// <summary>
    /// 获得短信设置
    /// </summary>
    public void GetSetInfo()
    {
        try
        {
            smsSupplier = PubClass.GetSystemValue("mess_supplier");
            userId = PubClass.GetSystemValue("link_net_user");
            userPwd = PubClass.GetSystemValue("link_net_pass");
            userEnd = PubClass.GetSystemValue("link_net_messname");
            // Only these two reads pass an explicit default; linkRef is the gateway base address
            // that every query string is appended to.
            linkID = PubClass.GetSystemValue("link_net_id", "");
            linkRef = PubClass.GetSystemValue("link_net_ref", "");
        }
        catch (Exception E)
        {
            // A settings failure is only reported; Page_Load carries on with whatever fields were
            // read before the exception.
            Alert("读取设置信息失败！\n" + E.Message, Page);
        }
    }
    #endregion

    #region 发送信息
    /// <summary>
    /// 发送信息
    /// </summary>
    public void SendMessage(string url)
    {
        // Any network or parse exception from here propagates to the catch in btnSend_Click, so no
        // log row is written in that case.
        WebRequest webRequest = WebRequest.Create(url);

        using (WebResponse webResponse = webRequest.GetResponse())
        using (Stream stream = webResponse.GetResponseStream())
        using (StreamReader sr = new StreamReader(stream))
        {

        // Suppliers differ in reply format: this branch parses an XML reply, and the others read a
        // plain-text reply split on '/'.
        if (smsSupplier == "久宁短信")
        {
            string receiveStr = "";
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(sr.ReadToEnd());
            if (xml.HasChildNodes)
            {
                // Only top-level nodes are scanned; the inner text of the last one named string
                // becomes the result code, and the code stays empty if there is none.
                foreach (XmlNode xmlnode in xml.ChildNodes)
                {
                    if (xmlnode.Name == "string")
                    {
                        receiveStr = xmlnode.InnerText;
                    }
                }
            }
            // The reader and stream are closed early on this branch. The using blocks close them on
            // every path.
            stream.Close();
            sr.Close();
            // getErrMsg returns an empty string for a success code; anything else is the failure
            // text shown to the user. Success is logged with region "1" and failure with "0".
            if (string.IsNullOrEmpty(_mfb.getErrMsg(receiveStr, smsSupplier)))
            {
                InsertNewLog("1");
                Alert("发送成功！", Page);
            }
            else
            {
                Alert("短信发送失败：" + _mfb.getErrMsg(receiveStr, smsSupplier) + ",检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", Page);
                InsertNewLog("0");
                return;
            }
        }
        else
        {
            // Only the first '/'-separated segment is used as the status.
            string[] sResult = sr.ReadToEnd().Split('/');
            int retValue = 0;
            if (smsSupplier == "三三得玖")
            {
                // For this supplier a reply starting with OK: means success; otherwise line breaks
                // are removed and the text from the seventh character on is looked up as the error
                // code.
                if (!sResult[0].StartsWith("OK:"))
                {
                    Alert("短信发送失败：" + _mfb.getErrMsg(sResult[0].Replace("\r\n", "").Substring(6).Trim(), smsSupplier) + ",检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", Page);
                    InsertNewLog("0");
                    return;
                }
                // A success here is still passed through getErrMsg as code 200, which must map to
                // an empty message for the success branch below.
                retValue = 200;
            }
            else
            {
                // These suppliers reply with a numeric code; a non-numeric reply leaves retValue
                // at 0, and that code is looked up for the message.
                if (!int.TryParse(sResult[0], out retValue))
                {
                    Alert("短信发送失败：" + _mfb.getErrMsg(retValue, smsSupplier) + ",检测到服务器无法访问公网，此短信将会写到短信发送队列，由短信自动发送工具发送！", Page);
                    InsertNewLog("0");
                    return;
                }
            }
            string msg = _mfb.getErrMsg(retValue, smsSupplier);
            if (string.IsNullOrEmpty(msg))
            {
                InsertNewLog("1");
                Alert("发送成功！", Page);
            }
            else
            {
                // Unlike the earlier failure branches, this one does not return, so SetNull still
                // clears the form afterwards.
                InsertNewLog("0");
                Alert("发送失败：" + msg + "\\r\\n此短信将会写到短信发送队列，由短信自动发送工具发送！", Page);
            }
        }
        }
        // Reached only when no branch returned early; it must run after InsertNewLog, which reads
        // the same text boxes.
        SetNull();
    }
    #endregion

    #region 验证手机号码
    /// <summary>
    /// 验证手机号码
    /// </summary>
    /// <param name="MobileNo"></param>
    /// <returns></returns>
    public static bool IsValidMobileNo(string MobileNo)
    {
        // Accepts exactly 11 digits and nothing else: 13800000000 passes, while a number with a
        // +86 prefix or spaces fails.
        return Regex.IsMatch(MobileNo, @"^\d{11}$");
    }
    #endregion

    #region 每次提交信息之后清空数据
    /// <summary>
    /// 把页面数据清空
    /// </summary>
    public void SetNull()
    {
        txtMemo.Text = "";
        txtContent.Text = "";
        txtMobile.Text = "";
    }
    #endregion

    //保存发送日志
    public void InsertNewLog(string region)
    {
        // The logged text always wraps the signature in square brackets, even for the supplier
        // whose sent text uses 【】, so the logged message can differ from the sent one in the
        // brackets.
        t_ms_mess_flow model = new t_ms_mess_flow();
        model.memo = txtMemo.Text.ToString();
        string strEnd = txtEnd.Text.ToString();
        if (!string.IsNullOrEmpty(strEnd))
        {
            strEnd = "[" + strEnd.Trim().ToString() + "]";
        }
        model.mess = txtContent.Text.ToString() + strEnd;
        model.mobile = txtMobile.Text.ToString();
        model.send_date = Convert.ToDateTime(DateTime.Now);
        model.oper_date = Convert.ToDateTime(DateTime.Now);
        model.oper_id = GVar.OperId;
        // region records the outcome: "1" for sent, "0" for failed.
        model.region = region;
        _mfb.Insert(model);
    }

    #region 发送信息
    /// <summary>
    /// 发送信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSend_Click(object sender, EventArgs e)
    {

        #region 新的判断逻辑
        //判断发送对象 不能为空
        if (string.IsNullOrEmpty(txtMemo.Text.Trim()))
        {
            Alert("发送主题不能为空！", Page);
            txtMemo.Focus();
            return;
        }
        // Checks run in the order subject, mobile, content, length; the first failure alerts,
        // focuses that box and stops.
        if (!IsValidMobileNo(txtMobile.Text.Trim()))
        {
            Alert("请输入正确的手机号码！", Page);
            txtMobile.Focus();
            return;
        }
        //内容不能为空
        if (string.IsNullOrEmpty(txtContent.Text.Trim()))
        {
            Alert("发送内容不能为空！", Page);
            txtContent.Focus();
            return;
        }
        //计算内容字节数
        byte[] unicodeBytes = System.Text.Encoding.Default.GetBytes(txtContent.Text.Trim());
        // The limit counts bytes of the trimmed body in Encoding.Default, not characters, so a
        // character encoded as two bytes counts twice; the signature is not part of this count.
        int length = unicodeBytes.Length;
        if (length > 150)
        {
            Alert("发送失败！发送内容字数过多，请删减！", Page);
            txtContent.Focus();
            return;
        }
        #endregion
        //发送对象


        string url = null;
        string receiver = txtMobile.Text.ToString();
        string strEnd = txtEnd.Text.ToString();
        // The MD5-signing supplier gets the signature in full-width brackets and the others get
        // ASCII brackets, e.g. Shop becomes 【Shop】 or [Shop].
        if (!string.IsNullOrEmpty(strEnd))
        {
            if (smsSupplier.Equals("久宁短信"))
            {
                strEnd = "【" + strEnd.Trim().ToString() + "】";
            }
            else
            {
                strEnd = "[" + strEnd.Trim().ToString() + "]";
            }
        }
        // Full-width brackets typed into the body become ASCII ones, so only the signature can
        // carry 【】.
        string content = txtContent.Text.ToString().Replace('【', '[').Replace('】', ']') + strEnd;
        try
        {
            if (smsSupplier.Equals("吉信通"))
            {
                // linkRef is used as given, so it must already end with the query separator; this
                // supplier's parameters are URL-encoded as GB2312.
                url = linkRef + "id=" + HttpUtility.UrlEncode(userId, System.Text.Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(userPwd, System.Text.Encoding.GetEncoding("gb2312")) + "&to=" + HttpUtility.UrlEncode(receiver, System.Text.Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(content, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                SendMessage(url);
            }
            else if (smsSupplier.Equals("久宁短信"))
            {
                //md5加密
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                // pwd is the MD5 of account plus password in UTF-8, written as 32 uppercase hex
                // characters once BitConverter's dashes are removed.
                byte[] bs = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(userId + userPwd));//userId + userPwd
                string pwd = BitConverter.ToString(bs).Replace("-", "");
                url = linkRef + "sn=" + HttpUtility.UrlEncode(userId, System.Text.Encoding.GetEncoding("utf-8")) + "&pwd=" + HttpUtility.UrlEncode(pwd, System.Text.Encoding.GetEncoding("utf-8")) + "&mobile=" + HttpUtility.UrlEncode(receiver, System.Text.Encoding.GetEncoding("utf-8")) + "&content=" + HttpUtility.UrlEncode(content, System.Text.Encoding.GetEncoding("utf-8")) + "&ext=&stime=&rrid=&msgfmt=";
                SendMessage(url);
            }
            else if (smsSupplier.Equals("三三得玖"))
            {
                // The user name is linkID and userId joined by a colon; only the content is
                // URL-encoded.
                url = linkRef + "username=" + linkID + ":" + userId + "&password=" + userPwd + "&from=001&to=" + receiver + "&content=" + HttpUtility.UrlEncode(content, System.Text.Encoding.GetEncoding("gb2312")) + "&presendTime=";
                SendMessage(url);
            }
            else if (smsSupplier.Equals("快易通"))
            {
                url = linkRef + "id=" + userId + "&pwd=" + userPwd + "&to=" + receiver + "&content=" + HttpUtility.UrlEncode(content, System.Text.Encoding.GetEncoding("gb2312")) + "&time=";
                SendMessage(url);
            }
            else
            {
                // An unrecognised supplier sends nothing and writes no log.
                Alert("请到<短信设置>功能中设置连接网址参数", Page);
                return;
            }
        }
        catch (Exception E)
        {
            // Catches errors from building the URL as well as request and reply errors raised
            // inside SendMessage.
            Alert("发送失败，请检查网络连接是否通畅！\n" + E.Message, Page);
        }
    }
    #endregion
}
