/*
 * Computes what each cashier should hand in for a sale day by summing the branch's pay flows per
 * cashier and pay way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Rtm.Implement
{
    public partial class JKValidator
    {
        /// <summary>
        /// 收银员应交款项统计: the sale day's pay flows (t_rm_payflow) of each cashier and pay way at the branch
        /// </summary>
        private List<CashierJKModel> GetCashierShouldJKAmt(string branch_no, List<CashierJKModel> cashier, string saleDate)
        {
            // Empty pay ways and empty cashier ids are dropped, so those entries filter nothing
            // in.
            var payWays = cashier.Where(e => e.pay_way != "").Select(e => e.pay_way).ToList();
            var cashierIds = cashier.Where(e => e.cashierId != "").Select(e => e.cashierId).ToList();
            // saleDate must parse as a date, otherwise Parse throws; any time part is ignored by
            // the window.
            var sDate = DateTime.Parse(saleDate);
            // The window runs from midnight of sDate's day up to 23:59:59.997 of that day.
            var eDate = new DateTime(sDate.Year, sDate.Month, sDate.Day, 23, 59, 59, 997);
            // The branch is a trimmed prefix match, so "01" also sums flows of "0101". A cashier
            // with no flows gets no row at all, rather than an amount of zero.
            return _rep.t_rm_payflow.Where(e => e.oper_date >= sDate && e.oper_date <= eDate && e.branch_no.StartsWith(branch_no.Trim())
                    && cashierIds.Contains(e.oper_id) && payWays.Contains(e.pay_way))
                .GroupBy(p => new { p.oper_id, p.pay_way })
                .Select(g => new CashierJKModel
                {
                    branch_no = branch_no,
                    cashierId = g.Key.oper_id,
                    pay_way = g.Key.pay_way,
                    shouldJKAmt = g.Sum(e => e.pay_amount)
                }).ToList();
        }
    }
}
