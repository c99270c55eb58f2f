/*
 * Defines the historic sales flow report's row, a till receipt preview with its lines and
 * payments, and the report's SQL. BuildSql hands the filter and the granted stores to
 * RtmReportSql.SaleLines. That call sets the shared sale conditions on the filter and returns one
 * row per sale line, the same statement the plain sales flow report uses.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 历史销售流水报表行
    /// </summary>
    public partial class RptSaleFlowHisDTO : SaleFlowRowDTO
    {

    }

    /// <summary>
    /// DRP 小票预览: the receipt's head, its lines and its payments.
    /// </summary>
    public partial class PosPreviewDTO
    {
        public string flow_no { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string oper_id { get; set; }
        public string oper_name { get; set; }
        public string sale_man { get; set; }
        public string card_id { get; set; }
        public decimal? sale_qnty { get; set; }
        public decimal? sale_money { get; set; }
        public decimal? pay_amount { get; set; }
        /// <summary>
        /// Lines reuse the report row type, so a preview line carries the same columns as a report
        /// row.
        /// </summary>
        public List<RptSaleFlowHisDTO> items { get; set; }
        public List<PosPreviewPayDTO> pays { get; set; }
    }

    /// <summary>
    /// 小票付款行 (t_rm_payflow)
    /// </summary>
    public partial class PosPreviewPayDTO
    {
        public string pay_way { get; set; }
        public string pay_name { get; set; }
        public decimal? pay_amount { get; set; }
        public string pay_card { get; set; }
    }

    /// <summary>
    /// 历史销售流水报表服务
    /// </summary>
    public partial class RptSaleFlowHisAppService : BaseGroupReportAppService<RptSaleFlowHisDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // SaleLines changes f as well as returning text; the empty string adds no condition of
            // its own.
            return RtmReportSql.SaleLines(f, grantBranches, "");
        }
    }
}
