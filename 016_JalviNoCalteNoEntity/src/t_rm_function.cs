/*
 * Holds one t_rm_function entry on BaseEntity, using string properties only.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_function:BaseEntity
	{
		 /// <summary>
		 /// func_id, func_name, pos_key, flag, type, memo and branch_no also appear on
		 /// t_rm_function_diy; func_udname and other1 exist only here.
		 /// </summary>
		 public string func_id{get;set;}
		 public string func_name{get;set;}
		 public string func_udname{get;set;}
		 public string pos_key{get;set;}
		 public string flag{get;set;}
		 public string type{get;set;}
		 public string memo{get;set;}
		 public string other1{get;set;}
		 public string branch_no{get;set;}
	}
}
