using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleItemDetail 报表行
    /// </summary>
    public partial class RptVipPlusSaleItemDetailDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleItemDetail 报表服务
    /// </summary>
    public partial class RptVipPlusSaleItemDetailAppService : BaseReportAppService<RptVipPlusSaleItemDetailDTO>
    {

    }
}
