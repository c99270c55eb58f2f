/*
 * Sets up the member sales item detail report: the constructor passes vipitem and false to the
 * base service. The row adds receipt number and time, card and member name, and item code, name
 * and unit to the shared member sale columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (商品明细)
    /// </summary>
    public partial class RptVipPlusSaleItemDetailDTO : VipSaleRowDTO
    {
        public string flow_no { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string card_id { get; set; }
        public string vip_name { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (商品明细)
    /// </summary>
    public partial class RptVipPlusSaleItemDetailAppService : VipSaleReportAppService<RptVipPlusSaleItemDetailDTO>
    {
        public RptVipPlusSaleItemDetailAppService()
            : base("vipitem", false)
        {
        }
    }
}
