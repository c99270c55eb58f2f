/*
 * Purchase-receipt item query by class: the service hands PurchaseItemReportAppService the sheet
 * type "PI" and the key "class", and each row adds item_clsno and item_clsname to the
 * PurchaseItemRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购商品查询报表行 (按类别)
    /// </summary>
    public partial class RptPurchaseItemQueryClassDTO : PurchaseItemRowDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
    }

    /// <summary>
    /// 采购商品查询报表服务 (按类别)
    /// </summary>
    public partial class RptPurchaseItemQueryClassAppService : PurchaseItemReportAppService<RptPurchaseItemQueryClassDTO>
    {
        public RptPurchaseItemQueryClassAppService()
            : base("PI", "class")
        {
        }
    }
}
