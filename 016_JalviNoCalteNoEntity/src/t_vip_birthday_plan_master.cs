using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 生日活动促销主表
    /// </summary>
    public class t_vip_birthday_plan_master : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        [Key, Column(Order = 0)]
        public string plan_no { get; set; }

        /// <summary>
        /// 促销方案名称
        /// </summary>
        public string plan_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string plan_memo { get; set; }

        /// <summary>
        /// 送券或商品一账中日期从
        /// </summary>
        public DateTime begin_date { get; set; }

        /// <summary>
        /// 送券或商品一账中日期到
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 送券或商品检核星期显示act-1-3-5
        /// </summary>
        public string weeks { get; set; }

        /// <summary>
        /// 适用会员类型用','分离：06-06,08-08
        /// </summary>
        public string vip_type { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string oper_man { get; set; }

        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime? confirm_date { get; set; }

        /// <summary>
        /// 确认人
        /// </summary>
        public string confirm_man { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>
        public DateTime? stop_date { get; set; }

        /// <summary>
        /// 终止人
        /// </summary>
        public string stop_man { get; set; }

        /// <summary>
        /// 审核标志
        /// </summary>
        public ApprovalStatus approve_flag { get; set; }

        /// <summary>
        /// 活动方式
        /// </summary>
        public PlanType plan_type { get; set; }

        /// <summary>
        /// PLAN_TYPE='03'或'06'时，文本框Text8===√或double
        /// </summary>
        public DayType day_type { get; set; }

        /// <summary>
        /// PLAN_TYPE='03'或'06'时，文本框Text8===√或double
        /// </summary>
        [Precision(16, 4)]
        public decimal discount_value { get; set; }

        /// <summary>
        /// PLAN_TYPE='03'或'06'时，文本框Text8===√或double
        /// </summary>
        [Precision(16, 4)]
        public decimal max_num { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
