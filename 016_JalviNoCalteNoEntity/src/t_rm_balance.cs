/*
 * Holds one t_rm_balance row as read-write properties on BaseEntity. Only tare and packweight are
 * typed as nullable decimals; weighing and usedate are kept as strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_balance:BaseEntity
	{
		 public string flow{get;set;}
		 public string partno{get;set;}
		 public string id{get;set;}
		 public string item_no{get;set;}
		 /// <summary>
		 /// Because weighing and usedate are strings, any numeric or date handling must parse them
		 /// where they are used.
		 /// </summary>
		 public string weighing{get;set;}
		 public string usedate{get;set;}
		 public string bartype{get;set;}
		 public string unit{get;set;}
		 public decimal? tare{get;set;}
		 public string packtype{get;set;}
		 public decimal? packweight{get;set;}
		 public string packerror{get;set;}
		 public string account{get;set;}
		 /// <summary>
		 /// other1 through other8 are free string slots with no meaning given to them in this
		 /// class.
		 /// </summary>
		 public string other1{get;set;}
		 public string other2{get;set;}
		 public string other3{get;set;}
		 public string other4{get;set;}
		 public string other5{get;set;}
		 public string other6{get;set;}
		 public string other7{get;set;}
		 public string other8{get;set;}
	}
}
