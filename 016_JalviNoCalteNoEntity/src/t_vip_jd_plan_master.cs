/*
 * Holds the header of a holiday greeting plan keyed by plan_no: name, memo, dates, member type,
 * branch, an approval string, stop and confirm stamps, and the creating operator and time.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 节日问候计划主表
    ///</summary>
    public class t_vip_jd_plan_master : BaseEntity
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

        /// <summary>
        /// begin_date, end_date and oper_date are non-nullable, so a row built without them holds
        /// DateTime.MinValue. The confirm and stop dates are nullable and stay null until set.
        /// </summary>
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

        public string branch_no
        {
            get;set;
        }

        public string approve_flag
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
