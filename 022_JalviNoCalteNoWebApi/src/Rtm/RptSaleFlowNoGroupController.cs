/*
 * Connects RptSaleFlowNoGrouptAppService to the shared report base controller, which is typed on
 * RptSaleFlowDTO rows.
 */
using JalviNo.CalteNo.Application.Rtm;

namespace JalviNo.CalteNo.WebApi.Rtm
{
    public class RptSaleFlowNoGroupController : BaseReportController<RptSaleFlowDTO>
    {
        public RptSaleFlowNoGroupController() : base(new RptSaleFlowNoGrouptAppService())
        {

        }
    }
}
