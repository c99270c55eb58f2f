/*
 * Holds a marketing group: names, description, type, last modify time and user, memo, four text
 * fields (prologue, inquiry, guide, return_call) and an is_enable string, under a
 * database-generated flow_id.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 营销分组条件主表
    ///</summary>
    public class t_vip_marketing_group_master : BaseEntity
    {
        /// <summary>
        /// Identity decimal key. The detail and vip rows store a decimal group_no of the same type.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;set;
        }

        public string group_name
        {
            get;set;
        }

        public string english_name
        {
            get;set;
        }

        public string brief_desc
        {
            get;set;
        }

        public string group_type
        {
            get;set;
        }

        public DateTime? modify_date
        {
            get;set;
        }

        public string modify_id
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

        public string prologue
        {
            get;set;
        }

        public string inquiry
        {
            get;set;
        }

        public string guide
        {
            get;set;
        }

        public string return_call
        {
            get;set;
        }

        /// <summary>
        /// is_enable is a string, not bool, so the value meaning enabled is whatever the writers
        /// store.
        /// </summary>
        public string is_enable
        {
            get;set;
        }

    }
}
