/*
 * Records, for each product and form code, a date, a hit count and an upload flag for screen
 * function use.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 界面功能操作记录
    ///</summary>
    public class t_sys_posfuncoper_record : BaseEntity
    {
        public string product_id
        {
            get;set;
        }

        public string frm_code
        {
            get;set;
        }

        public DateTime oper_date
        {
            get;set;
        }

        /// <summary>
        /// hit_count is a non-nullable int, so an unset row counts 0; oper_date likewise defaults
        /// to DateTime.MinValue.
        /// </summary>
        public int hit_count
        {
            get;set;
        }

        public string up_flag
        {
            get;set;
        }

    }
}
