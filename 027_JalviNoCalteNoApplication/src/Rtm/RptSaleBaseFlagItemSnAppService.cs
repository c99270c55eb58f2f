using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// RptSaleBaseFlagItemSn 报表行
    /// </summary>
    public partial class RptSaleBaseFlagItemSnDTO
    {

    }

    /// <summary>
    /// RptSaleBaseFlagItemSn 报表服务
    /// </summary>
    public partial class RptSaleBaseFlagItemSnAppService : BaseReportAppService<RptSaleBaseFlagItemSnDTO>
    {

    }
}
