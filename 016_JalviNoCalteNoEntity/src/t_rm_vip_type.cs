using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_type 会员等级
    /// </summary>
    public class t_rm_vip_type : BaseEntity
    {
        /// <summary>
        /// 等级编号
        /// </summary>
        [Key]
        public string type_id { get; set; }

        /// <summary>
        /// 储值标志（1=可储值）
        /// </summary>
        public string saving_flag { get; set; }

        /// <summary>
        /// 适用区域（ALL=全部）
        /// </summary>
        public string branch_clsno { get; set; }
    }
}
