/*
 * Pairs a non-nullable decimal flow_no, which reads 0 until set, with an item_no string and a
 * nullable gift_qty.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_gift_detail:BaseEntity
	{
		 public decimal flow_no{get;set;}
		 public string item_no{get;set;}
		 public decimal? gift_qty{get;set;}

	}
}
