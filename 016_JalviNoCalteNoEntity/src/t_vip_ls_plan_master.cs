/*
 * Holds the header of an exchange-coupon plan: name, memo, nullable dates, member type, a used
 * coupon count, approval, operator, confirm and stop stamps, and a branch flag. Branch, send and
 * statistics coupon rows share its plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 免换券计划主表
    ///</summary>
    public class t_vip_ls_plan_master : BaseEntity
    {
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

        public DateTime? begin_date
        {
            get;set;
        }

        public DateTime? end_date
        {
            get;set;
        }

        public string vip_type
        {
            get;set;
        }

        /// <summary>
        /// usedcert_num is an int?, so a plan can store no count; a value such as 3 is kept as
        /// given, with no check here.
        /// </summary>
        public int? usedcert_num
        {
            get;set;
        }

        public string approve_flag
        {
            get;set;
        }

        public DateTime? oper_date
        {
            get;set;
        }

        public string oper_man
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

        public DateTime? stop_date
        {
            get;set;
        }

        public string stop_man
        {
            get;set;
        }

        /// <summary>
        /// branch_flag is a string that sits beside the t_vip_ls_plan_branch rows sharing this
        /// plan_no.
        /// </summary>
        public string branch_flag
        {
            get;set;
        }

    }
}
