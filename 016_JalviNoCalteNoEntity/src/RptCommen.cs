/*
 * Row model of yearly per-branch figures: stock amount, year sales, year_aim and have_percent, all
 * nullable, plus a creation time.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptCommen:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string query_year{get;set;}
		public decimal? stock_amt{get;set;}
		public decimal? year_saleamt{get;set;}
		public decimal? year_aim{get;set;}
		public decimal? have_percent{get;set;}
		public DateTime? create_date{get;set;}
		#endregion Model

	}
}
