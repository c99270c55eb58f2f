using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleBrand 报表行
    /// </summary>
    public partial class RptVipPlusSaleBrandDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleBrand 报表服务
    /// </summary>
    public partial class RptVipPlusSaleBrandAppService : BaseReportAppService<RptVipPlusSaleBrandDTO>
    {

    }
}
