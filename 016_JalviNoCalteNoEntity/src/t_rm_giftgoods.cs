/*
 * Holds an item_no with a bz string and a nullable oper_date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_giftgoods:BaseEntity
	{
		 public string item_no{get;set;}
		 public string bz{get;set;}
		 public DateTime? oper_date{get;set;}
	}
}
