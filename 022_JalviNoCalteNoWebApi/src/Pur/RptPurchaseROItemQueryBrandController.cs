/*
 * Exposes a report endpoint by passing a new RptPurchaseROItemQueryBrandAppService to
 * BaseReportController, which is typed on RptPurchaseROItemQueryBrandDTO. The class adds no
 * members of its own.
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
    public class RptPurchaseROItemQueryBrandController : BaseReportController<RptPurchaseROItemQueryBrandDTO>
    {
        public RptPurchaseROItemQueryBrandController()
            : base(new RptPurchaseROItemQueryBrandAppService())
        {
 
        }
    }
}
