using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 服务监控与 IC 卡接口: the calls of 021's WSMonitorExtension, QueueCallService and ICService.
    /// </summary>
    public partial class PosServiceBll
    {
        private int Execute(string sql, params object[] param)
        {
            using (var repository = new EvmetorRepository())
            {
                return repository.Database.ExecuteSqlCommand(sql, param);
            }
        }

        /// <summary>
        /// 连接测试: true when the database answers.
        /// </summary>
        public bool TestConnection()
        {
            return Query("select 1").Rows.Count == 1;
        }

        /// <summary>
        /// 日志跟踪级别: the comma list of trace bit numbers (t_sys_system ws_trace_level); empty logs nothing.
        /// </summary>
        public string GetTraceLeval()
        {
            return GetSystemValue("ws_trace_level", "");
        }

        /// <summary>
        /// 记录阈值: calls taking at least this many milliseconds are logged (t_sys_system ws_trace_time).
        /// </summary>
        public long GetTraceTimeThreshold()
        {
            long ms;
            return long.TryParse(GetSystemValue("ws_trace_time", "0"), out ms) ? ms : 0;
        }

        public void AddPerformanceTranceLog(string logType, string posId, string methodName, string elapsedMs, string logInfo, string clientIp, string memo, string delayMs)
        {
            Execute("insert into t_sys_ws_trace_log (log_type, pos_id, method_name, elapsed_ms, log_info, client_ip, memo, delay_ms, oper_date) values (@log_type, @pos_id, @method_name, @elapsed_ms, @log_info, @client_ip, @memo, @delay_ms, @oper_date)",
                new SqlParameter("@log_type", logType ?? ""), new SqlParameter("@pos_id", posId ?? ""), new SqlParameter("@method_name", methodName ?? ""),
                new SqlParameter("@elapsed_ms", elapsedMs ?? ""), new SqlParameter("@log_info", logInfo ?? ""), new SqlParameter("@client_ip", clientIp ?? ""),
                new SqlParameter("@memo", memo ?? ""), new SqlParameter("@delay_ms", delayMs ?? ""), new SqlParameter("@oper_date", DateTime.Now));
        }

        private static string ToXml(DataTable dt, string name)
        {
            dt.TableName = name;
            using (var writer = new StringWriter())
            {
                dt.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }

        /// <summary>
        /// IC 接口登录: "1" when the operator exists, is not stopped and the password matches, else "0".
        /// </summary>
        public string GetCheckInfo(string user, string password)
        {
            DataTable dt = Query("select oper_pw, oper_status from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", user));
            if (dt.Rows.Count == 0 || dt.Rows[0]["oper_status"].ToString() == "0")
            {
                return "0";
            }
            return dt.Rows[0]["oper_pw"].ToString() == SIConverter.Encrypt(password ?? "") ? "1" : "0";
        }

        /// <summary>
        /// 会员资料 (XML) of a card of the type given, for a signed-in IC operator.
        /// </summary>
        public string GetVipInfo(string user, string type_no, string card_id)
        {
            DataTable dt = Query("select card_id, card_no, card_type, vip_name, vip_sex, mobile, vip_start_date, vip_end_date, use_num, save_amt, residual_amt, consum_amt, consum_count, acc_num, card_status, branch_no from t_rm_vip_info where card_id = @card_id and (@type_no = '' or card_type = @type_no)",
                new SqlParameter("@card_id", card_id), new SqlParameter("@type_no", type_no ?? ""));
            return ToXml(dt, "t_rm_vip_info");
        }

        /// <summary>
        /// 卡密码校验: "1" when the card's password matches, "0" when not, "-1" when there is no such card.
        /// </summary>
        public string GetCheckPass(string user, string card_id, string password)
        {
            DataTable dt = Query("select pass from t_rm_vip_info where card_id = @card_id", new SqlParameter("@card_id", card_id));
            if (dt.Rows.Count == 0)
            {
                return "-1";
            }
            return dt.Rows[0][0].ToString() == (password ?? "") ? "1" : "0";
        }

        /// <summary>
        /// IC 卡消费: checks the card's password and adds the consumption to the card's totals;
        /// "1" done, "0" wrong password, "-1" no such card.
        /// </summary>
        public string SetVipManage(string icuser, string type_no, string branch_no, string flow_no, string card_id, decimal consume_num, decimal consume_amt, string card_pass)
        {
            string check = GetCheckPass(icuser, card_id, card_pass);
            if (check != "1")
            {
                return check;
            }
            Execute("update t_rm_vip_info set consum_amt = coalesce(consum_amt, 0) + @amt, consum_count = coalesce(consum_count, 0) + @num, oper_date = @now where card_id = @card_id",
                new SqlParameter("@amt", consume_amt), new SqlParameter("@num", consume_num), new SqlParameter("@now", DateTime.Now), new SqlParameter("@card_id", card_id));
            return "1";
        }

        /// <summary>
        /// 会员类别 (XML), all of them.
        /// </summary>
        public string GetAllVipTypeInfo()
        {
            return ToXml(Query("select * from t_rm_vip_type order by type_id"), "t_rm_vip_type");
        }

        /// <summary>
        /// 积分标志 of the card's type (t_rm_vip_type.acc_flag), empty when the card is unknown.
        /// </summary>
        public string GetAccFlag(string card_id)
        {
            DataTable dt = Query("select t.acc_flag from t_rm_vip_info v join t_rm_vip_type t on t.type_id = v.card_type where v.card_id = @card_id", new SqlParameter("@card_id", card_id));
            return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString().Trim();
        }

        /// <summary>
        /// M1 卡扇区密码 as the system settings keep it (t_sys_system m1_pwd).
        /// </summary>
        public string GetM1Pwd()
        {
            return GetSystemValue("m1_pwd", "");
        }
    }
}
