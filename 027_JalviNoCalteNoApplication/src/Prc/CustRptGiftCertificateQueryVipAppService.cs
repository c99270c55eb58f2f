/*
 * Binds the member certificate row type to the shared gift certificate report; the constructor
 * passes true, which adds the condition that each certificate carries a card_id.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// 会员礼券查询行
    /// </summary>
    public partial class CustRptGiftCertificateQueryVipDTO : GiftCertificateRowDTO
    {

    }

    /// <summary>
    /// 会员礼券查询服务
    /// </summary>
    public partial class CustRptGiftCertificateQueryVipAppService : GiftCertificateReportAppService<CustRptGiftCertificateQueryVipDTO>
    {
        public CustRptGiftCertificateQueryVipAppService()
            : base(true)
        {
        }
    }
}
