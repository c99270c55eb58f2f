/*
 * Defines the result and error shapes used in calls to an external open API, and turns that API's
 * numeric error codes into Chinese messages. kdtResult pairs a response object with a ResultType
 * state. kdterrorResult wraps an errorresponse, and getCodeName maps its code to text, adding msg
 * only for business-logic errors.
 */
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using System.Web;
using System.Web.Http;

namespace YZApi
{
    /// <summary>
    /// response holds the answer object when retType is OK and the error text when it is Error.
    /// </summary>
    public class kdtResult
    {
        public kdtResult()
        {
            // A new result starts as Normal, meaning not yet handled, until the caller sets OK or
            // Error.
            retType = ResultType.Normal;
        }
        /// <summary>
        /// 返回结果
        /// </summary>
        public object response { get; set; }

        public ResultType retType { get; set; }
    }

    /// <summary>
    /// 返回结果类型: Normal 未处理, OK 成功(response 为应答对象), Error 出错(response 为错误信息);
    /// the callers name OK also Success.
    /// </summary>
    public enum ResultType
    {
        Normal,
        OK,
        Error,
        /// <summary>
        /// Success is an alias: it has the same value as OK (1), so the two compare equal and
        /// parsing either name gives the same value.
        /// </summary>
        Success = OK
    }

    /// <summary>
    /// 错误消息示例
    /// </summary>
    public class kdterrorResult
    {
        /// <summary>
        /// The property name matches the error_response key, so deserializing by name fills it.
        /// </summary>
        public errorresponse error_response { get; set; }
    }

    public class errorresponse
    {
        public int code { get; set; }

        public string msg { get; set; }

        /// <summary>
        /// Unknown codes fall through the switch and return an empty string, so callers cannot tell
        /// an unmapped code from an empty message.
        /// </summary>
        public string getCodeName()
        {
            string message = "";
            switch (code)
            {
                case -1:
                    {
                        message = "系统错误:请直接联系技术支持，或邮件给 openapi@qima-inc.com";
                        break;
                    }
                case 40001:
                    {
                        message = "未指定 AppId:请求时传入 AppId";
                        break;
                    }
                case 40002:
                    {
                        message = "无效的App:请申请有效的 AppId";
                        break;
                    }
                case 40003:
                    {
                        message = "无效的时间参数:以当前时间重新发起请求；如果系统时间和服务器时间误差超过10分钟，请调整系统时间";
                        break;
                    }
                case 40004:
                    {
                        message = "请求没有签名";
                        break;
                    }
                case 40005:
                    {
                        message = "签名校验失败";
                        break;
                    }
                case 40006:
                    {
                        message = "未指定请求的 Api 方法";
                        break;
                    }
                case 40007:
                    {
                        message = "请求非法的方法";
                        break;
                    }
                case 40008:
                    {
                        message = "校验团队信息失败";
                        break;
                    }
                case 40009:
                    {
                        message = "未指定 AccessToken";
                        break;
                    }
                case 40010:
                    {
                        message = "AccessToken不存在或已过期";
                        break;
                    }
                case 40011:
                    {
                        message = "无效的 AccessToken";
                        break;
                    }
                case 40012:
                    {
                        message = "请求的 Api 方法不在访问范围内";
                        break;
                    }
                case 41000:
                    {
                        message = "请求方法的应用级输入参数错误";
                        break;
                    }
                // Only this code appends msg: code 50000 with msg "x" gives the fixed prefix
                // followed by "x", while other codes ignore msg.
                case 50000:
                    {
                        message = "请求方法时业务逻辑发生错误:" + msg;
                        break;
                    }
            }
            return message;
        }
    }
}
