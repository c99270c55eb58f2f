using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师服务关系表
    /// </summary>
    public class t_bd_technician_service : BaseEntity
    {
        /// <summary>
        /// 自增键
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 技师工号
        /// </summary>
        public string technician_no { get; set; }

        /// <summary>
        /// 服务编码
        /// </summary>
        public string service_id { get; set; }
    }
}
