using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 活动商品套餐组档案表
    /// </summary>
    public class t_bd_tv_show_group : BaseEntity
    {
        /// <summary>
        /// 套餐组编码
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal group_id { get; set; }

        /// <summary>
        /// 退单组描述
        /// </summary>
        public string group_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string group_picture { get; set; }
    }
}
