using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRateItem 报表行
    /// </summary>
    public partial class RptArrivalRateItemDTO
    {

    }

    /// <summary>
    /// RptArrivalRateItem 报表服务
    /// </summary>
    public partial class RptArrivalRateItemAppService : BaseReportAppService<RptArrivalRateItemDTO>
    {

    }
}
