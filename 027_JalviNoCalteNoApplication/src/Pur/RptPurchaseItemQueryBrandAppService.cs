using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQueryBrand 报表行
    /// </summary>
    public partial class RptPurchaseItemQueryBrandDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQueryBrand 报表服务
    /// </summary>
    public partial class RptPurchaseItemQueryBrandAppService : BaseReportAppService<RptPurchaseItemQueryBrandDTO>
    {

    }
}
