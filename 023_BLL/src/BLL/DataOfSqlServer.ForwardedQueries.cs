using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// The members the callers of this class use that the other pieces do not hold. Where 001's DataOfSqlServer
    /// has the query it is used from there; the 001 queries that take a time range get this service's extra
    /// allsalehh (hours a flow stays eligible, as datediff(hh, oper_date, getdate()) &lt;= allsalehh elsewhere in
    /// this class) as a later start of that range.
    /// </summary>
    public partial class DataOfSqlServer
    {
        private readonly EVMETOR.AutoMess.BLL.DataOfSqlServer autoMess = new EVMETOR.AutoMess.BLL.DataOfSqlServer();

        /// <summary>
        /// The later of beginTitem and the start of the hour allsalehh hours ago.
        /// </summary>
        private static string WithinHours(string beginTitem, int allsalehh)
        {
            DateTime now = DateTime.Now;
            DateTime hours = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(-allsalehh);
            DateTime begin;
            if (DateTime.TryParse(beginTitem, out begin) && begin > hours)
                hours = begin;
            return hours.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// A time the callers pass as DateTime.ToString() (current culture), written as SQL date text for the 001
        /// queries that put it into the statement.
        /// </summary>
        private static string SqlTime(string time)
        {
            DateTime t;
            return DateTime.TryParse(time, out t) ? t.ToString("yyyy-MM-dd HH:mm:ss") : time;
        }

        /// <summary>
        /// The notice settings as one row: a column for each setting of MessageInfoAuto (mess_t_sys_system), and
        /// the text added to SMS (link_net_messname, t_sys_system). A setting with no row reads NULL.
        /// </summary>
        private string getObjpoDataListSql()
        {
            StringBuilder v_sql = new StringBuilder(" SELECT ");
            foreach (PropertyInfo p in typeof(MessageInfoAuto).GetProperties())
            {
                v_sql.AppendFormat("(SELECT sys_var_value FROM mess_t_sys_system WHERE sys_var_id = '{0}') as {0}, ", p.Name);
            }
            v_sql.Append("(SELECT sys_var_value FROM t_sys_system WHERE sys_var_id = 'link_net_messname') as link_net_messname ");
            return v_sql.ToString();
        }

        public bool CalteNoUpdatePlusFlowStatus(string cardId, string flowId, bool isSendSmsAndWx) { return autoMess.CalteNoUpdatePlusFlowStatus(cardId, flowId, isSendSmsAndWx); }
        public bool DeleteFlowMsgAllList() { return autoMess.DeleteFlowMsgAllList(); }
        public bool DeleteVipMsgAllList(int day) { return autoMess.DeleteVipMsgAllList(day); }
        public void ExecVipLsMarkRun() { autoMess.ExecVipLsMarkRun(); }
        public DataTable GetFlowMsgAllList() { return autoMess.GetFlowMsgAllList(); }
        public DataTable GetMobilePayMess(string beginTitem, string endTitem) { return autoMess.GetMobilePayMess(SqlTime(beginTitem), SqlTime(endTitem)); }
        public DataTable GetObjpoAllList13(int day) { return autoMess.GetObjpoAllList13(day); }
        public DataTable GetObjpoAllList2(int day) { return autoMess.GetObjpoAllList2(day); }
        public DataTable GetObjpoAllList4(int price, string beginTime, string endTime) { return autoMess.GetObjpoAllList4(price, SqlTime(beginTime), SqlTime(endTime)); }
        public DataTable GetPlusVipFrontDay(int day) { return autoMess.GetPlusVipFrontDay(day); }
        public DataTable GetVipMsgAllList(int day) { return autoMess.GetVipMsgAllList(day); }
        public DataTable GetVipUseDays(int vipUseDay = 0) { return autoMess.GetVipUseDays(vipUseDay); }
        public bool InsertPlusVipBuyWx(string cardId, string sendDate, string operType, string content) { return autoMess.InsertPlusVipBuyWx(cardId, sendDate, operType, content); }

        public DataTable GetCardJcList(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetCardJcList(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetCardPay(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetCardPay(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetCardQhList(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetCardQhList(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetCardThList(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetCardThList(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetObjpoAllListfanli(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetObjpoAllListfanli(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetObjpoAllListiShop4(decimal price, string beginTitem, string endTitem, int allsalehh) { return autoMess.GetObjpoAllListiShop4(price, WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetObjpoAllListijici(int price, string beginTitem, string endTitem, int allsalehh) { return autoMess.GetObjpoAllListijici(price, WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetPlusVipBuy(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetPlusVipBuy(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetVipConsumeItemInstructions(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetVipConsumeItemInstructions(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }
        public DataTable GetVipUpgradeList(string beginTitem, string endTitem, int allsalehh) { return autoMess.GetVipUpgradeList(WithinHours(beginTitem, allsalehh), SqlTime(endTitem)); }

        /// <summary>
        /// Runs a stored procedure that takes no parameters.
        /// </summary>
        public void RunProcedure(string storedProcName)
        {
            SqlHelper.RunProcedure(storedProcName);
        }

        /// <summary>
        /// Pending messages of type oper_type (send_flag '0') of active members, in flow order, with the
        /// columns the senders read.
        /// </summary>
        private DataTable GetPendingMessages(string operType, string extraWhere, params SqlParameter[] extra)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select ms.flow_id, ms.flow_no, ms.card_id, ms.mess, v.vip_name, v.mobile ");
            strSql.Append(" from mess_t_vip_message ms inner join t_rm_vip_info v on v.card_id = ms.card_id ");
            strSql.Append(" where v.card_status = '0' and ms.send_flag = '0' and ms.oper_type = @oper_type ");
            strSql.Append(extraWhere);
            strSql.Append(" order by ms.flow_id ");
            SqlParameter[] parms = new SqlParameter[extra.Length + 1];
            parms[0] = new SqlParameter("@oper_type", operType);
            extra.CopyTo(parms, 1);
            return SqlHelper.GetData(strSql.ToString(), parms);
        }

        /// <summary>
        /// Appointment confirmations and cancellations (type 'Y') queued between the two times, with their text.
        /// </summary>
        public DataTable GetObjpoAllListAppointment(string beginTitem, string endTitem)
        {
            return GetPendingMessages("Y", " and ms.oper_date >= @beginTitem and ms.oper_date <= @endTitem ",
                new SqlParameter("@beginTitem", beginTitem), new SqlParameter("@endTitem", endTitem));
        }

        /// <summary>
        /// PLUS members' not yet notified rebate flows (stored-value list, 返利) between the two times.
        /// </summary>
        public DataTable GetPlusRebate(string beginTitem, string endTitem)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select a.flow_id, a.flow_no, a.card_id, v.vip_name, v.mobile ");
            strSql.Append(" from t_rm_vip_savelist a inner join t_rm_vip_info v on v.card_id = a.card_id ");
            strSql.Append(" where v.card_status = '0' and a.com_flag = '0' and a.oper_des like '%返利%' ");
            strSql.Append(" and a.card_id in (select card_id from t_rm_vip_plusinfo where isnull(stop_flag,'0')='0') ");
            strSql.Append(" and a.ope_date >= @beginTitem and a.ope_date <= @endTitem order by a.flow_id ");
            return SqlHelper.GetData(strSql.ToString(), new SqlParameter("@beginTitem", beginTitem), new SqlParameter("@endTitem", endTitem));
        }

        /// <summary>
        /// PLUS members' birthday notices waiting to be sent (this class's query).
        /// </summary>
        public DataTable GetPlusVipInfo(int day)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = GetPlusVipInfoSql(day), Parm = null });
            return sqlExecute.SelectData();
        }

        /// <summary>
        /// Baby birthday notices waiting to be sent (this class's query).
        /// </summary>
        public DataTable GetObjpoAllListBabyBirthday(int day)
        {
            ModSqlExecute sqlExecute = new ModSqlExecute();
            sqlExecute.Add(new SqlTranParm { strSql = getObjpoDataListBabyBirthdaySql2(day), Parm = null });
            return sqlExecute.SelectData();
        }

        /// <summary>
        /// Points-expiry notices (type 'K') that are queued.
        /// </summary>
        public DataTable GetVipEndDate()
        {
            return GetPendingMessages("K", "");
        }

        /// <summary>
        /// Member birthday notices (type '7') and PLUS expiry notices (type 'S') that are queued.
        /// </summary>
        public DataTable GetVipBirthdayPending() { return GetPendingMessages("7", ""); }
        public DataTable GetPlusVipFrontDayPending() { return GetPendingMessages("S", ""); }

        /// <summary>
        /// Stored-value expiry notices (type 'W') that are queued.
        /// </summary>
        public DataTable GetVipSavEndDate()
        {
            return GetPendingMessages("W", "");
        }

        /// <summary>
        /// Queues a PLUS rebate message (send_flag as given, send_flag_wx as given) for today.
        /// </summary>
        public bool InsertNewPlusRebatenew(string cardId, string operType, string sendFlag, string sendFlagWx, string content)
        {
            ModSqlExecute modsql = new ModSqlExecute();
            modsql.Add(new SqlTranParm()
            {
                strSql = "insert into mess_t_vip_message(mess_type,oper_type,send_flag,branch_no,card_id,send_date,send_flag_wx,mess,oper_date) "
                    + "values('2',@oper_type,@send_flag,'0000',@card_id,@send_date,@send_flag_wx,@mess,getdate())",
                Parm = new SqlParameter[]
                {
                    new SqlParameter("@oper_type", operType), new SqlParameter("@send_flag", sendFlag), new SqlParameter("@card_id", cardId),
                    new SqlParameter("@send_date", DateTime.Now.ToString("yyyy-MM-dd")), new SqlParameter("@send_flag_wx", sendFlagWx), new SqlParameter("@mess", content)
                }
            });
            return modsql.SubmitChanges();
        }
    }
}
