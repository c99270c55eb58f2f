using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Plan header for top-up gift plans. Its fields match the consume plan header except that
    /// save_type takes the place of consume_type, so a change to one header usually belongs in the
    /// other too.
    /// </summary>
    public class t_vip_save_plan_master : BaseEntity
    {
        /// <summary>
        ///计划编号 
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        ///计划名称 
        /// </summary>
        public string plan_name { get; set; }

        /// <summary>
        ///计划说明 
        /// </summary>
        public string plan_memo { get; set; }

        /// <summary>
        ///优先级 
        /// </summary>
        public int plan_priority { get; set; }

        /// <summary>
        ///计算方法 
        /// </summary>
        public string calc_flag { get; set; }

        /// <summary>
        ///计算天数 
        /// </summary>
        public int calc_days { get; set; }

        /// <summary>
        ///开始日期 
        /// </summary>
        public DateTime? begin_date { get; set; }

        /// <summary>
        ///结束日期 
        /// </summary>
        public DateTime? end_date { get; set; }

        /// <summary>
        ///储值类型 
        /// </summary>
        public string save_type { get; set; }

        /// <summary>
        ///会员类型 
        /// </summary>
        public string vip_type { get; set; }

        /// <summary>
        ///分店范围 
        /// </summary>
        public string branch_list { get; set; }

        /// <summary>
        ///审核标志 
        /// </summary>
        public string approve_flag { get; set; }

        /// <summary>
        ///操作日期 
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        ///操作人 
        /// </summary>
        public string oper_man { get; set; }

        /// <summary>
        ///确认日期 
        /// </summary>
        public DateTime? confirm_date { get; set; }

        /// <summary>
        ///确认人 
        /// </summary>
        public string confirm_man { get; set; }

        /// <summary>
        ///停止日期 
        /// </summary>
        public DateTime? stop_date { get; set; }

        /// <summary>
        ///停止人 
        /// </summary>
        public string stop_man { get; set; }
    }
}
