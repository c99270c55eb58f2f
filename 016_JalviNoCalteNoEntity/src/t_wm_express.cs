/*
 * Entity holding an express name and number for a sheet number, plus a memo and an optional
 * operation date.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 物流缓存表
    /// </summary>
    public class t_wm_express:BaseEntity
    {
        /// <summary>
        /// Id is a long, unlike the decimal flow_id keys of the other entities here.
        /// </summary>
        public long Id { get; set; }
        public string sheet_no { get; set; }
        public string express_name { get; set; }
        public string express_no { get; set; }
        public string memo { get; set; }
        public DateTime? oper_date { get; set; }
    }
}
