/*
 * Holds one t_rm_log entry on BaseEntity, with cashier, shift and record description strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_log:BaseEntity
	{
		 /// <summary>
		 /// flow_id is a non-nullable decimal without key attributes, so it reads 0 until set,
		 /// while oper_date is nullable and reads null.
		 /// </summary>
		 public decimal flow_id{get;set;}
		 public string shift_no{get;set;}
		 public string cashier_id{get;set;}
		 public string cashier_name{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string cash_no{get;set;}
		 public string flow_no{get;set;}
		 public string record_type{get;set;}
		 public string record_descrip{get;set;}
		 public string other1{get;set;}
		 public string com_flag{get;set;}
	}
}
