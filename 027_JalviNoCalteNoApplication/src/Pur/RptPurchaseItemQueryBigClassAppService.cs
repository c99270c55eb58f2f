using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQueryBigClass 报表行
    /// </summary>
    public partial class RptPurchaseItemQueryBigClassDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQueryBigClass 报表服务
    /// </summary>
    public partial class RptPurchaseItemQueryBigClassAppService : BaseReportAppService<RptPurchaseItemQueryBigClassDTO>
    {

    }
}
