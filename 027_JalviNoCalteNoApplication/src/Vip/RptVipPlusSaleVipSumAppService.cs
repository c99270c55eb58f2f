using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleVipSum 报表行
    /// </summary>
    public partial class RptVipPlusSaleVipSumDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleVipSum 报表服务
    /// </summary>
    public partial class RptVipPlusSaleVipSumAppService : BaseReportAppService<RptVipPlusSaleVipSumDTO>
    {

    }
}
