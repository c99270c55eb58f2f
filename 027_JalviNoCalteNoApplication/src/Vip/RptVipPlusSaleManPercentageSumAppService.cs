using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleManPercentageSum 报表行
    /// </summary>
    public partial class RptVipPlusSaleManPercentageSumDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleManPercentageSum 报表服务
    /// </summary>
    public partial class RptVipPlusSaleManPercentageSumAppService : BaseReportAppService<RptVipPlusSaleManPercentageSumDTO>
    {

    }
}
