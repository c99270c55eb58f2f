/*
 * Holds a marketing gift plan header, marked [Serializable]: name, memo, operator and confirm
 * stamps, a branch flag, approval, plan and send types, a send date window, a single coupon with
 * its count and amount, a find_cond text, stop stamps and send content. Coupon rows in
 * t_vip_mk_plan_cert share its plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 营销赠送计划主表
    ///</summary>
    [Serializable]
    public class t_vip_mk_plan_master : BaseEntity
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

        public DateTime? oper_date
        {
            get;set;
        }

        public string oper_man
        {
            get;set;
        }

        public string branch_flag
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

        public string approve_flag
        {
            get;set;
        }

        public string plan_type
        {
            get;set;
        }

        public string send_type
        {
            get;set;
        }

        public DateTime? send_begin_date
        {
            get;set;
        }

        public DateTime? send_end_date
        {
            get;set;
        }

        /// <summary>
        /// The header has its own cert_code, send_num and send_amt, alongside any
        /// t_vip_mk_plan_cert rows with the same plan_no.
        /// </summary>
        public string cert_code
        {
            get;set;
        }

        public decimal? send_num
        {
            get;set;
        }

        public decimal? send_amt
        {
            get;set;
        }

        /// <summary>
        /// find_cond is free text; nothing here parses or checks it.
        /// </summary>
        public string find_cond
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

        public string send_content
        {
            get;set;
        }

    }
}
