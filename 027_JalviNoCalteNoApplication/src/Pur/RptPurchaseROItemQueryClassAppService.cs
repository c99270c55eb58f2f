using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseROItemQueryClass 报表行
    /// </summary>
    public partial class RptPurchaseROItemQueryClassDTO
    {

    }

    /// <summary>
    /// RptPurchaseROItemQueryClass 报表服务
    /// </summary>
    public partial class RptPurchaseROItemQueryClassAppService : BaseReportAppService<RptPurchaseROItemQueryClassDTO>
    {

    }
}
