/*
 * Holds one t_rm_plan_master record on BaseEntity, keyed by plan_no and marked Serializable. It
 * mixes required and optional dates with string settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Serializable allows runtime serializers that require this attribute to serialize instances
	/// of this class.
	/// </summary>
	[Serializable]
	public class t_rm_plan_master:BaseEntity
	{
        [Key]
		public string plan_no { get; set; }
		 public string plan_name{get;set;}
		 public string plan_memo{get;set;}
		 /// <summary>
		 /// begin_date, end_date and oper_date are non-nullable and read DateTime.MinValue if
		 /// unset, while confirm_date and stop_date are nullable.
		 /// </summary>
		 public DateTime begin_date{get;set;}
		 public DateTime end_date{get;set;}
		 public string week{get;set;}
		 public string vip_type{get;set;}
		 public DateTime oper_date{get;set;}
		 public string oper_man{get;set;}
		 public DateTime? confirm_date{get;set;}
		 public string confirm_man{get;set;}
		 public DateTime? stop_date{get;set;}
		 public string stop_man{get;set;}
		 public string approve_flag{get;set;}
		 public string rule_no{get;set;}
		 public string range_flag{get;set;}
		 public string oper_branch{get;set;}
		 public string plan_area{get;set;}
		 public string other_para{get;set;}
		 public string acc_flag{get;set;}
		 public string year_no{get;set;}
		 public string season_id{get;set;}
	}
}
