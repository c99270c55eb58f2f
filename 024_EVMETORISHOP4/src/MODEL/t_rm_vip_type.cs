/*
 * Extends the shared member-type entity with the discount, amount, limit and flag columns the
 * pages read and write.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_type: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_vip_type : JalviNo.CalteNo.Entity.t_rm_vip_type
    {
        public decimal? acc_amt { get; set; }
        public string acc_flag { get; set; }
        public string card_type { get; set; }
        public decimal? discount { get; set; }
        public string item_flag { get; set; }
        /// <summary>
        /// limit_times is a plain int that reads 0 when unset, while the amounts and discounts are
        /// nullable.
        /// </summary>
        public int limit_times { get; set; }
        public string memo { get; set; }
        public string multiaccamt_flag { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        /// <summary>
        /// price_type is a short, so assigning it from an int expression needs an explicit cast.
        /// </summary>
        public short price_type { get; set; }
        public string quota_type { get; set; }
        public decimal? sale_amt { get; set; }
        public string sale_way { get; set; }
        public decimal? stored_discount { get; set; }
        public string type_name { get; set; }
    }
}
