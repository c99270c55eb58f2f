using System.Collections.Generic;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 短信流水 (t_ms_mess_flow) and the gateways' answers: the send pages log each message here, "1" in region when the
    /// gateway took it, "0" when the automatic sender (001/023) is to send it again.
    /// </summary>
    public class MSMessFlowBll
    {
        /// <summary>The reason given for an answer no gateway table lists (as 001's senders give it).</summary>
        private const string UnknownAnswer = "可能是网络问题";

        /// <summary>吉信通's answer codes (001's SendMessage): 0 is the message taken.</summary>
        private static readonly Dictionary<int, string> JxtCodes = new Dictionary<int, string>
        {
            { 0, "" }, { -1, "当前账号余额不足" }, { -2, "当前用户ID错误" }, { -3, "当前密码错误" },
            { -4, "参数不够或参数内容的类型错误" }, { -5, "手机号码格式不对" }, { -6, "短信内容编码不对" },
            { -7, "短信内容含有敏感字符" }, { -8, "无接收数据" }, { -9, "系统维护中.." },
            { -10, "手机号码数量超长（100个/次 超100个请自行做循环）" }, { -11, "短信内容超长（70个字符）" }, { -12, "其它错误" }
        };

        /// <summary>久宁短信's error codes (001's SendMessage); any other answer is the id of the message taken.</summary>
        private static readonly Dictionary<string, string> JnCodes = new Dictionary<string, string>
        {
            { "", "" }, { "-2", "帐号/密码不正确" }, { "-4", "余额不足支持本次发送" }, { "-5", "数据格式错误" }, { "-6", "参数有误" },
            { "-7", "权限受限" }, { "-8", "流量控制错误" }, { "-9", "扩展码权限错误" }, { "-10", "内容长度长" },
            { "-11", "内部数据库错误" }, { "-12", "序列号状态错误" }, { "-14", "服务器写文件失败" }, { "-17", "没有权限" },
            { "-19", "禁止同时使用多个接口地址" }, { "-20", "相同手机号，相同内容重复提交" }, { "-22", "Ip鉴权失败" },
            { "-23", "缓存无此序列号信息" }, { "-601", "序列号为空，参数错误" }, { "-602", "序列号格式错误，参数错误" },
            { "-603", "密码为空，参数错误" }, { "-604", "手机号码为空，参数错误" }, { "-605", "内容为空，参数错误" },
            { "-606", "ext长度大于9，参数错误" }, { "-607", "参数错误 扩展码非数字" }, { "-608", "参数错误 定时时间非日期格式" },
            { "-609", "rrid长度大于18,参数错误" }, { "-610", "参数错误 rrid非数字" }, { "-611", "参数错误 内容编码不符合规范" },
            { "-623", "手机个数与内容个数不匹配" }, { "-624", "扩展个数与手机个数数" }, { "-625", "定时时间个数与手机个数数不匹配" },
            { "-626", "rrid个数与手机个数数不匹配" }
        };

        /// <summary>
        /// The reason of a failed send from a gateway's numeric answer; "" when the answer is the gateway's success:
        /// 吉信通 0, 快易通 1 and 三三得玖 200 (its "OK:", as the pages and 023's sender read them).
        /// </summary>
        public string getErrMsg(int result, string supplier)
        {
            switch (supplier)
            {
                case "三三得玖":
                    return result == 200 ? "" : UnknownAnswer;
                case "快易通":
                    return result == 1 ? "" : UnknownAnswer;
                case "久宁短信":
                    return getErrMsg(result.ToString(), supplier);
                default:
                    string msg;
                    return JxtCodes.TryGetValue(result, out msg) ? msg : UnknownAnswer;
            }
        }

        /// <summary>
        /// The reason of a failed send from a gateway's text answer: 久宁短信's error code (a negative number; any other
        /// answer is the message's id), 三三得玖's text after "ERROR:", or a numeric answer of the other gateways.
        /// </summary>
        public string getErrMsg(string result, string supplier)
        {
            result = (result ?? "").Trim();
            if (supplier == "久宁短信")
            {
                string msg;
                if (JnCodes.TryGetValue(result, out msg)) return msg;
                return result.StartsWith("-") ? UnknownAnswer : "";
            }
            int code;
            if (int.TryParse(result, out code)) return getErrMsg(code, supplier);
            return result == "" ? UnknownAnswer : result;
        }

        /// <summary>Logs one message (flow_id is the table's identity).</summary>
        public int Insert(t_ms_mess_flow m)
        {
            return RmSql.Exec("insert into t_ms_mess_flow (cust_no, group_no, mobile, oper_id, oper_date, send_date, mess, region, mess_id, memo, cust_name, card_id, wx_flag) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                m.cust_no, m.group_no, m.mobile, m.oper_id, m.oper_date, m.send_date, m.mess, m.region, m.mess_id, m.memo, m.cust_name, m.card_id, m.wx_flag);
        }
    }
}
