/*
 * One t_im_pdjin row per sheet and item. It keeps check_qty beside ref_qty, the in and sale
 * prices, check and sheet flags, iPDANo, uptime and branch_no.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_pdjin : BaseEntity
    {
        public string sheet_no { get; set; }
        public string sup_no { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        /// <summary>
        /// item_flag is the only int column here; it stays null until set.
        /// </summary>
        public Nullable<int> item_flag { get; set; }
        public string item_unit_no { get; set; }
        public string check_flag { get; set; }
        public Nullable<decimal> check_qty { get; set; }
        public Nullable<decimal> ref_qty { get; set; }
        public string sheet_flag { get; set; }
        public Nullable<decimal> item_inprice { get; set; }
        public Nullable<decimal> item_saleprice { get; set; }
        public string ref_sheetno { get; set; }
        /// <summary>
        /// Unlike most columns in this class, flow_id is not nullable, so a new instance holds 0.
        /// </summary>
        public decimal flow_id { get; set; }
        public Nullable<System.DateTime> uptime { get; set; }
        public string iPDANo { get; set; }
        public string memo { get; set; }
        public string branch_no { get; set; }
        public string item_subno { get; set; }
    }
}
