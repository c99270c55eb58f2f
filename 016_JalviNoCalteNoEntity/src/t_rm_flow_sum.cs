/*
 * Holds one t_rm_flow_sum row on BaseEntity. sale_amount, dis_amount and pay_amount are nullable
 * decimals, stored alongside string identifiers such as flow_no, card_id and vip_no.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_flow_sum:BaseEntity
	{
		 public string flow_no{get;set;}
		 /// <summary>
		 /// The three amounts are stored independently; no property here derives pay_amount from
		 /// sale_amount and dis_amount.
		 /// </summary>
		 public decimal? sale_amount{get;set;}
		 public string branch_no{get;set;}
		 public string sell_way{get;set;}
		 public string card_id{get;set;}
		 public string vip_no{get;set;}
		 public decimal? dis_amount{get;set;}
		 public decimal? pay_amount{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string oper_id{get;set;}
		 public string sale_man{get;set;}
		 public string cashier_no{get;set;}
		 public string memo{get;set;}
		 public string voucher_no{get;set;}
		 public string shift_no{get;set;}
		 public string com_flag{get;set;}
	}
}
