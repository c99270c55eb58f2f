/*
 * Holds one t_rm_plan_rule entry under rule_no, with rule_condition and rule_result strings;
 * rule_no is also a property on t_rm_plan_master.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_plan_rule:BaseEntity
	{
		 public string rule_no{get;set;}
		 public string range_flag{get;set;}
		 public string rule_describe{get;set;}
		 public string rule_condition{get;set;}
		 public string rule_result{get;set;}
		 public string plu_flag{get;set;}
	}
}
