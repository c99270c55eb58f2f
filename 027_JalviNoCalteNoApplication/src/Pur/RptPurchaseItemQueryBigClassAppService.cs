/*
 * Purchase-receipt item query by big class: the service hands PurchaseItemReportAppService the
 * sheet type "PI" and the key "bigclass", and each row adds item_clsno and item_clsname to
 * PurchaseItemRowDTO. The class report uses the same two fields.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购商品查询报表行 (按大类)
    /// </summary>
    public partial class RptPurchaseItemQueryBigClassDTO : PurchaseItemRowDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
    }

    /// <summary>
    /// 采购商品查询报表服务 (按大类)
    /// </summary>
    public partial class RptPurchaseItemQueryBigClassAppService : PurchaseItemReportAppService<RptPurchaseItemQueryBigClassDTO>
    {
        public RptPurchaseItemQueryBigClassAppService()
            : base("PI", "bigclass")
        {
        }
    }
}
