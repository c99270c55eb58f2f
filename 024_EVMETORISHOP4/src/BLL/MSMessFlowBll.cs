using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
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

        /// <summary>
        /// The messages of the query pages: sent between the dates (oper_date), to a mobile holding the text, with
        /// the state (region "1" sent, "0" waiting), by an operator of the branch, within the login's scope
        /// (isVipOnly: its own branch; member management by area for an area login: its area's branches).
        /// </summary>
        private static string Where(string beginDate, string endDate, string phoneNum, string isAccept, string branchNo, Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            var sb = new StringBuilder(" where 1 = 1");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            Func<string, string> val = k => dic != null && dic.ContainsKey(k) ? (dic[k] ?? "").Trim() : "";
            Func<string, bool> yes = v => v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
            DateTime d;
            if (DateTime.TryParse(beginDate, out d)) add(" and f.oper_date >= @begin", "@begin", d.Date);
            if (DateTime.TryParse(endDate, out d)) add(" and f.oper_date < @end", "@end", d.Date.AddDays(1));
            if (!string.IsNullOrWhiteSpace(phoneNum)) add(" and f.mobile like @mobile", "@mobile", "%" + phoneNum.Trim() + "%");
            if (!string.IsNullOrWhiteSpace(isAccept) && isAccept != "ALL") add(" and isnull(f.region, '0') = @region", "@region", isAccept.Trim());
            if (!string.IsNullOrWhiteSpace(branchNo)) add(" and o.branch_no = @branch", "@branch", branchNo.Trim());
            if (yes(val("isVipOnly"))) add(" and o.branch_no = @login", "@login", val("loginBranchNo"));
            else if (yes(val("vipManageByArea")) && yes(val("isAreaLogin"))) add(" and o.branch_no in (select branch_no from t_bd_branch_info where branch_clsno = @area)", "@area", val("areaNo"));
            return sb.ToString();
        }

        private const string FlowColumns = "f.flow_id, f.mobile, f.cust_name, case when f.region = '1' then '是' else '否' end as send_flag, " +
            "case when f.region = '1' then '是' else '否' end as accept_flag, f.oper_date, f.mess, f.oper_id, o.oper_name, o.branch_no, f.send_date, f.memo";

        private const string FlowFrom = " from t_ms_mess_flow f left join t_sys_operator o on o.oper_id = f.oper_id";

        /// <summary>短信流水 (明细): one row per message.</summary>
        public PagingBase GetAllMess(string beginDate, string endDate, string phoneNum, string isAccept, string branchNo, PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, "select " + FlowColumns + FlowFrom + Where(beginDate, endDate, phoneNum, isAccept, branchNo, dic, ps), "flow_id desc", ps.ToArray());
            return pb;
        }

        /// <summary>短信流水 of the new page: the same rows, with the member (card_id) and the way each went (wx_flag "1" 微信, else 短信).</summary>
        public PagingBase GetAllMessNew(string beginDate, string endDate, string phoneNum, string isAccept, string branchNo, PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, "select " + FlowColumns + ", f.card_id, case when f.wx_flag = '1' then '微信' else '短信' end as send_way" + FlowFrom
                + Where(beginDate, endDate, phoneNum, isAccept, branchNo, dic, ps), "flow_id desc", ps.ToArray());
            return pb;
        }

        /// <summary>短信汇总 (rdbType 2): per day, the messages, those sent and those waiting.</summary>
        public PagingBase GetAllMess1(string beginDate, string endDate, string phoneNum, string isAccept, string branchNo, PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, "select convert(varchar(10), f.oper_date, 120) as oper_day, count(1) as mess_count, " +
                "sum(case when f.region = '1' then 1 else 0 end) as send_count, sum(case when f.region = '1' then 0 else 1 end) as wait_count" + FlowFrom
                + Where(beginDate, endDate, phoneNum, isAccept, branchNo, dic, ps) + " group by convert(varchar(10), f.oper_date, 120)", "oper_day desc", ps.ToArray());
            return pb;
        }

        /// <summary>Deletes the messages of the flow ids (each quoted, as the page collects them; empty entries skipped).</summary>
        public bool DeleteMess(string[] flowIds)
        {
            string[] ids = BdSql.Split(string.Join(",", flowIds ?? new string[0]));
            if (ids.Length == 0) return false;
            var ps = new List<SqlParameter>();
            return DAL.DBHelper.ExecuteSql("delete from t_ms_mess_flow where flow_id in (" + RmSql.In("id", ids, ps) + ")", ps.ToArray()) > 0;
        }

        /// <summary>Marks a message sent (region "1") now.</summary>
        public bool UpdateSendStatus(string flowId)
        {
            return RmSql.Exec("update t_ms_mess_flow set region = '1', send_date = @p1 where flow_id = @p0", (flowId ?? "").Trim(), DateTime.Now) > 0;
        }
    }
}
