/*
 * Builds the member stored-value report from the member module's save lines. A CZ line counts
 * toward save_amt and a TK line toward refund_amt; any other line puts its consum_amt toward
 * spending. Lines are grouped per card with sums.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// 会员储值往来报表行
    /// </summary>
    public partial class RptVipFundsQueryDTO
    {
        public string card_id { get; set; }
        public string vip_name { get; set; }
        public decimal? save_amt { get; set; }
        public decimal? refund_amt { get; set; }
        public decimal? consum_amt { get; set; }
        public decimal? residual_amt { get; set; }
    }

    /// <summary>
    /// 会员储值往来报表服务
    /// </summary>
    public partial class RptVipFundsQueryAppService : FundsQueryAppService<RptVipFundsQueryDTO>
    {
        /// <summary>
        /// Unlike the other funds reports, FundsFilters is not called; f, the granted stores and
        /// branchNo go to VipReportSql.SaveLines instead.
        /// </summary>
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // members' stored-value lines: recharges (CZ), refunds (TK) and spending, with the card's balance
            string source = "select card_id, vip_name, case when oper_type = 'CZ' then real_amt else 0 end save_amt,"
                + " case when oper_type = 'TK' then real_amt else 0 end refund_amt,"
                + " case when oper_type in ('CZ', 'TK') then 0 else consum_amt end consum_amt, residual_amt"
                + " from (" + Vip.VipReportSql.SaveLines(f, grantBranches, branchNo) + ") l";
            // residual_amt is taken with max rather than summed, so a card shows the highest
            // balance among its lines, which need not be the latest one.
            return ReportGrouping.Grouped(source, "vip", "sum(o.save_amt) save_amt, sum(o.refund_amt) refund_amt, sum(o.consum_amt) consum_amt, max(o.residual_amt) residual_amt");
        }
    }
}
