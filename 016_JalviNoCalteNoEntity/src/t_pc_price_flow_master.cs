/*
 * Header of a t_pc_price_flow sheet, built on BaseBusinessMaster. It stores the branches concerned
 * as one branch_list string and a second date window (start_date1, end_date1) besides valid_date
 * and end_date. It also holds week, vip_type, cls_flag, cls_list and price_list, plus the amounts
 * reach_vip, add_val and reach_val.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_pc_price_flow_master : BaseBusinessMaster
    {
        public string branch_list { get; set; }
        public string dept_id { get; set; }
        public Nullable<System.DateTime> valid_date { get; set; }
        public string valid_flag { get; set; }
        public string supcust_no { get; set; }
        public string sale_way { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }
        public Nullable<System.DateTime> end_date { get; set; }
        public Nullable<System.DateTime> start_date1 { get; set; }
        public Nullable<System.DateTime> end_date1 { get; set; }
        public string week { get; set; }
        public string com_flag { get; set; }
        public string vip_type { get; set; }
        public string cls_flag { get; set; }
        public string cls_list { get; set; }
        public string price_list { get; set; }
        public Nullable<decimal> reach_vip { get; set; }
        public Nullable<decimal> add_val { get; set; }
        public Nullable<decimal> reach_val { get; set; }
        public string import_flag { get; set; }

        /// <summary>
        /// audit_status is backed by the public _audit_status, so a new header reports "0" until
        /// either the property or the field is assigned.
        /// </summary>
        public string audit_status { get { return _audit_status; }set { _audit_status = value; } }

        public string _audit_status = "0";		
    }
}
