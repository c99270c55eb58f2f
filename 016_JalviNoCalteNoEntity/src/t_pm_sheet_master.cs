/*
 * Header of a t_pm sheet, built on BaseBusinessMaster. It holds modification, counterpart,
 * voucher, payment and amount data, flags, and three in-memory sync fields. Preset backing fields
 * give a new instance coin_no "RMB", com_flag "0", audit_status "0" and order_amt 0.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class t_pm_sheet_master : BaseBusinessMaster
    {
        public string modified_id { get; set; }
        public Nullable<System.DateTime> modified_date { get; set; }
        public string db_no { get; set; }
        public string d_branch_no { get; set; }
        public string voucher_no { get; set; }
        public string supcust_no { get; set; }
        public string coin_no { get { return _coin_no; }set { _coin_no = value; } }
        public string pay_way { get; set; }
        public Nullable<System.DateTime> pay_date { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public Nullable<decimal> order_amt { get { return _order_amt; }set { _order_amt = value; } }
        public string order_man { get; set; }
        public string acct_flag { get; set; }
        public string com_flag { get { return _com_flag; }set { _com_flag = value; } }
        public string in_flag { get; set; }
        public string trans_flag { get; set; }
        public Nullable<decimal> order_paid { get; set; }
        public string sale_way { get; set; }
        public Nullable<decimal> paid_amt { get; set; }
        public string audit_status { get { return _audit_status; }set { _audit_status = value; } }
        /// <summary>
        /// is_syn, syn_msg and k3_no are NotMapped, so Entity Framework neither reads nor writes
        /// them. is_syn is a plain int and starts at 0.
        /// </summary>
        [NotMapped]
        public int is_syn { get; set; }
        [NotMapped]
        public string syn_msg { get; set; }
        [NotMapped]
        public string k3_no { get; set; }

        /// <summary>
        /// The setters accept null, which replaces these defaults instead of restoring them.
        /// </summary>
        private Nullable<decimal> _order_amt = (decimal)0;
        private string _coin_no = "RMB";
        private string _com_flag = "0";
        /// <summary>
        /// Unlike the other three backing fields, this one is public, so writing it directly also
        /// changes what audit_status returns.
        /// </summary>
        public string _audit_status = "0";		
    }
}
