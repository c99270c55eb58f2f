/*
 * Line of an sg sheet with send_amt, send_num, jf_type, jf_value, lottery_no and memo, keyed by an
 * ID the database generates on insert.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
namespace JalviNo.CalteNo.Entity
{
    public class t_sg_sheet_detail_other: BaseEntity
    {
        [Key]
        [Precision(14, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public decimal ID { get; set; }
        public string sheet_no { get; set; }
        /// <summary>
        /// Non-nullable, like send_num and jf_value, so an unset value reads as 0.
        /// </summary>
        public decimal send_amt { get; set; }
        public int send_num { get; set; }
        public string jf_type { get; set; }
        public decimal jf_value { get; set; }
        public string lottery_no { get; set; }
        public string memo { get; set; }
    }
}
