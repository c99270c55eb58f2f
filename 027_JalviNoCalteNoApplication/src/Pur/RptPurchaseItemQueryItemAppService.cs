using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQueryItem 报表行
    /// </summary>
    public partial class RptPurchaseItemQueryItemDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQueryItem 报表服务
    /// </summary>
    public partial class RptPurchaseItemQueryItemAppService : BaseReportAppService<RptPurchaseItemQueryItemDTO>
    {

    }
}
