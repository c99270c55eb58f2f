using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// RptSupplierFundsQuery 报表行
    /// </summary>
    public partial class RptSupplierFundsQueryDTO
    {

    }

    /// <summary>
    /// RptSupplierFundsQuery 报表服务
    /// </summary>
    public partial class RptSupplierFundsQueryAppService : FundsQueryAppService<RptSupplierFundsQueryDTO>
    {

    }
}
