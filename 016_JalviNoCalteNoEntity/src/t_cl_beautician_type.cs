using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 美容师类型表
    /// </summary>
    public class t_cl_beautician_type :BaseEntity
    {
        /// <summary>
        /// 美容师类型编号
        /// </summary>
        [Key]
        public string type_no { get; set; }

        /// <summary>
        /// 美容师类型名称
        /// </summary>
        public string type_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
