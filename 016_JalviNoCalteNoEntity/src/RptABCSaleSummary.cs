/*
 * Row model of item sales figures: item descriptors, nullable sale quantity, amount, profit and
 * two rate values, plus abc_type, rpttype and oper_id strings; it holds data only.
 */
namespace JalviNo.CalteNo.Entity
{
public class RptABCSaleSummary:BaseEntity
	{
		#region Model
		public string item_no{get;set;}
		public string item_name{get;set;}
		public string unit_no{get;set;}
		public string item_size{get;set;}
		public string item_clsno{get;set;}
		public string item_brand{get;set;}
		public decimal? sale_qty{get;set;}
		public decimal? sale_amt{get;set;}
		public decimal? profit_amt{get;set;}
		public decimal? amt_rate{get;set;}
		public decimal? all_amt_rate{get;set;}
		public string abc_type{get;set;}
		public string rpttype{get;set;}
		public string oper_id{get;set;}
		#endregion Model

	}
}
