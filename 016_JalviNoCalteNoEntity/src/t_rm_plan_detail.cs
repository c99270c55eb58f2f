/*
 * Holds a rule_para and rule_val string pair for a plan_no, along with a stop_flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_plan_detail:BaseEntity
	{
		 public string plan_no{get;set;}
		 /// <summary>
		 /// row_id is a non-nullable decimal and reads 0 when unset.
		 /// </summary>
		 public decimal row_id{get;set;}
		 public string rule_para{get;set;}
		 public string rule_val{get;set;}
		 public string stop_flag{get;set;}

	}
}
