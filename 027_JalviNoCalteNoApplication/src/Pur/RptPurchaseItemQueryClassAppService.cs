using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQueryClass 报表行
    /// </summary>
    public partial class RptPurchaseItemQueryClassDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQueryClass 报表服务
    /// </summary>
    public partial class RptPurchaseItemQueryClassAppService : BaseReportAppService<RptPurchaseItemQueryClassDTO>
    {

    }
}
