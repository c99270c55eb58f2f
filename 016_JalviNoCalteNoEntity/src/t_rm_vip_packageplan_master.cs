using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
     /// <summary>
    /// t_rm_vip_packageplan_master实体类
    /// </summary>
    public class t_rm_vip_packageplan_master : BaseEntity
    {
        #region Model
        /// <summary>
        /// Package plan header; numeric ranges bound by count and by amount.
        /// </summary>
        public t_rm_vip_packageplan_master() { }
        /// <summary>
        /// 方案编号
        /// </summary>		
        public string package_planno { get; set; }

        /// <summary>
        /// 套餐名称
        /// </summary>		
        public string plan_name { get; set; }

        /// <summary>
        /// 次数区间开始
        /// </summary>		
        [Precision(16, 2)]
        public decimal? num_start { get; set; }

        /// <summary>
        /// 次数区间结束
        /// </summary>		
       [Precision(16, 2)]
        public decimal? num_end { get; set; }

        /// <summary>
        /// 金额区间开始
        /// </summary>		
        [Precision(16, 4)]
        public decimal? amt_start { get; set; }

        /// <summary>
        /// 金额区间结束
        /// </summary>		
        [Precision(16, 4)]
        public decimal? amt_end { get; set; }

        /// <summary>
        /// 方案原价
        /// </summary>
        [Precision(16, 4)]
        public decimal consum_amt { get; set; }
        /// <summary>
        /// 方案售价
        /// </summary>
        [Precision(16, 4)]
        public decimal sale_amt { get; set; }

        /// <summary>
        /// 个别化编号
        /// </summary>		
        public string branch_no { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        /// <summary>
        /// 审核标志（0-未审核，1-已审核）
        /// </summary>		
        public string approve_flag { get; set; }

        /// <summary>
        /// 折扣率
        /// </summary>		
        [Precision(16, 2)]
        public decimal rate { get; set; }
        /// <summary>
        /// 开卡日期
        /// </summary>		
        public DateTime oper_date { get; set; }
        /// <summary>
        /// 建档人
        /// </summary>		
        public string oper_id { get; set; }
        /// <summary>
        /// 审核日期
        /// </summary>		
        public DateTime? approve_date { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>		
        public string approve_id { get; set; }
        /// <summary>
        /// 终止日期
        /// </summary>		
        public DateTime? stop_date { get; set; }
        /// <summary>
        /// 终止人
        /// </summary>		
        public string stop_id { get; set; }
        /// <summary>
        /// oper_lastid and oper_lastdate record the last change, separate from the creator fields.
        /// </summary>
        public string contract_flowno { get; set; }
        public string oper_lastid { get; set; }
        public DateTime? oper_lastdate { get; set; }
        #endregion Model

    }
}
