using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 消费送礼计划设置
    /// </summary>
    public class t_vip_consume_plan_master:BaseEntity 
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
        /// 优先级
        /// </summary>
        public int plan_priority { get; set; }
        /// <summary>
        /// 计算方法
        /// </summary>
        public string calc_flag { get; set; }
        /// <summary>
        /// 计算天数
        /// </summary>
        public int calc_days { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? begin_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? end_date { get; set; }
        /// <summary>
        /// 消费类型
        /// </summary>
        public string consume_type { get; set; }
        /// <summary>
        /// 会员类型
        /// </summary>
        public string vip_type { get; set; }
        /// <summary>
        /// 分店范围
        /// </summary>
        public string branch_list { get; set; }
        /// <summary>
        /// 审核标志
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
