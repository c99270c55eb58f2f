/*
 * Line of an sg sheet with send_amt, send_num, a check flag and check item number, pay_rate and
 * memo, keyed by an ID the database fills in on insert.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_sg_sheet_detail_spesav: BaseEntity
    {
        [Key]
        [Precision(14, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public decimal ID { get; set; }
        public string sheet_no { get; set; }
        public decimal send_amt { get; set; }
        public int send_num { get; set; }
        public string check_flag { get; set; }
        public string check_item_no { get; set; }
        /// <summary>
        /// A non-nullable decimal, so it reads as 0 until set.
        /// </summary>
        public decimal pay_rate { get; set; }
        public string memo { get; set; }
    }
}
