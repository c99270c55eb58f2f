/*
 * Connects RptSaleBaseFlagItemSnAppService to the shared report base controller, which is typed on
 * RptSaleBaseFlagItemSnDTO rows.
 */
using JalviNo.CalteNo.Application.Rtm;

namespace JalviNo.CalteNo.WebApi.Rtm
{
    public class RptSaleBaseFlagItemSnController: BaseReportController<RptSaleBaseFlagItemSnDTO>
    {
        public RptSaleBaseFlagItemSnController() : base(new RptSaleBaseFlagItemSnAppService())
        {

        }
    }
}
