/*
 * Builds the store funds report. Each internal flow row gives the counterpart store, its date and
 * the amounts due and settled, with nulls as zero. FundsFilters limits the rows by date and store,
 * and they are summed per store. The row's balance is due minus settled: 500 due and 320 settled
 * leave 180.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// 门店往来报表行
    /// </summary>
    public partial class RptBranchFundsQueryDTO
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public decimal? should_amt { get; set; }
        public decimal? already_amt { get; set; }

        /// <summary>余额 (应结 - 已结)</summary>
        public decimal? balance_amt { get { return (should_amt ?? 0) - (already_amt ?? 0); } }
    }

    /// <summary>
    /// 门店往来报表服务
    /// </summary>
    public partial class RptBranchFundsQueryAppService : FundsQueryAppService<RptBranchFundsQueryDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // 内部往来流水 (t_fm_internal_flow): supcust_no is the store the flow is with
            FundsFilters(f, grantBranches, "m.oper_date", "m.branch_no");
            // The inner select renames supcust_no to branch_no, so the store filter on m.branch_no
            // matches the counterpart store and f.Where can use the m. columns.
            string source = "select * from (select supcust_no branch_no, oper_date, isnull(should_amt, 0) should_amt, isnull(already_amt, 0) already_amt"
                + " from t_fm_internal_flow) m where 1 = 1" + f.Where;
            return ReportGrouping.Grouped(source, "branch", "sum(o.should_amt) should_amt, sum(o.already_amt) already_amt");
        }
    }
}
