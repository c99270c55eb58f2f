/*
 * Holds one t_rm_giftcert_baseinfo record on BaseEntity. It combines amounts, date ranges, day
 * settings and limit counters under a cert_code string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_giftcert_baseinfo:BaseEntity
	{
		 public string cert_code{get;set;}
		 public string send_status{get;set;}
		 public string cert_type{get;set;}
		 public string usedscene{get;set;}
		 public decimal? cert_amt{get;set;}
		 /// <summary>
		 /// pre_nums, start_day and validity_day are non-nullable ints that read 0 when unset,
		 /// while limituse_day, limitget_day, limitget_all and limit_use_num are nullable and read
		 /// null.
		 /// </summary>
		 public int pre_nums{get;set;}
		 public string validity_type{get;set;}
		 public string oper_id{get;set;}
		 public DateTime? oper_date{get;set;}
		 /// <summary>
		 /// begin_date and end_date are separate nullable values; this class enforces no ordering
		 /// between them.
		 /// </summary>
		 public DateTime? begin_date{get;set;}
		 public DateTime? end_date{get;set;}
		 public int start_day{get;set;}
		 public int validity_day{get;set;}
		 public string week{get;set;}
		 public int? limituse_day{get;set;}
		 public int? limitget_day{get;set;}
		 public int? limitget_all{get;set;}
		 public decimal? consume_amt{get;set;}
		 public string limit_sendbranch{get;set;}
		 public string limit_usebranch{get;set;}
		 public string limit_goodstype{get;set;}
		 public int? limit_use_num{get;set;}
		 public string memo{get;set;}
		 public string share_type{get;set;}
	}
}
