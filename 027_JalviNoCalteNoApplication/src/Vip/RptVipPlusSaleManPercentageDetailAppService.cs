/*
 * Sets up the member sales report of salesman commission lines. The constructor passes salemanitem
 * and true, unlike the brand, class and item reports here, which pass false. The row adds salesman
 * code and name, receipt number and time, item code and name, and the commission amount.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (营业员提成明细)
    /// </summary>
    public partial class RptVipPlusSaleManPercentageDetailDTO : VipSaleRowDTO
    {
        public string sale_man { get; set; }
        public string sale_name { get; set; }
        public string flow_no { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }

        /// <summary>提成金额 (销售金额 × 营业员提成率)</summary>
        public decimal? percentage_amt { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (营业员提成明细)
    /// </summary>
    public partial class RptVipPlusSaleManPercentageDetailAppService : VipSaleReportAppService<RptVipPlusSaleManPercentageDetailDTO>
    {
        public RptVipPlusSaleManPercentageDetailAppService()
            : base("salemanitem", true)
        {
        }
    }
}
