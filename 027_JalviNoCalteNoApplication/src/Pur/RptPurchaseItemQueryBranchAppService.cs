/*
 * Purchase-receipt item query by branch: the service hands PurchaseItemReportAppService the sheet
 * type "PI" and the key "branch", and each row adds branch_no and branch_name to the
 * PurchaseItemRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购商品查询报表行 (按门店)
    /// </summary>
    public partial class RptPurchaseItemQueryBranchDTO : PurchaseItemRowDTO
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
    }

    /// <summary>
    /// 采购商品查询报表服务 (按门店)
    /// </summary>
    public partial class RptPurchaseItemQueryBranchAppService : PurchaseItemReportAppService<RptPurchaseItemQueryBranchDTO>
    {
        public RptPurchaseItemQueryBranchAppService()
            : base("PI", "branch")
        {
        }
    }
}
