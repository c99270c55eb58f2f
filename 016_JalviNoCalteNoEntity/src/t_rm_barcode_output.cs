/*
 * Holds a column entry with a string col_id and col_name plus nullable int col_display and
 * col_sort values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_barcode_output:BaseEntity
	{
		 public string col_id{get;set;}
		 public string col_name{get;set;}
		 public int? col_display{get;set;}
		 public int? col_sort{get;set;}
	}
}
