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
    /// 消费推荐活动主表
    /// </summary>
    public class t_vip_pj_plan_master : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        [Key]
        public string plan_no { get; set; }

        /// <summary>
        /// 促销名称
        /// </summary>
        public string plan_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string plan_memo { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime begin_date { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 会员类型
        /// </summary>
        public string vip_type { get; set; }

        /// <summary>
        /// 送储蓄金
        /// </summary>
        public bool chk_acc { get; set; }

        /// <summary>
        /// 赠送储蓄金额度
        /// </summary>
        [Precision(16, 4)]
        public decimal send_acc { get; set; }

        /// <summary>
        /// 送返利金
        /// </summary>
        public bool chk_amt { get; set; }

        /// <summary>
        /// 赠送额度
        /// </summary>
        [Precision(16, 4)]
        public decimal send_amt { get; set; }

        /// <summary>
        /// 送代金券
        /// </summary>
        public bool chk_cert { get; set; }

        /// <summary>
        /// 审核标志
        /// </summary>
        public pj_approve_flag approve_flag { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>
        public DateTime? stop_date { get; set; }

        /// <summary>
        /// 终止人
        /// </summary>
        public string stop_man { get; set; }

        /// <summary>
        /// 确认日期
        /// </summary>
        public DateTime? confirm_date { get; set; }

        /// <summary>
        /// 确认人
        /// </summary>
        public string confirm_man { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string oper_man { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
