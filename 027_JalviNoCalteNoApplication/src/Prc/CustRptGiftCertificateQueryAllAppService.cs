/*
 * Binds the all-certificates row type to the shared gift certificate report; the constructor
 * passes false, so certificates without a member card are not filtered out.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// 全部礼券查询行
    /// </summary>
    public partial class CustRptGiftCertificateQueryAllDTO : GiftCertificateRowDTO
    {

    }

    /// <summary>
    /// 全部礼券查询服务
    /// </summary>
    public partial class CustRptGiftCertificateQueryAllAppService : GiftCertificateReportAppService<CustRptGiftCertificateQueryAllDTO>
    {
        public CustRptGiftCertificateQueryAllAppService()
            : base(false)
        {
        }
    }
}
