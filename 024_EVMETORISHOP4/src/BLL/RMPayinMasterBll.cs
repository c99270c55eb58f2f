using System;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 收银缴款: what a cashier took on a day.
    /// </summary>
    public class RMPayinMasterBll
    {
        /// <summary>The cashier's takings in the branch on the day (yyyy-MM-dd), of one pay way ("" for all).</summary>
        public decimal GetCasherAmt(string branchNo, string cashierId, string day, string payWay)
        {
            DateTime d = Convert.ToDateTime(day).Date;
            return RmSql.Dec(RmSql.Scalar("select sum(case when sell_way = 'B' then -pay_amount else pay_amount end) from t_rm_payflow where branch_no = @p0 and oper_id = @p1 and oper_date >= @p2 and oper_date < @p3 and (@p4 = '' or pay_way = @p4)",
                branchNo, cashierId, d, d.AddDays(1), payWay ?? ""));
        }
    }
}
