using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// CustRptGiftCertificateQueryVip 报表行
    /// </summary>
    public partial class CustRptGiftCertificateQueryVipDTO
    {

    }

    /// <summary>
    /// CustRptGiftCertificateQueryVip 报表服务
    /// </summary>
    public partial class CustRptGiftCertificateQueryVipAppService : BaseReportAppService<CustRptGiftCertificateQueryVipDTO>
    {

    }
}
