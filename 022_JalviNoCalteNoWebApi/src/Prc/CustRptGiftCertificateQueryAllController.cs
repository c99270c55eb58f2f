/*
 * Adds three request fields to the incoming JSON before each base report operation. Grid queries,
 * print data, export and report-sum creation therefore all receive the same VIP and sale settings,
 * read from GlobalContext.Gvar. Each override changes the caller's JObject in place and then hands
 * it to the matching base method.
 */
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Prc;
using JalviNo.CalteNo.PublicComponent;
using System.Web;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Prc
{
    public class CustRptGiftCertificateQueryAllController : BaseReportController<CustRptGiftCertificateQueryAllDTO>
    {
        public CustRptGiftCertificateQueryAllController() : base(new CustRptGiftCertificateQueryAllAppService())
        {
        }

        /// <summary>
        /// The three properties are appended with JObject.Add, which throws if the request already
        /// has a property with the same name, so clients must not send IsVipOnly, sale_flag or
        /// sale_id themselves.
        /// </summary>
        public override GridResponseDTO<CustRptGiftCertificateQueryAllDTO> Query(Newtonsoft.Json.Linq.JObject data)
        {
            //add vipflag
            data.Add(new Newtonsoft.Json.Linq.JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_id", GlobalContext.Gvar.Sale_id));
            return base.Query(data);
        }

        /// <summary>
        /// Adds the same three fields as Query, so print data is built from the same inputs as the
        /// grid query.
        /// </summary>
        public override QueryListResponseDTO<CustRptGiftCertificateQueryAllDTO> QueryPrintData(Newtonsoft.Json.Linq.JObject data)
        {
            //add vipflag
            data.Add(new Newtonsoft.Json.Linq.JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_id", GlobalContext.Gvar.Sale_id));
            return base.QueryPrintData(data);
        }

        public override ExportResponseDTO Export(Newtonsoft.Json.Linq.JObject data)
        {
            //add vipflag
            data.Add(new Newtonsoft.Json.Linq.JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_id", GlobalContext.Gvar.Sale_id));
            return base.Export(data);
        }

        /// <summary>
        /// Adds the fields here too, so the summary is built from the same inputs as Query and
        /// Export.
        /// </summary>
        public override QueryOneResponseDTO<bool> CreateReportSum(Newtonsoft.Json.Linq.JObject data)
        {
            //add vipflag
            data.Add(new Newtonsoft.Json.Linq.JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new Newtonsoft.Json.Linq.JProperty("sale_id", GlobalContext.Gvar.Sale_id));
            return base.CreateReportSum(data);
        }
    }
}
