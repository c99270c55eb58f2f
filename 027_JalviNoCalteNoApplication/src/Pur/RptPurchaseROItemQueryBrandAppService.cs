/*
 * Purchase-return item query by brand: it uses the same PurchaseItemReportAppService and
 * PurchaseItemRowDTO as the PI queries, but with the sheet type "RO" and the key "brand", adding
 * the brand code and name.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购退货商品查询报表行 (按品牌)
    /// </summary>
    public partial class RptPurchaseROItemQueryBrandDTO : PurchaseItemRowDTO
    {
        public string item_brand { get; set; }
        public string item_brandname { get; set; }
    }

    /// <summary>
    /// 采购退货商品查询报表服务 (按品牌)
    /// </summary>
    public partial class RptPurchaseROItemQueryBrandAppService : PurchaseItemReportAppService<RptPurchaseROItemQueryBrandDTO>
    {
        public RptPurchaseROItemQueryBrandAppService()
            : base("RO", "brand")
        {
        }
    }
}
