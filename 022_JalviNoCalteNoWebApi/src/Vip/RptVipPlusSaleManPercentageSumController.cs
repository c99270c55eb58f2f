/*
 * Exposes the salesperson points summary report by passing a new
 * RptVipPlusSaleManPercentageSumAppService to BaseReportController. Nothing is overridden, so
 * requests reach the base without the IsVipOnly, sale_flag and sale_id values the other
 * controllers add.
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
    /// 营业员销售积分统计表(汇总)
    /// </summary>
    public class RptVipPlusSaleManPercentageSumController : BaseReportController<RptVipPlusSaleManPercentageSumDTO>
    {
        /// <summary>
        /// This is the only member; querying, printing and export are inherited unchanged.
        /// </summary>
        public RptVipPlusSaleManPercentageSumController() : base((new RptVipPlusSaleManPercentageSumAppService()))
        {
        }
    }
}
