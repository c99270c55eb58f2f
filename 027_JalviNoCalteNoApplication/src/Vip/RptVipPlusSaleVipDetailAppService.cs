/*
 * Lists member sales per receipt, with card, member name, flow number, sale time and store, under
 * the shared member filters. The service only selects the "vipflow" grouping, without commission.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (按会员明细(每张小票))
    /// </summary>
    public partial class RptVipPlusSaleVipDetailDTO : VipSaleRowDTO
    {
        public string card_id { get; set; }
        public string vip_name { get; set; }
        public string flow_no { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (按会员明细(每张小票))
    /// </summary>
    public partial class RptVipPlusSaleVipDetailAppService : VipSaleReportAppService<RptVipPlusSaleVipDetailDTO>
    {
        /// <summary>
        /// vipflow is the grouping key passed to VipReportSql.Sales; false leaves out the
        /// commission sum.
        /// </summary>
        public RptVipPlusSaleVipDetailAppService()
            : base("vipflow", false)
        {
        }
    }
}
