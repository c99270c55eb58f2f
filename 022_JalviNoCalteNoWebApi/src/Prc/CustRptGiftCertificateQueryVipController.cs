/*
 * Connects the base report controller to a CustRptGiftCertificateQueryVipAppService. Unlike the
 * query-all controller, it adds no request fields before delegating.
 */
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Prc;
using JalviNo.CalteNo.PublicComponent;
using System.Web;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Prc
{
    public class CustRptGiftCertificateQueryVipController : BaseReportController<CustRptGiftCertificateQueryVipDTO>
    {
        public CustRptGiftCertificateQueryVipController() : base(new CustRptGiftCertificateQueryVipAppService())
        {
        }
    }
}
