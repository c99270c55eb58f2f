/*
 * Holds per-item values for one t_rm_daysum row. The quantities and amounts are nullable decimals,
 * alongside item_no, oper_date and branch_no strings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_daysum:BaseEntity
	{
		 public string item_no{get;set;}
		 /// <summary>
		 /// oper_date is a string here, unlike the DateTime oper_date on t_rm_flow_sum, so it
		 /// compares as text unless it is parsed.
		 /// </summary>
		 public string oper_date{get;set;}
		 public string branch_no{get;set;}
		 public decimal? sale_qty{get;set;}
		 public decimal? ret_qty{get;set;}
		 public decimal? giv_qty{get;set;}
		 public decimal? sale_amt{get;set;}
		 public decimal? ret_amt{get;set;}
		 public decimal? giv_amt{get;set;}
		 public decimal? sale_price{get;set;}
		 public decimal? pre_qty{get;set;}
		 public decimal? pre_amt{get;set;}
		 public decimal? dct_amount{get;set;}
		 public decimal? cost_price{get;set;}
		 public string memo{get;set;}
		 public string com_flag{get;set;}

	}
}
