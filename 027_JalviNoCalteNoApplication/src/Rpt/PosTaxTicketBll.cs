using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rpt
{
    /// <summary>
    /// 税票打印设置
    /// </summary>
    public partial class TaxTicketSetDTO
    {

    }

    /// <summary>
    /// POS 税票
    /// </summary>
    public partial class PosTaxTicketBll : BaseAppService
    {

    }
}
