/*
 * Daily chart of sales and the members' part of them. Query fills in a default date range, adds
 * the branch conditions to a ReportFilter, and runs one grouped SQL over t_rm_saleflow. That SQL
 * yields one DTO per day with the totals and bill counts. A sale counts as a member's when its
 * card_id is not empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rpt
{
    /// <summary>
    /// 会员销售占比图表的一点: one day's sales, and the members' share of them.
    /// </summary>
    public partial class ChartVipSaleRateAnalysisDTO : BaseChartDTO
    {
        /// <summary>
        /// The day as yyyy-mm-dd text, cut from oper_date by the query.
        /// </summary>
        public string sale_date { get; set; }
        public decimal? sale_money { get; set; }
        public decimal? vip_sale_money { get; set; }
        public int bill_count { get; set; }
        public int vip_bill_count { get; set; }

        /// <summary>会员销售占比 %</summary>
        public decimal? vip_rate { get { return (sale_money ?? 0) == 0 ? (decimal?)null : Math.Round((vip_sale_money ?? 0) * 100 / sale_money.Value, 2); } }
    }

    /// <summary>
    /// 会员销售占比图表服务: the sales (t_rm_saleflow, returns negative) of each day of the range
    /// (beginDate..endDate; the last QueryDayRange days when none is given) in the operator's
    /// branches.
    /// </summary>
    public partial class ChartVipSaleRateAnalysisAppService : BaseChartAppService<ChartVipSaleRateAnalysisDTO>
    {
        public override List<ChartVipSaleRateAnalysisDTO> Query(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, DateTime? dayTime)
        {
            ReportFilter f = new ReportFilter(dic);
            // A range is filled in only when no begin date is given. An end date given alone is
            // kept, and the range ends on it.
            if (!f.Date("beginDate", "begin_date").HasValue)
            {
                // With no end date either, the range ends on the day of dayTime, or on today when
                // that is null too.
                DateTime end = (f.Date("endDate", "end_date") ?? dayTime ?? DateTime.Today).Date;
                // A QueryDayRange of 7 gives the six days before the end day plus the end day
                // itself. A range of 0 or less counts as 1, so begin equals end.
                f.Dic["beginDate"] = end.AddDays(1 - Math.Max(QueryDayRange, 1)).ToString("yyyy-MM-dd");
                f.Dic["endDate"] = end.ToString("yyyy-MM-dd");
            }
            f.DateRange("f.oper_date");
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                // The branch number matches as a prefix, so 0001 also takes in 000101.
                f.Add("f.branch_no like @branchNo", "@branchNo", branch + "%");
            }
            f.Branches("f.branch_no", GrantBranchNos(operId, branchNo, isArea, areaNo));
            string key = "convert(varchar(10), f.oper_date, 120)";
            // Rows with sell_way B count negative, both in the total and in the member total.
            string sign = "case when f.sell_way = 'B' then -1 else 1 end";
            // bill_count counts distinct flow numbers. vip_bill_count counts only those with a
            // card, because the case yields null otherwise and count distinct skips nulls.
            string sql = "select " + key + " sale_date,"
                + " sum(" + sign + " * isnull(f.sale_money, 0)) sale_money,"
                + " sum(case when isnull(f.card_id, '') <> '' then " + sign + " * isnull(f.sale_money, 0) else 0 end) vip_sale_money,"
                + " count(distinct f.flow_no) bill_count,"
                + " count(distinct case when isnull(f.card_id, '') <> '' then f.flow_no end) vip_bill_count"
                + " from t_rm_saleflow f where 1 = 1" + f.Where + " group by " + key + " order by " + key;
            return SqlRows<ChartVipSaleRateAnalysisDTO>(sql, f.Params);
        }
    }
}
