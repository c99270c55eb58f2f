/*
 * Sets up the member sales report summed by item: the constructor passes item and false to the
 * base service, and the row adds item code, name and unit.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (按商品汇总)
    /// </summary>
    public partial class RptVipPlusSaleItemSumDTO : VipSaleRowDTO
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (按商品汇总)
    /// </summary>
    public partial class RptVipPlusSaleItemSumAppService : VipSaleReportAppService<RptVipPlusSaleItemSumDTO>
    {
        public RptVipPlusSaleItemSumAppService()
            : base("item", false)
        {
        }
    }
}
