/*
 * Pairs a plan_no string with a branch_no string; plan_no is also the key property on
 * t_rm_plan_master.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_plan_branch:BaseEntity
	{
		 public string plan_no{get;set;}
		 public string branch_no{get;set;}
	}
}
