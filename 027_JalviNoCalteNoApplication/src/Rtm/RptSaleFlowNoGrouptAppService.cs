/*
 * Gives the plain sales flow report its row type and SQL: BuildSql returns the shared line query
 * from RtmReportSql.SaleLines, filtered and ordered by date, receipt and line.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 销售流水报表行
    /// </summary>
    public partial class RptSaleFlowDTO : SaleFlowRowDTO
    {

    }

    /// <summary>
    /// 销售流水(不分组)报表服务
    /// </summary>
    public partial class RptSaleFlowNoGrouptAppService : SqlReportAppService<RptSaleFlowDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            return RtmReportSql.SaleLines(f, grantBranches, "");
        }
    }
}
