using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleManPercentageDetail 报表行
    /// </summary>
    public partial class RptVipPlusSaleManPercentageDetailDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleManPercentageDetail 报表服务
    /// </summary>
    public partial class RptVipPlusSaleManPercentageDetailAppService : BaseReportAppService<RptVipPlusSaleManPercentageDetailDTO>
    {

    }
}
