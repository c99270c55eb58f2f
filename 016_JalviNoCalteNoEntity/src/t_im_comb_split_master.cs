/*
 * Header entity for a t_im_comb_split sheet, built on BaseSheetMaster. It carries the item,
 * quantity, price, branch, department and dates, plus string status flags such as approve_flag,
 * confirmFlag and audit_status. Only audit_status has a preset value.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_comb_split_master : BaseSheetMaster
    {
        public string item_no { get; set; }
        public Nullable<decimal> qty { get; set; }
        public Nullable<decimal> price { get; set; }
        public string cs_flag { get; set; }
        public string db_no { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public Nullable<System.DateTime> produce_date { get; set; }
        public string item_barcode { get; set; }
        public string dept_id { get; set; }
        public string com_flag { get; set; }
        public string approve_flag { get; set; }
        public string confirm_man { get; set; }
        public Nullable<System.DateTime> work_date { get; set; }
        public Nullable<decimal> sheet_amt { get; set; }
        public string branch_no { get; set; }
        public string confirmFlag { get; set; }

        /// <summary>
        /// audit_status reads and writes the _audit_status field, so a new instance reports "0"
        /// until it is set. Assigning null stores null; it does not fall back to "0".
        /// </summary>
        public string audit_status { get { return _audit_status; }set { _audit_status = value; } }

        /// <summary>
        /// Because this field is public, writing it directly changes what audit_status returns,
        /// just as the setter does.
        /// </summary>
        public string _audit_status = "0";		
    }
}
