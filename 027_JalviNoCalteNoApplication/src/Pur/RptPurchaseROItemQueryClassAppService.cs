/*
 * Purchase-return item query by class: it uses the same PurchaseItemReportAppService and
 * PurchaseItemRowDTO as the PI queries, but with the sheet type "RO" and the key "class", adding
 * item_clsno and item_clsname.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购退货商品查询报表行 (按类别)
    /// </summary>
    public partial class RptPurchaseROItemQueryClassDTO : PurchaseItemRowDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
    }

    /// <summary>
    /// 采购退货商品查询报表服务 (按类别)
    /// </summary>
    public partial class RptPurchaseROItemQueryClassAppService : PurchaseItemReportAppService<RptPurchaseROItemQueryClassDTO>
    {
        public RptPurchaseROItemQueryClassAppService()
            : base("RO", "class")
        {
        }
    }
}
