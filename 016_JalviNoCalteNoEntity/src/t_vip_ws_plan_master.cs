using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 抽取送礼计划设置
    /// </summary>
    public class t_vip_ws_plan_master : BaseEntity
    {
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 计划名称 
        /// </summary>
        public string plan_name { get; set; }
        /// <summary>
        /// 计划说明
        /// </summary>
        public string plan_memo { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? begin_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? end_date { get; set; }
        /// <summary>
        /// 抽取方式
        /// </summary>
        public int send_type { get; set; }
        /// <summary>
        /// 会员类型
        /// </summary>
        public string vip_type { get; set; }
        /// <summary>
        /// 储值金额
        /// </summary>
        public string chk_amt { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal? send_amt { get; set; }
        /// <summary>
        /// 送积分
        /// </summary>
        public string chk_acc { get; set; }
        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal? send_acc { get; set; }
        /// <summary>
        /// 送优惠券
        /// </summary>
        public string chk_cert { get; set; }
        /// <summary>
        /// 送储值卡
        /// </summary>
        public string chk_stored { get; set; }
        /// <summary>
        /// 审批标志
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string oper_man { get; set; }
        /// <summary>
        /// 确认日期
        /// </summary>
        public DateTime? confirm_date { get; set; }
        /// <summary>
        /// 确认人
        /// </summary>
        public string confirm_man { get; set; }
        /// <summary>
        /// 停止日期
        /// </summary>
        public DateTime? stop_date { get; set; }
        /// <summary>
        /// 停止人
        /// </summary>
        public string stop_man { get; set; }

    }
}
