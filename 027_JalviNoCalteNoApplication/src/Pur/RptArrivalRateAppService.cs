using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRate 报表行
    /// </summary>
    public partial class RptArrivalRateDTO
    {

    }

    /// <summary>
    /// RptArrivalRate 报表服务
    /// </summary>
    public partial class RptArrivalRateAppService : BaseReportAppService<RptArrivalRateDTO>
    {

    }
}
