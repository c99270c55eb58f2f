using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 服务项目资料表
    /// </summary>
    public class t_cl_service_info : BaseEntity
    {
        /// <summary>
        /// 服务编码
        /// </summary>
        [Key]
        public string service_no { get; set; }

        /// <summary>
        /// 服务名称
        /// </summary>
        public string service_name { get; set; }

        /// <summary>
        /// 服务类型
        /// </summary>
        public string type_no { get; set; }

        /// <summary>
        /// 服务状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        public string memo { get; set; }
    }
}
