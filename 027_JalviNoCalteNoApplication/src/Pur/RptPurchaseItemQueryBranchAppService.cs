using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQueryBranch 报表行
    /// </summary>
    public partial class RptPurchaseItemQueryBranchDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQueryBranch 报表服务
    /// </summary>
    public partial class RptPurchaseItemQueryBranchAppService : BaseReportAppService<RptPurchaseItemQueryBranchDTO>
    {

    }
}
