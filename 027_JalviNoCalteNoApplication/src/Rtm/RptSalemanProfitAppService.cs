using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// RptSalemanProfit 报表行
    /// </summary>
    public partial class RptSalemanProfitDTO
    {

    }

    /// <summary>
    /// RptSalemanProfit 报表服务
    /// </summary>
    public partial class RptSalemanProfitAppService : BaseReportAppService<RptSalemanProfitDTO>
    {

    }
}
