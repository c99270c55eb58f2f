/*
 * Purchase-return item query by item: it uses the same PurchaseItemReportAppService and
 * PurchaseItemRowDTO as the PI queries, but with the sheet type "RO" and the key "item", adding
 * the item number, name and unit_no.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购退货商品查询报表行 (按商品)
    /// </summary>
    public partial class RptPurchaseROItemQueryItemDTO : PurchaseItemRowDTO
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
    }

    /// <summary>
    /// 采购退货商品查询报表服务 (按商品)
    /// </summary>
    public partial class RptPurchaseROItemQueryItemAppService : PurchaseItemReportAppService<RptPurchaseROItemQueryItemDTO>
    {
        public RptPurchaseROItemQueryItemAppService()
            : base("RO", "item")
        {
        }
    }
}
