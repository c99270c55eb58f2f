using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseROItemQueryBrand 报表行
    /// </summary>
    public partial class RptPurchaseROItemQueryBrandDTO
    {

    }

    /// <summary>
    /// RptPurchaseROItemQueryBrand 报表服务
    /// </summary>
    public partial class RptPurchaseROItemQueryBrandAppService : BaseReportAppService<RptPurchaseROItemQueryBrandDTO>
    {

    }
}
