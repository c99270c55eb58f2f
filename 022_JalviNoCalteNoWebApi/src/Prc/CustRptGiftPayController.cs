/*
 * Connects the base report controller to a CustRptGiftPayAppService and adds no request handling
 * of its own, so every endpoint behaves as the base defines.
 */
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Prc;
using JalviNo.CalteNo.PublicComponent;
using System.Web;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Prc
{
    /// <summary>
    /// 礼品券消费统计
    /// </summary>
    public class CustRptGiftPayController : BaseReportController<CustRptGiftPayDTO>
    {
        public CustRptGiftPayController() : base(new CustRptGiftPayAppService())
        {
        }
    }
}
