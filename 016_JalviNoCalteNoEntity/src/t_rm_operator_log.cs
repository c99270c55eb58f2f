/*
 * Holds one t_rm_operator_log entry on BaseEntity. It records strings such as oper_type, sheet_no
 * and item_no alongside nullable money and price values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_operator_log:BaseEntity
	{
		 /// <summary>
		 /// flow_no and oper_date are non-nullable, so an unset instance carries 0 and
		 /// DateTime.MinValue here instead of null.
		 /// </summary>
		 public decimal flow_no{get;set;}
		 public DateTime oper_date{get;set;}
		 public string sheet_no{get;set;}
		 public string item_no{get;set;}
		 public string cashier_no{get;set;}
		 public string oper_type{get;set;}
		 public decimal? money{get;set;}
		 public string shift{get;set;}
		 public string vip_id{get;set;}
		 public string card_no{get;set;}
		 public string cash_no{get;set;}
		 public decimal? price{get;set;}
		 public string process{get;set;}
		 public string com_flag{get;set;}
		 public string memo{get;set;}
		 public string award_grant{get;set;}
		 public string branch_no{get;set;}

	}
}
