using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRateClass 报表行
    /// </summary>
    public partial class RptArrivalRateClassDTO
    {

    }

    /// <summary>
    /// RptArrivalRateClass 报表服务
    /// </summary>
    public partial class RptArrivalRateClassAppService : BaseReportAppService<RptArrivalRateClassDTO>
    {

    }
}
