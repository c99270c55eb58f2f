/*
 * Detail-row entity built on BaseSheetDetail that holds one line's barcode, item, quantity, price,
 * dates and memo, plus a hide_qty value that exists only in memory.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_comb_split_detail : BaseSheetDetail
    {
        public string item_barcode { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public string item_no { get; set; }
        public Nullable<decimal> qty { get; set; }
        public Nullable<decimal> price { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// NotMapped keeps hide_qty out of the Entity Framework table mapping. It is never loaded
        /// or saved, so it is null on every loaded row until code sets it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Nullable<decimal> hide_qty { get; set; }
    }
}
