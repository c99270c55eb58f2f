using System;
using System.Data;
using System.Data.SqlClient;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 促销与支付流水 (POS): the promotion lines a till loads, the payment numbers already booked.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>
        /// 促销明细: the lines of the approved, unstopped promotion plans of the store (its own or listed in
        /// t_rm_plan_branch) that run at some time between t1 and t2; with no period (both unset) all of them.
        /// </summary>
        public DataTable GetPXItemInfo(DateTime t1, DateTime t2, string branchNo)
        {
            bool all = t1 == DateTime.MinValue && t2 == DateTime.MinValue;
            return Query("select d.*, m.rule_no, m.plan_name, m.begin_date, m.end_date, m.week, m.vip_type from t_rm_plan_detail d join t_rm_plan_master m on m.plan_no = d.plan_no"
                + " where m.approve_flag = '1' and m.stop_date is null and (m.oper_branch = @branch_no or exists (select 1 from t_rm_plan_branch b where b.plan_no = m.plan_no and b.branch_no = @branch_no))"
                + (all ? "" : " and m.end_date >= @t1 and m.begin_date <= @t2") + " order by d.plan_no, d.row_id",
                new SqlParameter("@branch_no", branchNo ?? ""), new SqlParameter("@t1", all ? DateTime.Now : t1), new SqlParameter("@t2", all ? DateTime.Now : t2));
        }

        /// <summary>
        /// 支付流水是否已记账: a receipt payment already carries this payment-platform number (t_rm_payflow.pay_card).
        /// </summary>
        public bool IsExistEvmetorPayFlowNo(string value)
        {
            return Query("select 1 from t_rm_payflow where pay_card = @value", new SqlParameter("@value", value ?? "")).Rows.Count > 0;
        }
    }
}
