using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 积分兑换金额比率
    /// </summary>
    public class t_rm_vip_rebateset : BaseEntity
    {
        /// <summary>
        /// 会员类型ID
        /// </summary>
        
        public string card_type { get; set; }

        /// <summary>
        /// 返点金额比率
        /// </summary>

        public decimal rebate_rate { get; set; }

        /// <summary>
        /// 积分返点值
        /// </summary>

        public decimal rebate_values { get; set; }

        /// <summary>
        /// 返点方式
        /// </summary>

        public int rebate_type { get; set; }

        /// <summary>
        /// 返点范围
        /// </summary>

        public string rebate_int { get; set; }

        /// <summary>
        /// 备注
        /// </summary>

        public string memo { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>

        public DateTime? modify_date { get; set; }
    }
}
