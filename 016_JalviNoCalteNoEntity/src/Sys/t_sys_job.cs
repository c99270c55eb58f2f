using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;
namespace JalviNo.CalteNo.Entity.Sys
{
    /// <summary>
    /// 任务表
    /// </summary>
    public  class t_sys_job:BaseEntity
    {

        /// <summary>
        /// job_id
        /// </summary>
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Key]
        public Decimal flow_id
        {
            // Identity key assigned by the database on insert.
            set;get;
        }


        /// <summary>
        ///Job类型
        /// </summary>
        public String job_type
        {
            set;get;
        }


        /// <summary>
        ///创建日期
        /// </summary>
        public DateTime create_date
        {
            // Non-nullable, so a job built without a date holds DateTime.MinValue.
            set;get;
        }


        /// <summary>
        ///完成日期
        /// </summary>
        public DateTime? complete_date
        {
            // Nullable, unlike create_date, so a job can exist without one.
            set;get;
        }


        /// <summary>
        ///状态
        /// </summary>
        public String job_status
        {
            set;get;
        }


        /// <summary>
        ///失败次数
        /// </summary>
        public int fail_times
        {
            // Non-nullable count; reads 0 on a new object.
            set;get;
        }


        /// <summary>
        ///执行参数
        /// </summary>
        public String arg
        {
            set;get;
        }


        /// <summary>
        ///执行结果
        /// </summary>
        public String msg
        {
            set;get;
        }
    }
}
