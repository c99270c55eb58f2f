using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleClass 报表行
    /// </summary>
    public partial class RptVipPlusSaleClassDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleClass 报表服务
    /// </summary>
    public partial class RptVipPlusSaleClassAppService : BaseReportAppService<RptVipPlusSaleClassDTO>
    {

    }
}
