using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 销售员扣减明细表
    /// </summary>
    public class t_vip_saleman_deduct_detail : BaseEntity
    {
        /// <summary>
        /// 自增序号
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 方案标记
        /// </summary>
        public string flag { get; set; }

        /// <summary>
        /// 销售员或品牌编号
        /// </summary>
        public string sale_id { get; set; }

        /// <summary>
        /// 扣点编号
        /// </summary>
        public string deduct_no { get; set; }

        /// <summary>
        /// 起始结率
        /// </summary>
        [Precision(16, 4)]
        public decimal? start_goal { get; set; }

        /// <summary>
        /// 截止结率
        /// </summary>
        [Precision(16, 4)]
        public decimal? end_goal { get; set; }

        /// <summary>
        /// 扣减比例
        /// </summary>
        [Precision(16, 4)]
        public decimal? deduct_rate { get; set; }
    }
}
