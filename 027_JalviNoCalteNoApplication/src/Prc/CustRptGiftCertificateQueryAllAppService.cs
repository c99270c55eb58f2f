using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// CustRptGiftCertificateQueryAll 报表行
    /// </summary>
    public partial class CustRptGiftCertificateQueryAllDTO
    {

    }

    /// <summary>
    /// CustRptGiftCertificateQueryAll 报表服务
    /// </summary>
    public partial class CustRptGiftCertificateQueryAllAppService : BaseReportAppService<CustRptGiftCertificateQueryAllDTO>
    {

    }
}
