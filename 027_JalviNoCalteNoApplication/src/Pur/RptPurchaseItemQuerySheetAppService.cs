using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseItemQuerySheet 报表行
    /// </summary>
    public partial class RptPurchaseItemQuerySheetDTO
    {

    }

    /// <summary>
    /// RptPurchaseItemQuerySheet 报表服务
    /// </summary>
    public partial class RptPurchaseItemQuerySheetAppService : BaseReportAppService<RptPurchaseItemQuerySheetDTO>
    {

    }
}
