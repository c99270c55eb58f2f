/*
 * Builds the salesman commission summary of member sales, one row per salesman with number and
 * name. Each row carries quantity, money, cost and profit, plus a commission sum. The service only
 * chooses the "saleman" grouping and turns the commission column on.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (营业员提成汇总)
    /// </summary>
    public partial class RptVipPlusSaleManPercentageSumDTO : VipSaleRowDTO
    {
        public string sale_man { get; set; }
        public string sale_name { get; set; }

        /// <summary>提成金额 (销售金额 × 营业员提成率)</summary>
        public decimal? percentage_amt { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (营业员提成汇总)
    /// </summary>
    public partial class RptVipPlusSaleManPercentageSumAppService : VipSaleReportAppService<RptVipPlusSaleManPercentageSumDTO>
    {
        /// <summary>
        /// true makes VipReportSql.Sales add percentage_amt, the sale money times the salesman's
        /// return_rate taken as a percent.
        /// </summary>
        public RptVipPlusSaleManPercentageSumAppService()
            : base("saleman", true)
        {
        }
    }
}
