/*
 * Records task runs of a marketing group: group_no, a member count, an int task time, a task date
 * and a memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员任务组
    ///</summary>
    public class t_vip_marketing_group_vip : BaseEntity
    {
        /// <summary>
        /// Identity key. vip_count and task_time are non-nullable ints, so values left unset are 0,
        /// while task_date stays null.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;set;
        }

        public decimal group_no
        {
            get;set;
        }

        public int vip_count
        {
            get;set;
        }

        public int task_time
        {
            get;set;
        }

        public DateTime? task_date
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
