/*
 * Serves the sales-by-product-class report. BaseReportController is built around a new
 * RptVipPlusSaleClassAppService. The four overridden entry points (Query, QueryPrintData, Export
 * and CreateReportSum) each add IsVipOnly, sale_flag and sale_id, read from GlobalContext.Gvar, to
 * the incoming JObject. They then call the matching base method with it.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.VipClub;
using JalviNo.CalteNo.Domain.Booth;
using JalviNo.CalteNo.Domain.Sales;
using JalviNo.CalteNo.Domain.Access;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Parameter;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Entity.Booth;
using JalviNo.CalteNo.Entity.VipClub;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.eShop.FrameWorkLib.Generate;
using JalviNo.CalteNo.WebApi;
using JalviNo.CalteNo.WebApi.DTO;

namespace JalviNo.CalteNo.WebApi.Vip
{
    /// <summary>
    /// 按商品分类统计销售数量
    /// </summary>
    public class RptVipPlusSaleClassController : BaseReportController<RptVipPlusSaleClassDTO>
    {
        /// <summary>
        /// The service is created per controller and handed straight to the base constructor.
        /// </summary>
        public RptVipPlusSaleClassController() : base((new RptVipPlusSaleClassAppService()))
        {
        }
        /// <summary>
        /// 强制添加查询参数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override GridResponseDTO<RptVipPlusSaleClassDTO> Query(JObject data)
        {
            // Add rejects a name already present on the object with an ArgumentException.
            // Client-supplied copies of these keys make the call fail rather than replace the
            // server values.
            data.Add(new JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));//是否仅限会员系统
            data.Add(new JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new JProperty("sale_id", GlobalContext.Gvar.Sale_id));

            // The added properties stay on the caller's object after the base call returns.
            return base.Query(data);
        }

        /// <summary>
        /// The print path takes the same three values, so it is parameterised exactly like Query.
        /// </summary>
        public override QueryListResponseDTO<RptVipPlusSaleClassDTO> QueryPrintData(JObject data)
        {
            data.Add(new JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));//是否仅限会员系统
            data.Add(new JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new JProperty("sale_id", GlobalContext.Gvar.Sale_id));

            return base.QueryPrintData(data);
        }



        /// <summary>
        /// Export adds the values too. A new global parameter has to go into all four overrides to
        /// keep them consistent.
        /// </summary>
        public override ExportResponseDTO Export(JObject data)
        {
            data.Add(new JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));//是否仅限会员系统
            data.Add(new JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new JProperty("sale_id", GlobalContext.Gvar.Sale_id));
            return base.Export(data);
        }

        public override QueryOneResponseDTO<bool> CreateReportSum(JObject data)
        {
            data.Add(new JProperty("IsVipOnly", GlobalContext.Gvar.IsVipOnly));//是否仅限会员系统
            data.Add(new JProperty("sale_flag", GlobalContext.Gvar.Sale_flag));
            data.Add(new JProperty("sale_id", GlobalContext.Gvar.Sale_id));

            return base.CreateReportSum(data);
        }

    }
}
