/*
 * Goods line of an sg sheet: item, send quantity, and validity fields valid_type, begin_date,
 * end_date and date_num, all but the type nullable.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_sg_sheet_detail_goods: BaseEntity
    {
        /// <summary>
        /// Database-generated identity key, read back by Entity Framework after saving.
        /// </summary>
        [Key]
        [Precision(14, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public decimal ID { get; set; }
        public string sheet_no { get; set; }
        public string item_no { get; set; }
        public int send_num { get; set; }
        public string valid_type { get; set; }
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
        public int? date_num { get; set; }
        public string memo { get; set; }
    }
}
