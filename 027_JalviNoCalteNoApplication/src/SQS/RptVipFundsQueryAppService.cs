using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// RptVipFundsQuery 报表行
    /// </summary>
    public partial class RptVipFundsQueryDTO
    {

    }

    /// <summary>
    /// RptVipFundsQuery 报表服务
    /// </summary>
    public partial class RptVipFundsQueryAppService : FundsQueryAppService<RptVipFundsQueryDTO>
    {

    }
}
