/*
 * Holds one t_rm_pos_account row on BaseEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_pos_account:BaseEntity
	{
		 /// <summary>
		 /// flow_id is a non-nullable decimal that reads 0 when unset. sale_amt and hand_amt are
		 /// separate nullable decimals, and this class enforces no relation between them.
		 /// </summary>
		 public decimal flow_id{get;set;}
		 public string branch_no{get;set;}
		 public string pos_no{get;set;}
		 public string cashier_id{get;set;}
		 public DateTime? oper_date{get;set;}
		 public DateTime? start_time{get;set;}
		 public DateTime? end_time{get;set;}
		 public decimal? sale_amt{get;set;}
		 public decimal? hand_amt{get;set;}
		 public string com_flag{get;set;}
	}
}
