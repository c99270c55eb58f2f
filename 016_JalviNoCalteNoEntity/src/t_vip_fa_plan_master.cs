/*
 * Holds the header of a points discount push plan: name, memo, nullable dates, push type and way,
 * member type, approval, operator, confirm and stop stamps, two discount rates and a
 * wx_referrer_first role. Unlike the nullable dates, deduct_rate1 and deduct_rate2 are
 * non-nullable decimals, so a plan saved without them holds 0 rather than null. Rows in
 * t_vip_fa_plan_detail and t_vip_fa_plan_result share its plan_no name.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 积分优惠推送计划任务主表
    ///</summary>
    public class t_vip_fa_plan_master : BaseEntity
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

        /// <summary>
        /// push_type and push_way are strings, so their accepted values are not fixed by this type.
        /// </summary>
        public string push_type
        {
            get;set;
        }

        public string push_way
        {
            get;set;
        }

        public string vip_type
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
        /// 设置具体的优惠额度
        /// </summary>
        public decimal deduct_rate1
        {
            get;set;
        }
        /// <summary>
        /// 设置具体的优惠额度
        /// </summary>
        public decimal deduct_rate2
        {
            get;set;
        }
        /// <summary>
        /// 微转发优先角色
        /// </summary>
        public string wx_referrer_first
        {
            get;set;
        }
    }
}
