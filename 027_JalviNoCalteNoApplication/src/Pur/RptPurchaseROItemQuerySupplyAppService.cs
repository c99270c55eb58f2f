/*
 * Purchase-return item query by supplier: it uses the same PurchaseItemReportAppService and
 * PurchaseItemRowDTO as the PI queries, but with the sheet type "RO" and the key "supply", adding
 * supcust_no and sup_name.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购退货商品查询报表行 (按供应商)
    /// </summary>
    public partial class RptPurchaseROItemQuerySupplyDTO : PurchaseItemRowDTO
    {
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
    }

    /// <summary>
    /// 采购退货商品查询报表服务 (按供应商)
    /// </summary>
    public partial class RptPurchaseROItemQuerySupplyAppService : PurchaseItemReportAppService<RptPurchaseROItemQuerySupplyDTO>
    {
        public RptPurchaseROItemQuerySupplyAppService()
            : base("RO", "supply")
        {
        }
    }
}
