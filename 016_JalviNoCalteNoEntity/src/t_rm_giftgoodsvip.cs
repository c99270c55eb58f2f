/*
 * Holds one t_rm_giftgoodsvip row on BaseEntity, keyed by a database-generated flow_id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_giftgoodsvip:BaseEntity
	{
		 /// <summary>
		 /// Key and DatabaseGenerated(Identity) mark flow_id as a primary key whose value the
		 /// database assigns on insert. A new instance holds 0 here before any value is assigned.
		 /// </summary>
		 [Key]
		 [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		 public decimal flow_id{get;set;}
		 public string card_id{get;set;}
		 public string item_no{get;set;}
		 public decimal? gift_nums{get;set;}
		 public DateTime? valid_start_date{get;set;}
		 public DateTime? valid_end_date{get;set;}
		 public string gift_flag{get;set;}
		 public DateTime? gift_date{get;set;}
		 public string gift_oper_id{get;set;}
		 public string gift_branch_no{get;set;}
		 public string get_oper_id{get;set;}
		 public string get_branch_no{get;set;}
		 public DateTime? get_date{get;set;}
		 public string send_flowno{get;set;}
		 /// <summary>
		 /// take_num is a non-nullable decimal, unlike the nullable gift_nums, so it reads 0 rather
		 /// than null when unset.
		 /// </summary>
		 public decimal take_num{get;set;}
	}
}
