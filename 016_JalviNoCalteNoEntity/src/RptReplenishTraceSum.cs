/*
 * Row model pairing a branch and item with nullable real and stock quantities, real amount,
 * large_qty and stock_large_qty, plus out_branch_no and oper_id strings.
 */
namespace JalviNo.CalteNo.Entity
{
public class RptReplenishTraceSum:BaseEntity
	{
		#region Model
		public string branch_no{get;set;}
		public string branch_name{get;set;}
		public string item_no{get;set;}
		public decimal? real_qty{get;set;}
		public decimal? real_amt{get;set;}
		public decimal? stock_qty{get;set;}
		public decimal? large_qty{get;set;}
		public decimal? stock_large_qty{get;set;}
		public string out_branch_no{get;set;}
		public string oper_id{get;set;}
		#endregion Model

	}
}
