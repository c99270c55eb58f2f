using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Application.Adm
{
    /// <summary>
    /// 收银机登录: what the till's login (021 PosService.LockRegister1 / LockRegisterV2) asks of the back office
    /// before and after the licence check.
    /// </summary>
    public partial class LogInAppService
    {
        /// <summary>How long a till counts as in use by its last cashier after its last report.</summary>
        private const int PosOnlineMinutes = 10;

        /// <summary>
        /// 收银员登录状态 (loginMode "0": 本地模式, this database's till registrations): true, with the reason in
        /// errMsg, when the operator may not log in at mac: an unknown or stopped operator, or one still at another
        /// till (a t_sys_pos_status row whose last cashier they are, reported within PosOnlineMinutes, on another
        /// computer). isOnline is "Y" when the operator was at this computer's till within that time, else "N".
        /// </summary>
        public bool CheckPOSLoginStatus(string operId, string mac, string branchNo, ref string errMsg, out string isOnline, string loginMode)
        {
            isOnline = "N";
            DataTable oper = Query("select oper_status from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId ?? ""));
            if (oper.Rows.Count == 0)
            {
                errMsg = "操作员[" + operId + "]不存在！";
                return true;
            }
            if (Convert.ToString(oper.Rows[0][0]).Trim() == "停用")
            {
                errMsg = "操作员[" + operId + "]已停用！";
                return true;
            }
            DataTable tills = Query("select branch_no, pos_id, pos_mac from t_sys_pos_status where last_cashier = @oper_id and last_time >= @since",
                new SqlParameter("@oper_id", operId), new SqlParameter("@since", DateTime.Now.AddMinutes(-PosOnlineMinutes)));
            foreach (DataRow till in tills.Rows)
            {
                string tillMac = Convert.ToString(till["pos_mac"]).Trim();
                if (string.Equals(tillMac, (mac ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    isOnline = "Y";
                    continue;
                }
                errMsg = string.Format("该账号已在门店[{0}]的收银机[{1}]登录，禁止再进行登录！", Convert.ToString(till["branch_no"]).Trim(), Convert.ToString(till["pos_id"]).Trim());
                return true;
            }
            return false;
        }

        /// <summary>
        /// 储值分期返利: pays the due instalments (t_rm_vip_rebate, send_date reached, not yet paid) of the recharges made
        /// at branchNo onto their cards: the balance (residual_amt, kept encrypted) grows by send_amt, a stored-value
        /// flow FL is written and the instalment is marked paid by operId; each instalment in its own transaction.
        /// Answers the number paid.
        /// </summary>
        public int ValueCardAutoRebate(string operId, string branchNo)
        {
            DataTable due = Query("select r.flow_id, r.voucher_no, r.card_id, r.send_cnt, r.send_amt from t_rm_vip_rebate r where r.send_flag = '0' and r.send_date <= @now and r.branch_no = @branch_no order by r.send_date, r.flow_id",
                new SqlParameter("@now", DateTime.Now), new SqlParameter("@branch_no", branchNo ?? ""));
            int paid = 0;
            foreach (DataRow row in due.Rows)
            {
                using (var repository = CreateRepository())
                using (var tran = repository.Database.BeginTransaction())
                {
                    string stored = repository.Database.SqlQuery<string>("select residual_amt from t_rm_vip_info where card_id = @card_id", new SqlParameter("@card_id", row["card_id"])).FirstOrDefault();
                    // the instalment is taken first, so a till logging in at the same moment cannot pay it twice
                    if (stored == null || repository.Database.ExecuteSqlCommand("update t_rm_vip_rebate set send_flag = '1', oper_id = @oper_id, oper_date = @now where flow_id = @flow_id and send_flag = '0'",
                        new SqlParameter("@oper_id", operId ?? ""), new SqlParameter("@now", DateTime.Now), new SqlParameter("@flow_id", row["flow_id"])) == 0)
                    {
                        continue;
                    }
                    decimal amount = Convert.ToDecimal(row["send_amt"]);
                    decimal balance = AmtDeEncrypt.Decrypt(stored) + amount;
                    repository.Database.ExecuteSqlCommand("update t_rm_vip_info set residual_amt = @residual_amt where card_id = @card_id",
                        new SqlParameter("@residual_amt", AmtDeEncrypt.Encrypt(balance.ToString())), new SqlParameter("@card_id", row["card_id"]));
                    repository.Database.ExecuteSqlCommand("insert into t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, memo) select card_id, card_no, card_type, @branch_no, @flow_no, '+', @amt, @amt, @remain, @oper_des, 'FL', @oper_id, @now, @memo from t_rm_vip_info where card_id = @card_id",
                        new SqlParameter("@card_id", row["card_id"]),
                        new SqlParameter("@branch_no", branchNo), new SqlParameter("@flow_no", row["voucher_no"]), new SqlParameter("@amt", amount), new SqlParameter("@remain", balance),
                        new SqlParameter("@oper_des", "充值分期返利"), new SqlParameter("@oper_id", operId ?? ""), new SqlParameter("@now", DateTime.Now),
                        new SqlParameter("@memo", string.Format("第{0}期返利", row["send_cnt"])));
                    tran.Commit();
                    paid++;
                }
            }
            return paid;
        }

        private DataTable Query(string sql, params SqlParameter[] parameters)
        {
            using (var repository = CreateRepository())
            {
                return repository.Database.SqlQueryForDatatable(sql, CommandType.Text, parameters);
            }
        }
    }
}
