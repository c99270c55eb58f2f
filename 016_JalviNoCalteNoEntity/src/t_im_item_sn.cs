/*
 * Records one item_sn entry for an item: its oper_type, sheet_no, branch_no and d_branch_no,
 * sender, reciever, operator and time.
 */
namespace JalviNo.CalteNo.Entity
{
	using System;
    
    public class t_im_item_sn : BaseEntity
    {
		/// <summary>
		/// flow_id is a non-nullable decimal, so an unset instance carries 0 rather than null.
		/// </summary>
		public decimal flow_id { get; set; }
        public string item_no { get; set; }
        public string item_sn { get; set; }
        public string oper_type { get; set; }
        public string sheet_no { get; set; }
        public string branch_no { get; set; }
        public string d_branch_no { get; set; }
        public string reciever { get; set; }
        public string sender { get; set; }
        public string oper_id { get; set; }
        public Nullable<System.DateTime> oper_date { get; set; }
        public string memo { get; set; }
    }
}
