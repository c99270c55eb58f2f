using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRateSheet 报表行
    /// </summary>
    public partial class RptArrivalRateSheetDTO
    {

    }

    /// <summary>
    /// RptArrivalRateSheet 报表服务
    /// </summary>
    public partial class RptArrivalRateSheetAppService : BaseReportAppService<RptArrivalRateSheetDTO>
    {

    }
}
