/*
 * Describes one t_rm_balance_item entry as read-write properties on BaseEntity. It mixes nullable
 * int settings for length, order and decimal places with string settings for characters and modes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_balance_item:BaseEntity
	{
		 public string item_code{get;set;}
		 public string item_name{get;set;}
		 public string item_type{get;set;}
		 /// <summary>
		 /// output_len, output_order and output_dec_place are nullable, so callers must handle null
		 /// separately from 0.
		 /// </summary>
		 public int? output_len{get;set;}
		 public string default_value{get;set;}
		 public string output_yesno{get;set;}
		 public int? output_order{get;set;}
		 public string output_radix_point{get;set;}
		 public int? output_dec_place{get;set;}
		 public string split_char{get;set;}
		 public string fill_char{get;set;}
		 public string align_mode{get;set;}
		 public string other1{get;set;}
		 public string other2{get;set;}
		 public string other3{get;set;}
	}
}
