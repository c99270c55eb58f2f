/*
 * Holds one t_rm_customer_analyse row on BaseEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_customer_analyse:BaseEntity
	{
		 /// <summary>
		 /// flow_no is a non-nullable decimal, so an unassigned instance carries 0 here while the
		 /// other properties start as null.
		 /// </summary>
		 public decimal flow_no{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string sheet_no{get;set;}
		 public decimal? amount{get;set;}
		 public string sex{get;set;}
		 public string age_leve{get;set;}
		 public string memo{get;set;}

	}
}
