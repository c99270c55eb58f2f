/*
 * Sends one SMS text through one of two HTTP gateways, chosen by the supplier name stored in the
 * message settings row. SendMessageByJxt reads the settings through the shared DataOfSqlServer
 * field and hands off to SendMessageByJxt1 or SendMessageByJN by that name. Each of those reads
 * the same row again for user, password, signature and base address. It then builds a query
 * string, sends it, and turns the gateway's reply into a bool plus a message in errorMessage.
 * getErrMsg and getErrMsgByJN map each gateway's codes to text, and network or XML exceptions are
 * not caught and reach the caller.
 */
using System;
using System.Data;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using EVMETOR.AutoMess.Comm;

namespace EVMETOR.AutoMess.BLL
{
    /// <summary>
    /// 类名：SendMessage
    /// 功能：短信发送的接口程序
    /// </summary>
    public class SendMessage
	{
        /// <summary>
        /// Shared by every send method; each call queries the settings again rather than keeping
        /// them, so a settings change applies to the next send.
        /// </summary>
        DataOfSqlServer _dataOfSqlServer = new DataOfSqlServer();

        #region 发送短信

        /// <summary>
        /// -1: 余额不足
        /// -2: 当前用户ID错误
        /// -3: 当前密码错误
        /// -4: 参数不够或参数内容的类型错误
        /// -5: 手机号码格式不对
        /// -6: 短信内容编码不对
        /// -7: 短信内容含有敏感字符
        /// -8: 无接收数据
        /// -9: 系统维护中..
        /// -10： 手机号码数量超长（100个/次 超100个请自行做循环）
        /// -11: 短信内容超长（70个字符）
        /// -12: 其它错误
        /// </summary>
        /// <param name="content">发送内容</param>
        /// <param name="tel">接收的手机号：调用接口前请自行检验手机号的规则</param>
        public Boolean SendMessageByJxt(String content, String tel, out string errorMessage)
        {
            try
            {
                DataTable dt_getMessageInfo = new DataTable();
                // Only the first row is read; an empty table makes Rows[0] throw, and the catch
                // below passes that exception on unchanged.
                dt_getMessageInfo = _dataOfSqlServer.GetMessageInfo();
                string note_supplier = dt_getMessageInfo.Rows[0]["mess_supplier"].ToString().Trim();   //短信服务商

                // Supplier names are compared exactly after trimming, so any other spelling, or an
                // empty name, falls through to the not-found result below without sending
                // anything.
                if (note_supplier.Equals("吉信通"))
                {
                    return SendMessageByJxt1(content, tel, out errorMessage);
                }
                else if (note_supplier.Equals("久宁短信"))
                {
                    return SendMessageByJN(content, tel, out errorMessage);
                }

                errorMessage = "未找到对应短信接口";
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        } 
        #endregion

        #region 吉信通
        /// <summary>
        /// First gateway: the reply is plain text whose leading '/'-separated field is a status
        /// code, with 0 meaning success. Empty content or phone number returns false before any
        /// database or network access.
        /// </summary>
        public Boolean SendMessageByJxt1(String content, String tel, out string errorMessage)
        {
            if (string.IsNullOrEmpty(content))
            {
                errorMessage = "发送内容不能为空！";
                return false;
            }
            if (string.IsNullOrEmpty(tel))
            {
                errorMessage = "手机号不能为空！";
                return false;
            }

            DataTable dt_getMessageInfo = new DataTable();
            // The settings are read again here, so this method works when called directly as well
            // as through the dispatcher.
            dt_getMessageInfo = _dataOfSqlServer.GetMessageInfo();
            string note_supplier = dt_getMessageInfo.Rows[0]["mess_supplier"].ToString().Trim();   //短信服务商
            if (string.IsNullOrEmpty(note_supplier))
            {
                errorMessage = "短信服务商不能为空，请到<后台管理系统》短信设置>功能中设置连接网址参数！";
                return false;
            }
            // Credentials are trimmed, but the base address is used as stored and is joined
            // directly to "id=", so it must already end with ? or & for the query to be
            // well-formed.
            String name = dt_getMessageInfo.Rows[0]["link_net_user"].ToString().Trim();
            String pw = dt_getMessageInfo.Rows[0]["link_net_pass"].ToString().Trim();

            // The signature is the configured message name in ASCII square brackets, appended
            // after the text: a 64-character text with a 4-character name becomes 64 + 6 = 70
            // characters, the length limit named for code -11.
            String sign = "[" + dt_getMessageInfo.Rows[0]["link_net_messname"] + "]";
            String baseUrl = dt_getMessageInfo.Rows[0]["link_net_ref"].ToString();

            content = content + sign;

            // Every parameter is URL-encoded as GB2312 bytes, so Chinese text reaches the gateway
            // in that code page; time is sent empty.
            String url =
            baseUrl
            + "id=" + HttpUtility.UrlEncode(name, Encoding.GetEncoding("gb2312"))
            + "&pwd=" + HttpUtility.UrlEncode(pw, Encoding.GetEncoding("gb2312"))
            + "&to=" + HttpUtility.UrlEncode(tel, Encoding.GetEncoding("gb2312"))
            + "&content=" + HttpUtility.UrlEncode(content, Encoding.GetEncoding("gb2312"))
            + "&time=";

            // GetResponse waits for the gateway's answer; connection and HTTP errors come back as
            // exceptions, which are not caught here.
            WebRequest wr = WebRequest.Create(url);
            WebResponse wp = wr.GetResponse();
            Stream sr = wp.GetResponseStream();
            if (sr != null)
            {
                StreamReader _response = new System.IO.StreamReader(sr);
                // The whole body is read and split on '/', and only the first piece is examined,
                // e.g. "0/…" gives 0 and success, "-3/…" gives -3 and failure.
                String[] output = _response.ReadToEnd().Split('/');
                int outputInt = 0;
                sr.Close();
                _response.Close();
                if (!Int32.TryParse(output[0], out outputInt))
                {
                    errorMessage = "短信发送失败：" + getErrMsg(outputInt) + "！";
                    return false;
                }
                else
                {
                    // getErrMsg returns an empty string only for 0, so every other integer,
                    // including codes it does not list, is treated as a failed send.
                    String result = getErrMsg(outputInt);
                    if (string.IsNullOrEmpty(result))
                    {
                        errorMessage = "短信发送成功！";
                        return true;
                    }
                    else
                    {
                        errorMessage = "短信发送失败！";
                        return false;
                    }
                }
            }
            else
            {
                errorMessage = "短信发送失败！";
                return false;
            }
        }
        /// <summary>
        /// 返回错误信息
        /// </summary>
        string getErrMsg(int result)
        {
            string errMsg = string.Empty;
            // Maps this gateway's codes 0 to -12 to text; 0 yields an empty string, which
            // SendMessageByJxt1 reads as success, and any unlisted value yields the "possibly a
            // network problem" message.
            switch (result)
            {
                case 0:
                    errMsg = "";
                    break;
                case -1:
                    errMsg = "当前账号余额不足";
                    break;
                case -2:
                    errMsg = "当前用户ID错误";
                    break;
                case -3:
                    errMsg = "当前密码错误";
                    break;
                case -4:
                    errMsg = "参数不够或参数内容的类型错误";
                    break;
                case -5:
                    errMsg = "手机号码格式不对";
                    break;
                case -6:
                    errMsg = "短信内容编码不对";
                    break;
                case -7:
                    errMsg = "短信内容含有敏感字符";
                    break;
                case -8:
                    errMsg = "无接收数据";
                    break;
                case -9:
                    errMsg = "系统维护中..";
                    break;
                case -10:
                    errMsg = "手机号码数量超长（100个/次 超100个请自行做循环）";
                    break;
                case -11:
                    errMsg = "短信内容超长（70个字符）";
                    break;
                case -12:
                    errMsg = "其它错误";
                    break;
                default:
                    errMsg = "可能是网络问题";
                    break;
            }
            return errMsg;
        }
        #endregion

        #region 久宁短信
        /// <summary>
        /// Second gateway: the reply is XML whose top-level element named string holds either the
        /// rrid sent with the request, meaning success, or an error code. Empty content or phone
        /// number returns false before any database or network access.
        /// </summary>
        public Boolean SendMessageByJN(String content, String tel, out string errorMessage)
        {
            if (string.IsNullOrEmpty(content))
            {
                errorMessage = "发送内容不能为空！";
                return false;
            }
            if (string.IsNullOrEmpty(tel))
            {
                errorMessage = "手机号不能为空！";
                return false;
            }

            DataTable dt_getMessageInfo = new DataTable();
            dt_getMessageInfo = _dataOfSqlServer.GetMessageInfo();
            string note_supplier = dt_getMessageInfo.Rows[0]["mess_supplier"].ToString().Trim();   //短信服务商
            if (string.IsNullOrEmpty(note_supplier))
            {
                errorMessage = "短信服务商不能为空，请到<后台管理系统》短信设置>功能中设置连接网址参数！";
                return false;
            }
            String name = dt_getMessageInfo.Rows[0]["link_net_user"].ToString().Trim();
            String pw = dt_getMessageInfo.Rows[0]["link_net_pass"].ToString().Trim();

            // For this gateway the signature is wrapped in full-width 【】 brackets instead of ASCII
            // ones.
            String sign = "【" + dt_getMessageInfo.Rows[0]["link_net_messname"] + "】";
            String baseUrl = dt_getMessageInfo.Rows[0]["link_net_ref"].ToString();

            //特殊处理english【】
            content = content.Replace('【', '[').Replace('】', ']');

            // Full-width brackets in the caller's text were turned into ASCII ones just above, so
            // the signature is the only part in full-width brackets, e.g. "【sale】now" becomes
            // "[sale]now【name】".
            content = content + sign;
            string url = "";
            // The gateway gets the upper-cased GetMd5 result of the user name followed by the
            // password, not the raw password.
            string passwd = EVMETOR.AutoMess.Comm.EncryptAndDecrypt.GetMd5(name + pw).ToUpper();
            string rrid = "";
            // Builds a 16-character numeric request id; Next(0, 9) excludes 9, so each digit is 0
            // to 8, and 16 digits stay within the 18-character rrid limit reported by code -609.
            Random random = new Random();
            for (int i = 0; i < 16; i++)
            {
                rrid += random.Next(0, 9);
            }

            // Parameters are URL-encoded as UTF-8 here; ext, stime and msgfmt are sent empty, and
            // rrid is appended unencoded because it holds only digits.
            url =
            baseUrl
            + "sn=" + HttpUtility.UrlEncode(name, Encoding.GetEncoding("utf-8"))
            + "&pwd=" + HttpUtility.UrlEncode(passwd, Encoding.GetEncoding("utf-8"))
            + "&mobile=" + HttpUtility.UrlEncode(tel, Encoding.GetEncoding("utf-8"))
            + "&content=" + HttpUtility.UrlEncode(content, Encoding.GetEncoding("utf-8"))
            + "&ext=&stime=&rrid=" + rrid + "&msgfmt=";

            WebRequest wr = WebRequest.Create(url);
            WebResponse wp = wr.GetResponse();
            Stream sr = wp.GetResponseStream();
            if (sr != null)
            {
                StreamReader _response = new StreamReader(sr);
                string retStr = "";
                XmlDocument xml = new XmlDocument();
                // LoadXml throws if the reply is not well-formed XML, and that exception reaches
                // the caller.
                xml.LoadXml(_response.ReadToEnd());
                if (xml.HasChildNodes)
                {
                    //取得根节点
                    foreach (XmlNode node in xml.ChildNodes)
                    {
                        // Only top-level nodes are scanned, so the root element must be named
                        // string; if none is, retStr stays empty.
                        if (node.Name == "string")
                        {
                            retStr = node.InnerText;
                        }
                    }
                }
                sr.Close();
                _response.Close();
                // Success means the gateway echoed exactly the rrid generated above; any other
                // text, such as "-2", is looked up as an error code.
                if (retStr == rrid)
                {
                    errorMessage = "短信发送成功！";
                    return true;
                }
                else
                {
                    errorMessage = "短信发送失败：" + getErrMsgByJN(retStr) + "！";
                    return false;
                }
            }
            else
            {
                errorMessage = "短信发送失败！";
                return false;
            }
        }
        /// <summary>
        /// 返回错误信息
        /// </summary>
        string getErrMsgByJN(string result)
        {
            string errMsg = string.Empty;
            // Matches the raw reply text: an empty reply gives an empty detail, and any text not
            // listed, including an unlisted negative number, gives the "possibly a network
            // problem" message.
            switch (result)
            {
                case "":
                    errMsg = "";
                    break;
                case "-2":
                    errMsg = "帐号/密码不正确";
                    break;
                case "-4":
                    errMsg = "余额不足支持本次发送";
                    break;
                case "-5":
                    errMsg = "数据格式错误";
                    break;
                case "-6":
                    errMsg = "参数有误";
                    break;
                case "-7":
                    errMsg = "权限受限";
                    break;
                case "-8":
                    errMsg = "流量控制错误";
                    break;
                case "-9":
                    errMsg = "扩展码权限错误";
                    break;
                case "-10":
                    errMsg = "内容长度长";
                    break;
                case "-11":
                    errMsg = "内部数据库错误";
                    break;
                case "-12":
                    errMsg = "序列号状态错误";
                    break;
                case "-14":
                    errMsg = "服务器写文件失败";
                    break;
                case "-17":
                    errMsg = "没有权限";
                    break;
                case "-19":
                    errMsg = "禁止同时使用多个接口地址";
                    break;
                case "-20":
                    errMsg = "相同手机号，相同内容重复提交";
                    break;
                case "-22":
                    errMsg = "Ip鉴权失败";
                    break;
                case "-23":
                    errMsg = "缓存无此序列号信息";
                    break;
                case "-601":
                    errMsg = "序列号为空，参数错误";
                    break;
                case "-602":
                    errMsg = "序列号格式错误，参数错误";
                    break;
                case "-603":
                    errMsg = "密码为空，参数错误";
                    break;
                case "-604":
                    errMsg = "手机号码为空，参数错误";
                    break;
                case "-605":
                    errMsg = "内容为空，参数错误";
                    break;
                case "-606":
                    errMsg = "ext长度大于9，参数错误";
                    break;
                case "-607":
                    errMsg = "参数错误 扩展码非数字";
                    break;
                case "-608":
                    errMsg = "参数错误 定时时间非日期格式";
                    break;
                case "-609":
                    errMsg = "rrid长度大于18,参数错误";
                    break;
                case "-610":
                    errMsg = "参数错误 rrid非数字";
                    break;
                case "-611":
                    errMsg = "参数错误 内容编码不符合规范";
                    break;
                case "-623":
                    errMsg = "手机个数与内容个数不匹配";
                    break;
                case "-624":
                    errMsg = "扩展个数与手机个数数";
                    break;
                case "-625":
                    errMsg = "定时时间个数与手机个数数不匹配";
                    break;
                case "-626":
                    errMsg = "rrid个数与手机个数数不匹配";
                    break;
                default:
                    errMsg = "可能是网络问题";
                    break;
            }
            return errMsg;
        }
        #endregion
    }
}
