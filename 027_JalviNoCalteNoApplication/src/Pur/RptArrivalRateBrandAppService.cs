using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRateBrand 报表行
    /// </summary>
    public partial class RptArrivalRateBrandDTO
    {

    }

    /// <summary>
    /// RptArrivalRateBrand 报表服务
    /// </summary>
    public partial class RptArrivalRateBrandAppService : BaseReportAppService<RptArrivalRateBrandDTO>
    {

    }
}
