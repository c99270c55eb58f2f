using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseROItemQueryItem 报表行
    /// </summary>
    public partial class RptPurchaseROItemQueryItemDTO
    {

    }

    /// <summary>
    /// RptPurchaseROItemQueryItem 报表服务
    /// </summary>
    public partial class RptPurchaseROItemQueryItemAppService : BaseReportAppService<RptPurchaseROItemQueryItemDTO>
    {

    }
}
