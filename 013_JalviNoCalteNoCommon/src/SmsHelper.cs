/*
 * Sends a pickup verification code by SMS through an HTTP GET to a gateway and maps the gateway's
 * reply to an error message. The query string is built by appending to linkRef, with every value
 * URL-encoded as GB2312. The text of the reply before its first slash is then looked up among the
 * known codes. The method returns an empty string on success and on any code it does not list,
 * Chinese error text for a listed failure code, and the exception message when building, sending
 * or reading fails.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace JalviNo.CalteNo.Common
{
    public class SmsHelper
    {
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="linkRef">链接</param>
        /// <param name="userId">用户名</param>
        /// <param name="userPwd">密码</param>
        /// <param name="mobile">电话号码</param>
        /// <param name="RandomCode">验证码</param>
        /// <param name="valid_time">有效时间</param>
        /// <returns></returns>
        public string SendMessage(string linkRef, string userId, string userPwd, string mobile, string RandomCode, string valid_time)
        {
            string info = "";
            try
            {
                info = String.Format("您的订单正在门店进行取货操作，验证码为：{0}，验证码{1}分钟内有效，请勿向他人泄露验证码！", RandomCode, valid_time); //短信内容

                // linkRef must already end in ? or &, because id= is appended directly to it. The
                // time parameter is always sent empty.
                var link = linkRef + "id=" + HttpUtility.UrlEncode(userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(userPwd, Encoding.GetEncoding("gb2312")) + "&to=" + HttpUtility.UrlEncode(mobile, Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(info, Encoding.GetEncoding("gb2312")) + "&time=";

                WebRequest req = WebRequest.Create(link);
                WebResponse res = req.GetResponse();
                Stream stream = res.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                String msg = "";
                string[] s = sr.ReadToEnd().Split('/');
                // For a reply such as 000/abc, s[0] is 000 and msg stays empty. Split always
                // returns at least one element, so s[0] exists even when the body is empty.
                switch (s[0])
                {
                    case "000":
                        msg = ""; break;
                    case "-01":
                        msg = "账号余额不足\t"; break;
                    case "-02":
                        msg = "未开通接口授权\t"; break;
                    case "-03":
                        msg = "账号密码错误\t"; break;
                    case "-04":
                        msg = "参数个数不对或者参数类型错误\t"; break;
                    case "-110":
                        msg = "IP被限制\t"; break;
                    case "-12":
                        msg = "其他错误\t"; break;
                }
                if (String.IsNullOrEmpty(msg))
                {
                    return "";
                }

                else
                {
                    return msg;
                }

            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

    }
}
