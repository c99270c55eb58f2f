/*
 * Wide row model holding one branch, item and oper_month with a flat set of per-day columns: 31
 * nullable amounts and 31 nullable profit values, plus a creation time. There is no array or
 * indexer, so code handling day d has to select the property named amt_d or prof_d itself.
 */
using System;
namespace JalviNo.CalteNo.Entity
{
public class RptSalesDayAnalysis:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string oper_month{get;set;}
		public string item_no{get;set;}
		/// <summary>
		/// Suffixes 1 to 31 cover every day number a month can have; in a 30-day month amt_31 has
		/// no day to hold, and nothing here stops it from being set.
		/// </summary>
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
		public decimal? amt_13{get;set;}
		public decimal? amt_14{get;set;}
		public decimal? amt_15{get;set;}
		public decimal? amt_16{get;set;}
		public decimal? amt_17{get;set;}
		public decimal? amt_18{get;set;}
		public decimal? amt_19{get;set;}
		public decimal? amt_20{get;set;}
		public decimal? amt_21{get;set;}
		public decimal? amt_22{get;set;}
		public decimal? amt_23{get;set;}
		public decimal? amt_24{get;set;}
		public decimal? amt_25{get;set;}
		public decimal? amt_26{get;set;}
		public decimal? amt_27{get;set;}
		public decimal? amt_28{get;set;}
		public decimal? amt_29{get;set;}
		public decimal? amt_30{get;set;}
		public decimal? amt_31{get;set;}
		/// <summary>
		/// Each prof_n shares its suffix with amt_n, so prof_15 sits beside amt_15 for the same day
		/// number.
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
		public decimal? prof_13{get;set;}
		public decimal? prof_14{get;set;}
		public decimal? prof_15{get;set;}
		public decimal? prof_16{get;set;}
		public decimal? prof_17{get;set;}
		public decimal? prof_18{get;set;}
		public decimal? prof_19{get;set;}
		public decimal? prof_20{get;set;}
		public decimal? prof_21{get;set;}
		public decimal? prof_22{get;set;}
		public decimal? prof_23{get;set;}
		public decimal? prof_24{get;set;}
		public decimal? prof_25{get;set;}
		public decimal? prof_26{get;set;}
		public decimal? prof_27{get;set;}
		public decimal? prof_28{get;set;}
		public decimal? prof_29{get;set;}
		public decimal? prof_30{get;set;}
		public decimal? prof_31{get;set;}
		/// <summary>
		/// create_date is nullable, so a row need not carry a creation time.
		/// </summary>
		public DateTime? create_date{get;set;}
		#endregion Model

	}
}
