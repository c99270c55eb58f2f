using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 计算返利表
    /// </summary>
    public class t_vip_rebate_sale_compute : BaseEntity
    {
        /// <summary>
        /// 流水序号
        /// </summary>
        [Key]
        public string flow_id { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 店号
        /// </summary>
        public decimal com_no { get; set; }

        /// <summary>
        /// 导购账号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 返利金额
        /// </summary>
        public decimal rebate_amt { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        public decimal sale_amt { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 品类编号
        /// </summary>
        public string cls_no { get; set; }
        
        /// <summary>
        /// 品牌
        /// </summary>
        public string brand_no { get; set; }

        /// <summary>
        /// 返利状态：State{X,S,M,Q}，X作废，S失效，M无效，Q有效
        /// </summary>
        public string rebate_status { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }

        /// <summary>
        /// 销售时间
        /// </summary>
        public DateTime sale_date { get; set; }
    }
}
