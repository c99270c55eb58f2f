/*
 * Wide row model for one branch, item and oper_year with 12 nullable amount and 12 nullable profit
 * columns, suffixed 1 to 12 by month number, plus a creation time; each month is reached by
 * property name, not by index.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptSalesMonthAnalysis:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string oper_year{get;set;}
		public string item_no{get;set;}
		public decimal? amt_1{get;set;}
		public decimal? amt_2{get;set;}
		public decimal? amt_3{get;set;}
		public decimal? amt_4{get;set;}
		public decimal? amt_5{get;set;}
		public decimal? amt_6{get;set;}
		public decimal? amt_7{get;set;}
		public decimal? amt_8{get;set;}
		public decimal? amt_9{get;set;}
		public decimal? amt_10{get;set;}
		public decimal? amt_11{get;set;}
		public decimal? amt_12{get;set;}
		/// <summary>
		/// Each prof_n lines up with amt_n, so month 3 reads amt_3 and prof_3.
		/// </summary>
		public decimal? prof_1{get;set;}
		public decimal? prof_2{get;set;}
		public decimal? prof_3{get;set;}
		public decimal? prof_4{get;set;}
		public decimal? prof_5{get;set;}
		public decimal? prof_6{get;set;}
		public decimal? prof_7{get;set;}
		public decimal? prof_8{get;set;}
		public decimal? prof_9{get;set;}
		public decimal? prof_10{get;set;}
		public decimal? prof_11{get;set;}
		public decimal? prof_12{get;set;}
		public DateTime? create_date{get;set;}
		#endregion Model

	}
}
