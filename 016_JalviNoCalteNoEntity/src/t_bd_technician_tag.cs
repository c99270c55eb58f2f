using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师服务标签档案表
    /// </summary>
    public class t_bd_technician_tag : BaseEntity
    {
        /// <summary>
        /// 自增列
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string tag { get; set; }
    }
}
