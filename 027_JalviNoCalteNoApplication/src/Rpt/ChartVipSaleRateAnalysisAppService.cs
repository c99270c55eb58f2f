using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rpt
{
    /// <summary>
    /// 会员销售占比图表服务
    /// </summary>
    public partial class ChartVipSaleRateAnalysisAppService : BaseAppService
    {

    }
}
