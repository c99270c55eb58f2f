/*
 * Builds the supplier funds report. Approved purchase receipts fill in_amt, approved returns fill
 * ret_amt and approved payments fill paid_amt; each source row carries one of the three and zeros
 * for the rest. Rows are filtered, kept to suppliers and summed per supplier. The balance is in
 * minus returns minus paid: 1000, 100 and 600 leave 300.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// 供应商往来报表行
    /// </summary>
    public partial class RptSupplierFundsQueryDTO
    {
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
        public decimal? in_amt { get; set; }
        public decimal? ret_amt { get; set; }
        public decimal? paid_amt { get; set; }

        /// <summary>应付余额 (采购 - 退货 - 已付)</summary>
        public decimal? balance_amt { get { return (in_amt ?? 0) - (ret_amt ?? 0) - (paid_amt ?? 0); } }
    }

    /// <summary>
    /// 供应商往来报表服务
    /// </summary>
    public partial class RptSupplierFundsQueryAppService : FundsQueryAppService<RptSupplierFundsQueryDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // approved purchase receipts (PI) and returns (RO) against the approved payments (t_fm_recpay_master)
            FundsFilters(f, grantBranches, "m.oper_date", "m.branch_no");
            f.Equal("m.supcust_no", "@supcustNo", "supplyNo", "supcust_no", "supcustNo");
            // Union all keeps equal rows, so two payments of the same amount on one day both
            // count; the outer where keeps only codes flagged S in t_bd_supcust_info and lets
            // f.Where use the m. columns.
            string source = "select * from ("
                + "select supcust_no, branch_no, oper_date, case when trans_no = 'PI' then isnull(sheet_amt, 0) else 0 end in_amt,"
                + " case when trans_no = 'RO' then isnull(sheet_amt, 0) else 0 end ret_amt, 0 paid_amt"
                + " from t_pm_sheet_master where trans_no in ('PI', 'RO') and approve_flag = '1'"
                + " union all select supcust_no, branch_no, oper_date, 0, 0, isnull(sheet_amt, 0) from t_fm_recpay_master where approve_flag = '1'"
                + ") m where m.supcust_no in (select supcust_no from t_bd_supcust_info where supcust_flag = 'S')" + f.Where;
            return ReportGrouping.Grouped(source, "supply", "sum(o.in_amt) in_amt, sum(o.ret_amt) ret_amt, sum(o.paid_amt) paid_amt");
        }
    }
}
