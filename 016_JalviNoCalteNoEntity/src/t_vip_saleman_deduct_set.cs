using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 销售员扣点设置表
    /// </summary>
    public class t_vip_saleman_deduct_set : BaseEntity
    {
        /// <summary>
        /// 主表的ID号
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 方案标记
        /// </summary>
        public string flag { get; set; }

        /// <summary>
        /// 销售员编号或品牌编号
        /// </summary>
        public string sale_id { get; set; }

        /// <summary>
        /// 扣点方式
        /// </summary>
        public string deduct_no { get; set; }

        /// <summary>
        /// 扣点方式
        /// </summary>
        public string deduct_way { get; set; }

        /// <summary>
        /// 启用阶梯方式
        /// </summary>
        public string ladder_flag { get; set; }

        /// <summary>
        /// 启用销售计划扣减
        /// </summary>
        public string saleplan_flag { get; set; }

        /// <summary>
        /// 对应的销率编号
        /// </summary>
        public decimal? saleplan_id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 最小销售额
        /// </summary>
        public decimal? min_sale { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
    }
}
