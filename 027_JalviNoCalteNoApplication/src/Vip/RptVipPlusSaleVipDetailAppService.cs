using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleVipDetail 报表行
    /// </summary>
    public partial class RptVipPlusSaleVipDetailDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleVipDetail 报表服务
    /// </summary>
    public partial class RptVipPlusSaleVipDetailAppService : BaseReportAppService<RptVipPlusSaleVipDetailDTO>
    {

    }
}
