using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQuerySupply 报表行
    /// </summary>
    public partial class RptPurchaseItemQuerySupplyDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQuerySupply 报表服务
    /// </summary>
    public partial class RptPurchaseItemQuerySupplyAppService : BaseReportAppService<RptPurchaseItemQuerySupplyDTO>
    {

    }
}
