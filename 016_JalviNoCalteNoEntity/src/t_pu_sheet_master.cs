/*
 * Holds one t_pu_sheet_master record as a plain set of read-write properties on top of BaseEntity,
 * with no logic of its own. Every numeric and date property is nullable, so an unset amount, count
 * or date reads as null rather than zero or DateTime.MinValue. The string flags and codes also
 * start as null until assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_pu_sheet_master:BaseEntity
	{
		 public string sheet_no{get;set;}
		 public string trans_no{get;set;}
		 public string db_no{get;set;}
		 public string voucher_no{get;set;}
		 public string branch_no{get;set;}
		 public string supcust_no{get;set;}
		 public string pay_way{get;set;}
		 /// <summary>
		 /// discount, paid_amt and sheet_amt are stored independently; nothing in this class
		 /// computes one from the others.
		 /// </summary>
		 public decimal? discount{get;set;}
		 public string coin_no{get;set;}
		 public decimal? paid_amt{get;set;}
		 public string order_status{get;set;}
		 public string approve_flag{get;set;}
		 public string oper_id{get;set;}
		 public string order_man{get;set;}
		 public string confirm_man{get;set;}
		 public DateTime? oper_date{get;set;}
		 public DateTime? work_date{get;set;}
		 public DateTime? valid_date{get;set;}
		 public DateTime? pay_date{get;set;}
		 public string trans_flag{get;set;}
		 public string acct_flag{get;set;}
		 public decimal? sheet_amt{get;set;}
		 public string branch_flag{get;set;}
		 public string com_flag{get;set;}
		 public string memo{get;set;}
		 /// <summary>
		 /// print_num is a nullable int, so a new instance reports null here rather than 0.
		 /// </summary>
		 public int? print_num{get;set;}
		 public string modified_id{get;set;}
		 public DateTime? modified_date{get;set;}
		 public string end_flag{get;set;}
	}
}
