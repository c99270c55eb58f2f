/*
 * Connects RptSalemanProfitAppService to the shared report base controller, which is typed on
 * RptSalemanProfitDTO rows.
 */
using JalviNo.CalteNo.Application.Rtm;

namespace JalviNo.CalteNo.WebApi.Rtm
{
    public class RptSalemanProfitController : BaseReportController<RptSalemanProfitDTO>
    {
        public RptSalemanProfitController() : base(new RptSalemanProfitAppService())
        {
        }
    }
}
