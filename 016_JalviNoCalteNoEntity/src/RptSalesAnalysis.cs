/*
 * Row model of monthly per-branch figures: sale amount, average profit, ao amount and profit, all
 * nullable, plus branch name and creation time.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptSalesAnalysis:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string branch_name{get;set;}
		public string query_month{get;set;}
		public decimal? month_sale_amt{get;set;}
		public decimal? month_avg_profitamt{get;set;}
		public decimal? month_ao_amt{get;set;}
		public decimal? month_profitamt{get;set;}
		public DateTime? create_date{get;set;}
		#endregion Model

	}
}
