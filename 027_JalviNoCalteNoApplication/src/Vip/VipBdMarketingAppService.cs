/*
 * Declares the birthday marketing plan row, one field per t_vip_bd_plan_master column, and the
 * service behind it. The service binds this row, the detail row and the entity to
 * BaseInfoAppService. Approve, stop, coupon detail and the oper_id and stop_flag mapping are added
 * in VipMarketing.Members.cs.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 生日营销方案 (t_vip_bd_plan_master)
    /// </summary>
    public partial class VipBdMarketingDTO
    {
        public string plan_no { get; set; }
        public string plan_name { get; set; }
        public string plan_memo { get; set; }
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
        public string vip_type { get; set; }
        public string chk_amt { get; set; }
        public decimal? send_amt { get; set; }
        public string chk_acc { get; set; }
        public decimal? send_acc { get; set; }
        public string chk_cert { get; set; }
        /// <summary>
        /// MarketingPlan.Approve sets this to "1" and refuses a plan that already has it.
        /// </summary>
        public string approve_flag { get; set; }
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// ToDTO copies this into oper_id.
        /// </summary>
        public string oper_man { get; set; }
        public DateTime? confirm_date { get; set; }
        public string confirm_man { get; set; }
        /// <summary>
        /// A value here is what makes a plan stopped; ToDTO turns it into stop_flag "1".
        /// </summary>
        public DateTime? stop_date { get; set; }
        public string stop_man { get; set; }
    }

    /// <summary>
    /// 生日营销方案及明细
    /// </summary>
    public partial class VipBdMarketingDetailDTO
    {

    }

    /// <summary>
    /// 生日营销赠券明细
    /// </summary>
    public partial class VipBdMarketingCertDTO
    {

    }

    /// <summary>
    /// 生日营销服务
    /// </summary>
    public partial class VipBdMarketingAppService : BaseInfoAppService<VipBdMarketingDTO, VipBdMarketingDetailDTO, t_vip_bd_plan_master>
    {

    }
}
