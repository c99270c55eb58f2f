/*
 * Holds push settings for a branch and operator under a ts_plan_no: a URL, an expression string, a
 * date range, a time range and a memo, with all dates nullable.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 推送计划参数
    ///</summary>
    public class t_ts_setup : BaseEntity
    {
        /// <summary>
        /// Unlike t_ts_plan_info, this key has no DatabaseGenerated attribute, so nothing here asks
        /// the database to fill flow_id; the value has to be supplied with the row.
        /// </summary>
        [Column(Order=0), Key, Precision(16, 0) ]
        public decimal flow_id
        {
            get;set;
        }

        public string branch_no
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

        public string ts_plan_no
        {
            get;set;
        }

        public string ts_url
        {
            get;set;
        }

        public string ts_exp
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

        public DateTime? begin_time
        {
            get;set;
        }

        public DateTime? end_time
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
