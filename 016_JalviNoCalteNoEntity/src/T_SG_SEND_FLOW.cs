/*
 * One send record for a card and sheet: item type, send status, voucher number and text, nullable
 * sheet amount, operator, date and memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
    public class t_sg_send_flow : BaseEntity
    {
        /// <summary>
        /// Identity key: the database assigns ID on insert and Entity Framework reads it back after
        /// SaveChanges, so a value set beforehand is not used.
        /// </summary>
        [Key]
        [Precision(14, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order =0)]
        public decimal ID { get; set; }
        public string card_id { get; set; }
        public string sheet_no { get; set; }
        public string item_type { get; set; }
        public string send_status { get; set; }
        public string voucher_no { get; set; }
        public string voucher_desc { get; set; }
        public decimal? sheet_amt { get; set; }
        public string oper_id { get; set; }
        public DateTime? oper_date { get; set; }
        public string memo { get; set; }
    }
}
