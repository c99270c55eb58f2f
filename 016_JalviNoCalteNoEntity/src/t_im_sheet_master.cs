/*
 * Header entity for a t_im sheet, built on BaseBusinessMaster. It holds the counterpart, voucher,
 * payment, department and approval data plus many string flags. Four properties use backing fields
 * with preset values, so a new instance starts with coin_no "RMB", com_flag "0", audit_status "0"
 * and check_flag "2". Every other property starts as null.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_sheet_master : BaseBusinessMaster
    {
        public string db_no { get; set; }
        public string d_branch_no { get; set; }
        public string voucher_no { get; set; }
        public string supcust_no { get; set; }
        public string coin_no { get { return _coin_no; }set { _coin_no = value; } }
        public string com_flag { get { return _com_flag; }set { _com_flag = value; } }
        public string pay_way { get; set; }
        public Nullable<System.DateTime> pay_date { get; set; }
        public string dept_id { get; set; }
        public string dept_flag { get; set; }
        public string in_flag { get; set; }
        public string other_appr_flag { get; set; }
        public Nullable<System.DateTime> other_appr_date { get; set; }
        public string order_man { get; set; }
        public string other_appr_man { get; set; }
        public string sale_way { get; set; }
        public string reverse_flag { get; set; }
        public string reverse_sheet { get; set; }
        public string direct_flag { get; set; }
        public string trans_flag { get; set; }
        public string acct_flag { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }

        public string area_appr_flag { get; set; }
        public Nullable<System.DateTime> area_appr_date { get; set; }
        public string area_appr_man { get; set; }
        public string reason_no { get; set; }
        public string md_flag { get; set; }
        public string audit_status { get { return _audit_status; }set { _audit_status = value; } }
        public string check_flag { get { return _check_flag; }set { _check_flag = value; } }

        /// <summary>
        /// These two fields are private, so only the coin_no and com_flag setters change them.
        /// Assigning null stores null and does not restore "RMB" or "0".
        /// </summary>
        private string _coin_no= "RMB";
        private string _com_flag = "0";
        /// <summary>
        /// These two fields are public, so code can write _audit_status or _check_flag directly
        /// instead of using the property. Both routes change the same value.
        /// </summary>
        public string _audit_status = "0";
        public string _check_flag = "2";
    }
}
