/*
 * Data record for wxsf_pay_reward rows, deriving from BaseEntity with no logic; id is the only
 * value-type column that cannot be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// wxsf_pay_reward
    /// </summary>
    public class wxsf_pay_reward:BaseEntity
    {
        public long id { get; set; }

        public string name { get; set; }

        public int? status { get; set; }

        /// <summary>
        /// start_time, end_time and the created and updated times are held as long numbers, while
        /// down_time is a DateTime, so the two kinds must be converted before they are compared.
        /// </summary>
        public long? start_time { get; set; }

        public long? end_time { get; set; }

        public string description { get; set; }

        public int? condition_type { get; set; }

        public string value { get; set; }

        public int? scene { get; set; }

        public string shop_id { get; set; }

        public string shop_name { get; set; }

        public long? created_by { get; set; }

        public long? created_time { get; set; }

        public long? updated_by { get; set; }

        public long? updated_time { get; set; }

        public int? deleted { get; set; }

        public DateTime? down_time { get; set; }

    }
}
