/*
 * Holds one t_rm_function_diy entry on BaseEntity, using string properties only.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_function_diy:BaseEntity
	{
		 /// <summary>
		 /// flow_id is the one property this class has that t_rm_function lacks.
		 /// </summary>
		 public string flow_id{get;set;}
		 public string func_id{get;set;}
		 public string func_name{get;set;}
		 public string pos_key{get;set;}
		 public string flag{get;set;}
		 public string memo{get;set;}
		 public string type{get;set;}
		 public string branch_no{get;set;}
	}
}
