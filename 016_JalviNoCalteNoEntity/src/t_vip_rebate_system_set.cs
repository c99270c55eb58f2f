using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 系统默认参数存储表
    /// </summary>
    public class t_vip_rebate_system_set : BaseEntity
    {
        /// <summary>
        /// 系统编码
        /// </summary>
        [Key]
        public string sys_var_id { get; set; }

        /// <summary>
        /// 系统名称
        /// </summary>
        public string sys_var_name { get; set; }

        /// <summary>
        /// 系统内容
        /// </summary>
        public string sys_var_value { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 自增流水号
        /// </summary>
        public decimal? flow_id { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }
    }
}
