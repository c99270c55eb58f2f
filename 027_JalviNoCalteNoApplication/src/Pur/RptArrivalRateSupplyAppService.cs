using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptArrivalRateSupply 报表行
    /// </summary>
    public partial class RptArrivalRateSupplyDTO
    {

    }

    /// <summary>
    /// RptArrivalRateSupply 报表服务
    /// </summary>
    public partial class RptArrivalRateSupplyAppService : BaseReportAppService<RptArrivalRateSupplyDTO>
    {

    }
}
