using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// RptBranchFundsQuery 报表行
    /// </summary>
    public partial class RptBranchFundsQueryDTO
    {

    }

    /// <summary>
    /// RptBranchFundsQuery 报表服务
    /// </summary>
    public partial class RptBranchFundsQueryAppService : FundsQueryAppService<RptBranchFundsQueryDTO>
    {

    }
}
