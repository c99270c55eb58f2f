/*
 * Holds a push plan's number, name, expression text, memo, operator and non-nullable creation
 * time, under a database-generated flow_id.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 推送计划表
    ///</summary>
    public class t_ts_plan_info : BaseEntity
    {
        /// <summary>
        /// Identity decimal key. Read as precision and scale, (16, 0) means whole numbers up to
        /// 9999999999999999, and the database fills the value on insert.
        /// </summary>
        [Column(Order=0), Key, Precision(16, 0) ]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;set;
        }

        public string ts_plan_no
        {
            get;set;
        }

        public string ts_plan_name
        {
            get;set;
        }

        public string ts_plan_exp
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

        public DateTime oper_date
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
