/*
 * Carries the same property names and types as t_rm_payflow, plus pos_id and error_info strings,
 * on BaseEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_payflow_error:BaseEntity
	{
		 /// <summary>
		 /// com_no has no Key or DatabaseGenerated attributes here, so it holds whatever the caller
		 /// assigns, and 0 by default.
		 /// </summary>
		 public decimal com_no{get;set;}
		 public string flow_no{get;set;}
		 public decimal flow_id{get;set;}
		 public string branch_no{get;set;}
		 public string sell_way{get;set;}
		 public decimal? sale_amount{get;set;}
		 public string pay_way{get;set;}
		 public string pay_card{get;set;}
		 public string coin_no{get;set;}
		 public decimal? coin_rate{get;set;}
		 public decimal? pay_amount{get;set;}
		 public string card_id{get;set;}
		 public string card_no{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string oper_id{get;set;}
		 public string counter_no{get;set;}
		 public string sale_man{get;set;}
		 public string cashier_no{get;set;}
		 public string memo{get;set;}
		 public string voucher_no{get;set;}
		 public string shift_no{get;set;}
		 public string pay_flag{get;set;}
		 public string com_flag{get;set;}
		 public string pos_id{get;set;}
		 /// <summary>
		 /// error_info is one of the two properties that t_rm_payflow does not have.
		 /// </summary>
		 public string error_info{get;set;}

	}
}
