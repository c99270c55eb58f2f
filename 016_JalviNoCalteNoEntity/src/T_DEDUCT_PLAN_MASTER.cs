/*
 * Header of a deduct plan: its number, name, memo, branch and sale_man, a begin and end date, and
 * who created, confirmed and stopped it and when, plus type and flag strings. Its date properties
 * carry Json.NET converters that control how they are written to and read from JSON.
 */
using Newtonsoft.Json;
using JalviNo.CalteNo.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    public class t_deduct_plan_master:BaseEntity
    {
        public string plan_no { get; set; }
        public string plan_name { get; set; }
        public string plan_memo { get; set; }
        public string oper_branch {get;set;}
        public string sale_man { get; set; }
        /// <summary>
        /// begin_date, end_date, work_date and stop_date use the YMD converter, while oper_date
        /// uses EvmetorDateTimeConverter, so the two groups can serialize in different forms.
        /// </summary>
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime begin_date { get; set; }
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime end_date { get; set; }
        [JsonConverter(typeof(EvmetorDateTimeConverter))]
        public DateTime oper_date { get; set; }
        public string oper_id { get; set; }
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? work_date { get; set; }
        public string confirm_man { get; set; }
        public string range_flag { get; set; }
        public string deduct_type { get; set; }
        public string stop_id { get; set; }
        [JsonConverter(typeof(EvmetorDateTimeYMDConverter))]
        public DateTime? stop_date { get; set; }
        public string approve_flag { get; set; }
        public string exception_flag { get; set; }
        public string not_add { get; set; }
    }
}
