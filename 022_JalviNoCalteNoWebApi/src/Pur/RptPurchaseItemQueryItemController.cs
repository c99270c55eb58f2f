/*
 * Exposes a report endpoint over BaseReportController typed on RptPurchaseItemQueryItemDTO. The
 * parameterless constructor chains to the constructor that takes an app service, so a caller can
 * also supply its own RptPurchaseItemQueryItemAppService instance.
 */
using JalviNo.CalteNo.Application.Pur;
using System.Net.Http;
using System.Web.Http;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core.NHibernateMapping;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.WebApi.Pur
{
    public class RptPurchaseItemQueryItemController : BaseReportController<RptPurchaseItemQueryItemDTO>
    {
        public RptPurchaseItemQueryItemController() : this(new RptPurchaseItemQueryItemAppService())
        {

        }

        public RptPurchaseItemQueryItemController(RptPurchaseItemQueryItemAppService appService)
            : base(appService) {
            
        }
    }
}
