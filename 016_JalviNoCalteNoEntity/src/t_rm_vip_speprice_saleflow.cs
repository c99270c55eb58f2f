/*
 * Records one use of a member special price in a sale: the sheet, item and card, the sale flow_no,
 * a quantity and the sale time.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// POS特价扣减使用记录
    ///</summary>
    public class t_rm_vip_speprice_saleflow : BaseEntity
    {
        /// <summary>
        /// Identity key: the database fills flow_id on insert, so a new object can leave it at 0. A
        /// long allows values beyond int's 2,147,483,647.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public long flow_id
        {
            get;set;
        }

        public string sheet_no
        {
            get;set;
        }

        public string item_no
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string flow_no
        {
            get;set;
        }

        public decimal? qty
        {
            get;set;
        }

        public DateTime? sale_date
        {
            get;set;
        }

    }
}
