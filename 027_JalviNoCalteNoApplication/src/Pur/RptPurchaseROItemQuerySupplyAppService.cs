using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseROItemQuerySupply 报表行
    /// </summary>
    public partial class RptPurchaseROItemQuerySupplyDTO
    {

    }

    /// <summary>
    /// RptPurchaseROItemQuerySupply 报表服务
    /// </summary>
    public partial class RptPurchaseROItemQuerySupplyAppService : BaseReportAppService<RptPurchaseROItemQuerySupplyDTO>
    {

    }
}
