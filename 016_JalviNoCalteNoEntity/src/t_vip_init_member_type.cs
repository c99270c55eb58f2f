/*
 * Stores, for each branch, a member type id with a memo, operator and time.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 促销前会员类型表
    ///</summary>
    public class t_vip_init_member_type : BaseEntity
    {
        public string branch_no
        {
            get;set;
        }

        public string type_id
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

        /// <summary>
        /// Non-nullable, so an unset oper_date is DateTime.MinValue.
        /// </summary>
        public DateTime oper_date
        {
            get;set;
        }

    }
}
