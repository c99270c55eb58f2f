/*
 * Holds a birthday gift plan header: name, memo, nullable validity dates and member type, then
 * three chk_ string fields, two of them beside the decimal send_amt and send_acc values. It also
 * stores approval, operator, confirm and stop stamps. Coupon rows in t_vip_bd_plan_cert share its
 * plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 生日赠送主表
    ///</summary>
    public class t_vip_bd_plan_master : BaseEntity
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
        /// chk_amt, chk_acc and chk_cert are strings, not bool, so the value that switches each one
        /// on is decided by the code that fills them.
        /// </summary>
        public string chk_amt
        {
            get;set;
        }

        public decimal? send_amt
        {
            get;set;
        }

        public string chk_acc
        {
            get;set;
        }

        public decimal? send_acc
        {
            get;set;
        }

        public string chk_cert
        {
            get;set;
        }

        /// <summary>
        /// approve_flag is a plain string here, while t_vip_bs_plan_master uses the approve_flag
        /// type.
        /// </summary>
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

    }
}
