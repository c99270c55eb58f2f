/*
 * POS update setting per branch, keyed by branch_no alone: memo, nullable up_day, a start and end
 * time, a flag and the operator.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_rm_posupdate_set : BaseEntity
    {
        [Key]
        [Column(Order = 0)]
        public string branch_no { get; set; }

        public string memo { get; set; }

        public int? up_day { get; set; }

        /// <summary>
        /// Strings, not times, so comparing them is by text and needs one shared format.
        /// </summary>
        public string start_time { get; set; }

        public string end_time { get; set; }
        public string up_flag { get; set; }

        public string oper_id { get; set; }
        public DateTime oper_date { get; set; }
    }
}
