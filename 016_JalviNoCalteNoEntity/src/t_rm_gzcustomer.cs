/*
 * Holds one t_rm_gzcustomer row on BaseEntity, with customer contact strings, sale and payment
 * amounts, payment details and a temp_cust_no.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_gzcustomer:BaseEntity
	{
		/// <summary>
		/// flow_id is a non-nullable decimal with no key attributes, so it reads 0 unless assigned.
		/// </summary>
		public decimal flow_id{get;set;}
		 public string flow_no{get;set;}
		 public string branch_no{get;set;}
		 public string cust_name{get;set;}
		 public string cust_man{get;set;}
		 public string cust_addr{get;set;}
		 public string cust_tel{get;set;}
		 public string cust_other1{get;set;}
		 public string cust_other2{get;set;}
		 public string oper_id{get;set;}
		 public DateTime? oper_date{get;set;}
		 public decimal? sale_amt{get;set;}
		 public string pay_flag{get;set;}
		 public string pay_no{get;set;}
		 public decimal? pay_amt{get;set;}
		 public string pay_oper{get;set;}
		 public DateTime? pay_date{get;set;}
		 public string com_flag{get;set;}
		 /// <summary>
		 /// temp_cust_no and the cust_* properties share their names with t_rm_gzcustomer_temp.
		 /// </summary>
		 public string temp_cust_no{get;set;}
		 /// <summary>
		 /// payed_amt is a nullable decimal kept separate from pay_amt; neither is computed from
		 /// the other in this class.
		 /// </summary>
		 public decimal? payed_amt{get;set;}
	}
}
