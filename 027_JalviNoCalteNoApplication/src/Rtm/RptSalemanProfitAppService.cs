/*
 * Builds the salesman profit report. BuildSql sets the shared sale filters, turns each sale line
 * into signed quantity, money and cost, and groups the lines per salesman with sums. The row then
 * derives profit as money minus cost. It also derives the rate as profit per hundred of money,
 * rounded to two places and null when money is zero or missing; money 200 and cost 150 give 50 and
 * 25.00.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 营业员毛利报表行: each salesman's sales, cost and profit; returns (sell_way B) count negative.
    /// </summary>
    public partial class RptSalemanProfitDTO
    {
        public string sale_man { get; set; }
        public string sale_name { get; set; }
        public decimal? sale_qnty { get; set; }
        public decimal? sale_money { get; set; }
        public decimal? cost_amt { get; set; }

        /// <summary>毛利</summary>
        public decimal? profit_amt { get { return (sale_money ?? 0) - (cost_amt ?? 0); } }

        /// <summary>毛利率 %</summary>
        public decimal? profit_rate { get { return (sale_money ?? 0) == 0 ? (decimal?)null : Math.Round(((sale_money ?? 0) - (cost_amt ?? 0)) * 100 / sale_money.Value, 2); } }
    }

    /// <summary>
    /// 营业员毛利报表服务
    /// </summary>
    public partial class RptSalemanProfitAppService : SqlReportAppService<RptSalemanProfitDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // Must run before f.Where is read below, so the conditions it sets on f are in the
            // text.
            RtmReportSql.SaleFilters(f, grantBranches);
            // Return lines (sell_way B) count negative: returning 2 sold for 10 at cost 3 gives
            // -2, -10 and cost -6, which take them off the salesman's totals.
            string sign = "case when f.sell_way = 'B' then -1 else 1 end";
            // Missing quantity, money or cost price count as 0, so such a line adds nothing to
            // that column instead of making the sum null.
            string source = "select f.sale_man, " + sign + " * isnull(f.sale_qnty, 0) sale_qnty, " + sign + " * isnull(f.sale_money, 0) sale_money,"
                + " " + sign + " * isnull(f.sale_qnty, 0) * isnull(f.cost_price, 0) cost_amt"
                + " from t_rm_saleflow f where 1 = 1" + f.Where;
            return ReportGrouping.Grouped(source, "saleman", "sum(o.sale_qnty) sale_qnty, sum(o.sale_money) sale_money, sum(o.cost_amt) cost_amt");
        }
    }
}
