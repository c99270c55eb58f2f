/*
 * Sets up the member sales report by brand: the constructor passes the key brand and false to
 * VipSaleReportAppService, and the row adds brand code and name to the shared member sale columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (按品牌)
    /// </summary>
    public partial class RptVipPlusSaleBrandDTO : VipSaleRowDTO
    {
        public string item_brand { get; set; }
        public string item_brandname { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (按品牌)
    /// </summary>
    public partial class RptVipPlusSaleBrandAppService : VipSaleReportAppService<RptVipPlusSaleBrandDTO>
    {
        public RptVipPlusSaleBrandAppService()
            : base("brand", false)
        {
        }
    }
}
