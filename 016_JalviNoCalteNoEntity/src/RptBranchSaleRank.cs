/*
 * Row model of per-branch, per-month sales figures: nullable quantities, amounts, averages and two
 * rate values, with a creation time and so_-prefixed quantity and amount pairs. Every value member
 * is nullable and there is no logic.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptBranchSaleRank:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string query_month{get;set;}
		public decimal? sale_qty{get;set;}
		public decimal? sale_amt{get;set;}
		public decimal? avg_profit_amt{get;set;}
		public decimal? ao_amt{get;set;}
		public decimal? profitamt{get;set;}
		public decimal? avg_sale_price{get;set;}
		public decimal? day_qty{get;set;}
		public decimal? sale_area_amt{get;set;}
		public decimal? samemonth_rat{get;set;}
		public decimal? thismonth_rat{get;set;}
		public DateTime? create_date{get;set;}
		public decimal? so_sale_qty{get;set;}
		public decimal? so_sale_amt{get;set;}
		#endregion Model

	}
}
