using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurchaseDetailQuery 报表行
    /// </summary>
    public partial class RptPurchaseDetailQueryDTO
    {

    }

    /// <summary>
    /// RptPurchaseDetailQuery 报表服务
    /// </summary>
    public partial class RptPurchaseDetailQueryAppService : BaseReportAppService<RptPurchaseDetailQueryDTO>
    {

    }
}
