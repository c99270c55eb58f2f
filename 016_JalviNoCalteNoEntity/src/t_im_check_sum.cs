/*
 * Per-item summary line under BaseSheetDetail holding stock_qty, check_qty and balance_qty side by
 * side with prices, process_status and batch dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_im_check_sum : BaseSheetDetail
	{
		
		public string sheet_no { get; set; }
		public string branch_no { get; set; }
		public string item_no { get; set; }
		public decimal? in_price { get; set; }
		public decimal? sale_price { get; set; }
		public decimal? stock_qty { get; set; }
		public decimal? check_qty { get; set; }
		/// <summary>
		/// A stored column; nothing in this class derives it from stock_qty and check_qty.
		/// </summary>
		public decimal? balance_qty { get; set; }
		public string process_status { get; set; }
		public string memo { get; set; }
		public string item_barcode { get; set; }
		public DateTime? produce_date { get; set; }
		public DateTime? valid_date { get; set; }
	}
}
