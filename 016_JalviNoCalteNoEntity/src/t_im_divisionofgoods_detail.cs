/*
 * Maps one detail row of the split and combine relationship record: a barcode and item with
 * quantities already split (dy_qty) and combined (bt_qty). It is keyed by flow_id, an identity the
 * database generates with 16 digits and no decimals.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 分割拼箱关系档案详细表
    /// </summary>
    public class t_im_divisionofgoods_detail : BaseEntity
    {
        /// <summary>
        /// 流水
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column(Order = 0)]
        [Precision(16, 0)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 条码号
        /// </summary>
        public string barcode_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// Branch code, stored as a string like the branch_no columns of the other entities.
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 已拆数量
        /// </summary>
        public decimal? dy_qty { get; set; }

        /// <summary>
        /// 已拼数量
        /// </summary>
        public decimal? bt_qty { get; set; }
    }
}
