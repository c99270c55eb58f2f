/*
 * Holds a baby gift plan header keyed by plan_no: name, memo, non-nullable begin and end dates,
 * member type, a cal_type and approve_flag value, stop and confirm stamps, and the creating
 * operator and time. Time rows in t_vip_bs_plan_time and coupon rows in t_vip_bs_plan_cert share
 * its plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 婴儿赠送主表
    ///</summary>
    public class t_vip_bs_plan_master : BaseEntity
    {
        [Key]
        public string plan_no
        {
            get;set;
        }

        public string plan_name
        {
            get;set;
        }

        public string plan_memo
        {
            get;set;
        }

        public DateTime begin_date
        {
            get;set;
        }

        public DateTime end_date
        {
            get;set;
        }

        public string vip_type
        {
            get;set;
        }

        /// <summary>
        /// The property has the same name as its type; C# allows this and picks the meaning from
        /// context. approve_flag below works the same way.
        /// </summary>
        public cal_type cal_type
        {
            get;set;
        }

        public approve_flag approve_flag
        {
            get;set;
        }

        public DateTime? stop_date
        {
            get;set;
        }

        public string stop_man
        {
            get;set;
        }

        public DateTime? confirm_date
        {
            get;set;
        }

        public string confirm_man
        {
            get;set;
        }

        public string oper_man
        {
            get;set;
        }

        public DateTime oper_date
        {
            get;set;
        }

    }
}
