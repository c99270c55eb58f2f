using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 批文类型
    /// </summary>
    public class t_bd_licence_type : BaseEntity
    {
        /// <summary>
        /// 类别编码
        /// </summary>
        public string type_no { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string type_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
