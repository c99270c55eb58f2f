using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleItemSum 报表行
    /// </summary>
    public partial class RptVipPlusSaleItemSumDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleItemSum 报表服务
    /// </summary>
    public partial class RptVipPlusSaleItemSumAppService : BaseReportAppService<RptVipPlusSaleItemSumDTO>
    {

    }
}
