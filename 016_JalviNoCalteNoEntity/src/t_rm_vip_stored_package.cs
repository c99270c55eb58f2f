/*
 * Holds the header of one stored-value package sheet, keyed by sheet_no, with the branch, the
 * package type and number, a count and the money totals, approval and operator data, customer and
 * card details and the pay way. The money fields and both dates are non-nullable, so an unset
 * decimal reads 0 and an unset approve_date reads DateTime.MinValue.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 储值单据实体
    /// </summary>
    public class t_rm_vip_stored_package : BaseEntity
    {
        public t_rm_vip_stored_package()
        {
        }
		
		#region Model
		
		/// <summary>
		/// sheet_no is the only key on this table, so no two sheets can share a number.
		/// </summary>
		[Key]
		
		public string sheet_no  { get; set; }
		
		public string branch_no  { get; set; }
		
		public string package_type_code  { get; set; }
		
		public string package_no  { get; set; }
		
		/// <summary>
		/// tot_num is an int, while every money field below is a decimal.
		/// </summary>
		public int tot_num  { get; set; }
		
		public decimal tot_money  { get; set; }
		
		public decimal real_money  { get; set; }
		
		public decimal fav_money  { get; set; }
		
		public decimal ret_money  { get; set; }
		
		public string ret_flag  { get; set; }
		
		public string sale_man  { get; set; }
		
		public string approve_flag  { get; set; }
		
		public string oper_id  { get; set; }
		
		public DateTime oper_date  { get; set; }
		
		public string confirm_man  { get; set; }
		
		public DateTime approve_date  { get; set; }
		
		public string memo  { get; set; }
		
		public string cust_no  { get; set; }
		
		public string cust_name  { get; set; }
		
		public string tel_no  { get; set; }
		
		public string card_id  { get; set; }
		
		public string pay_way  { get; set; }
		
		#endregion Model
	}
}
