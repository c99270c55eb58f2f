/*
 * Purchase analysis per supplier and item. BuildSql turns each approved PI or RO detail line into
 * one row, and ReportGrouping sums these rows under the "supplyitem" key. The DTO then derives the
 * net quantity, the net amount and the return rate from the four sums, counting a missing sum as
 * zero.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购分析报表行: purchases (PI) against returns (RO) of each supplier's items.
    /// </summary>
    public partial class RptPurAnalysisDTO
    {
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public decimal? in_qty { get; set; }
        public decimal? in_amt { get; set; }
        public decimal? ret_qty { get; set; }
        public decimal? ret_amt { get; set; }

        /// <summary>净采购数量</summary>
        public decimal? net_qty { get { return (in_qty ?? 0) - (ret_qty ?? 0); } }

        /// <summary>净采购金额</summary>
        public decimal? net_amt { get { return (in_amt ?? 0) - (ret_amt ?? 0); } }

        /// <summary>退货率 % (退货金额/采购金额)</summary>
        public decimal? ret_rate { get { return ArrivalRateRowDTO.Rate(ret_amt, in_amt); } }
    }

    /// <summary>
    /// 采购分析报表服务
    /// </summary>
    public partial class RptPurAnalysisAppService : SqlReportAppService<RptPurAnalysisDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // Runs before f.Where is read below, so the conditions it puts into f reach the query.
            PurReportSql.SheetFilters(f, grantBranches);
            // A line fills exactly one pair of columns: a PI line with real_qty 10 and sub_amt 50
            // gives in 10/50 and ret 0/0, and an RO line gives the reverse. Missing detail values
            // count as 0.
            string source = "select m.branch_no, m.supcust_no, d.item_no,"
                + " case when m.trans_no = 'PI' then isnull(d.real_qty, 0) else 0 end in_qty,"
                + " case when m.trans_no = 'PI' then isnull(d.sub_amt, 0) else 0 end in_amt,"
                + " case when m.trans_no = 'RO' then isnull(d.real_qty, 0) else 0 end ret_qty,"
                + " case when m.trans_no = 'RO' then isnull(d.sub_amt, 0) else 0 end ret_amt"
                + " from t_pm_sheet_master m join t_pm_sheet_detail d on d.sheet_no = m.sheet_no"
                + " where m.trans_no in ('PI', 'RO') and m.approve_flag = '1'" + f.Where;
            // Sums each group, so an item bought 10 for 50 and returned 2 for 10 reads in 10/50
            // and ret 2/10, giving net_qty 8 and net_amt 40.
            return ReportGrouping.Grouped(source, "supplyitem",
                "sum(o.in_qty) in_qty, sum(o.in_amt) in_amt, sum(o.ret_qty) ret_qty, sum(o.ret_amt) ret_amt");
        }
    }
}
