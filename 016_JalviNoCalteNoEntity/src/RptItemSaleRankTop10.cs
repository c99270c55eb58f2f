/*
 * Row model of item sales per branch and month: nullable quantity, amount, average profit and
 * have_rat values, with a creation time and rpt_type label.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptItemSaleRankTop10:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string query_month{get;set;}
		public string item_no{get;set;}
		public string item_name{get;set;}
		public decimal? sale_qty{get;set;}
		public decimal? sale_amt{get;set;}
		public decimal? avg_profit_amt{get;set;}
		public decimal? have_rat{get;set;}
		public DateTime? create_date{get;set;}
		public string rpt_type{get;set;}
		#endregion Model

	}
}
