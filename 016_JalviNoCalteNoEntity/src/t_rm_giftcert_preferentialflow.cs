/*
 * Records one preferential amount applied against a gift certificate for a card at a branch,
 * together with its flow number and operation time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_rm_giftcert_preferentialflow : BaseEntity
    {
        /// <summary>
        /// Marked as the key and as generated by the database on insert, so a new row's real
        /// flow_id exists only after it is saved.
        /// </summary>
        [Column(Order = 0)]
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        public int flow_id { get; set; }
        public string flow_no { get; set; }
        public string giftcert_no { get; set; }
        public string card_id { get; set; }
        public string branch_no { get; set; }
        public decimal preferential_amt { get; set; }
        public DateTime oper_date { get; set; }
    }
}
