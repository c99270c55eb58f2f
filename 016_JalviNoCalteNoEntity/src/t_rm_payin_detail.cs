/*
 * Extends BaseSheetDetail with pay_way, memo and casher_id strings and nullable amount, par_value
 * and rate values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_payin_detail:BaseSheetDetail
	{
		 public string pay_way{get;set;}
		 /// <summary>
		 /// amount is a nullable int, while par_value and rate are nullable decimals.
		 /// </summary>
		 public int? amount{get;set;}
		 public decimal? par_value{get;set;}
		 public decimal? rate{get;set;}
		 public string memo{get;set;}
		 public string casher_id{get;set;}

	}
}
