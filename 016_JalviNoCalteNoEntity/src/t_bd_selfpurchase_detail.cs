using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 自采地头档案明细表
    /// </summary>
    public class t_bd_selfpurchase_detail : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string sp_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        [Key]
        [Column(Order = 1)]
        public string item_no { get; set; }

        /// <summary>
        /// 每筐重量
        /// </summary>
        public decimal? sup_rate { get; set; }
    }
}
