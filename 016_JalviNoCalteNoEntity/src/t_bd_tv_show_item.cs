using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 活动商品套餐关系表
    /// </summary>
    public class t_bd_tv_show_item : BaseEntity
    {
        /// <summary>
        /// 套餐流水号
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal? com_no { get; set; }

        /// <summary>
        /// 套餐组编码
        /// </summary>
        public decimal group_id { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }
    }
}
