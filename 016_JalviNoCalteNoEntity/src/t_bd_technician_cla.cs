using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师排班表
    /// </summary>
    public class t_bd_technician_cla : BaseEntity
    {
        /// <summary>
        /// 流水（自增）
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 技师工号
        /// </summary>
        public string technician_no { get; set; }

        /// <summary>
        /// 排班日期
        /// </summary>
        public DateTime? cla_date { get; set; }

        /// <summary>
        /// 班次单号
        /// </summary>
        public decimal? class_id { get; set; }

        /// <summary>
        /// 班次是星期几
        /// </summary>
        public string cla_week { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        [Timestamp]
        public byte[] time_stamp { get; set; }
    }
}
