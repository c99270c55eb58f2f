using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;
using Newtonsoft.Json;
namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返利活动主表
    /// </summary>
    public class t_vip_rebate_plan_master : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        [Key]
        public string plan_no { get; set; }

        /// <summary>
        /// 促销方案名称
        /// </summary>
        public string plan_name { get; set; }

        /// <summary>
        /// 适用会员类型用','分离：06,08
        /// </summary>
        public string vip_type { get; set; }

        /// <summary>
        /// 参与返利条件，参考ReplanScene
        /// </summary>
        public string plan_conditions { get; set; }

        /// <summary>
        /// 导购员应返利
        /// </summary>
        public decimal reward_ratio { get; set; }
        
        /// <summary>
        /// 最大返利额
        /// </summary>
        public decimal? max_rebate { get; set; }

        /// <summary>
        /// 审核标志，Draft_Approval,Ok_Aprroval,Cancel_Aprroval,End_Approval
        /// </summary>
        public string approve_flag { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        [JsonConverter(typeof(EvmetorDateTimeConverter))]
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 返利范围
        /// </summary>
        public string plan_limit { get; set; }

        /// <summary>
        /// 活动开始日期
        /// </summary>
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? begin_date { get; set; }

        /// <summary>
        /// 活动结束日期
        /// </summary>
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? end_date { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_man { get; set; }

        /// <summary>
        /// 审核日期
        /// </summary>
         [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? confirm_date { get; set; }

        /// <summary>
        /// 确认人
        /// </summary>
        public string confirm_man { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>
         [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? stop_date { get; set; }

        /// <summary>
        /// 终止人
        /// </summary>
        public string stop_man { get; set; }
        
        /// <summary>
        /// Unlike vip_type, this column has no separator or code format declared, and no attribute
        /// limits its length or requires a value, so Entity Framework maps it as an optional column
        /// and a null is saved as is.
        /// </summary>
        public string vip_group { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 金额范围：0等于QJ，按产品均价：A等于PJ，限定商品：1
        /// </summary>
        public string spec_flag { get; set; }

        /// <summary>
        /// 校验方式（0、进货校验，1、配货校验，2、返货校验）
        /// </summary>
        public string check_flag { get; set; }

        /// <summary>
        /// 校验条件（0、销售金额，1、销售数量）
        /// </summary>
        public string check_items { get; set; }
    }
}
