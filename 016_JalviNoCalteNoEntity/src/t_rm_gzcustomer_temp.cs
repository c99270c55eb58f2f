/*
 * Holds a temp_cust_no together with a branch_no and customer contact strings, all as plain string
 * properties on BaseEntity. The same property names appear on t_rm_gzcustomer.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_gzcustomer_temp:BaseEntity
	{
		 public string temp_cust_no{get;set;}
		 public string branch_no{get;set;}
		 public string cust_name{get;set;}
		 public string cust_man{get;set;}
		 public string cust_addr{get;set;}
		 public string cust_tel{get;set;}
		 public string cust_other1{get;set;}
		 public string cust_other2{get;set;}

	}
}
