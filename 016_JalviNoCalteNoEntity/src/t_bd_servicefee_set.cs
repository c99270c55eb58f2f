/*
 * Service fee setting keyed by fee_no: name, type and value, a start and end date, and a separate
 * valid begin and end pair stored as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_bd_servicefee_set : BaseEntity
    {
        [Key]
        [Column(Order = 0)]
        public string fee_no { get; set; }
        public string fee_name { get; set; }
        public string fee_type { get; set; }
        public decimal fee_val { get; set; }
        /// <summary>
        /// Non-nullable DateTimes: unset values hold DateTime.MinValue rather than null, unlike the
        /// string valid_ pair.
        /// </summary>
        public DateTime start_date { get; set; }
        public DateTime end_date { get; set; }
        public string valid_begin_date { get; set; }
        public string valid_end_date { get; set; }
        public string memo { get; set; }
        public string oper_id { get; set; }
        public DateTime oper_date { get; set; }
    }
}
