using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// CustRptGiftPay 报表行
    /// </summary>
    public partial class CustRptGiftPayDTO
    {

    }

    /// <summary>
    /// CustRptGiftPay 报表服务
    /// </summary>
    public partial class CustRptGiftPayAppService : BaseReportAppService<CustRptGiftPayDTO>
    {

    }
}
