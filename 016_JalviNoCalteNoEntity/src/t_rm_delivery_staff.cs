/*
 * Holds one t_rm_delivery_staff record on BaseEntity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_delivery_staff:BaseEntity
	{
		 public string id{get;set;}
		 public string name{get;set;}
		 public string branch_no{get;set;}
		 public string memo{get;set;}
		 /// <summary>
		 /// is_use, return_rate and both timestamps are non-nullable, so an unset instance reads
		 /// false, 0 and DateTime.MinValue rather than null.
		 /// </summary>
		 public bool is_use{get;set;}
		 public decimal return_rate{get;set;}
		 public DateTime create_datetime{get;set;}
		 public DateTime last_modify_datetime{get;set;}
	}
}
