using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 串码商品销售报表行: a sale line of an item managed by serial number (base_sn_flag = 1), with its serial number.
    /// </summary>
    public partial class RptSaleBaseFlagItemSnDTO : SaleFlowRowDTO
    {
        public string item_sn { get; set; }
    }

    /// <summary>
    /// 串码商品销售报表服务
    /// </summary>
    public partial class RptSaleBaseFlagItemSnAppService : SqlReportAppService<RptSaleBaseFlagItemSnDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            string sn = f.Str("itemSn", "item_sn");
            if (sn != null)
            {
                f.Add("f.item_sn like @itemSn", "@itemSn", "%" + sn + "%");
            }
            return RtmReportSql.SaleLines(f, grantBranches, " and i.base_sn_flag = '1'");
        }
    }
}
