/*
 * Sums member sales per card with the member's name, under the shared member filters. The service
 * only selects the "vip" grouping, without commission.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (按会员汇总)
    /// </summary>
    public partial class RptVipPlusSaleVipSumDTO : VipSaleRowDTO
    {
        public string card_id { get; set; }
        public string vip_name { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (按会员汇总)
    /// </summary>
    public partial class RptVipPlusSaleVipSumAppService : VipSaleReportAppService<RptVipPlusSaleVipSumDTO>
    {
        public RptVipPlusSaleVipSumAppService()
            : base("vip", false)
        {
        }
    }
}
