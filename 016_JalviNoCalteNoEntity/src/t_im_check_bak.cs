/*
 * Snapshot row of sheet_no, branch_no, item_no and item_barcode with nullable stock_qty and
 * cost_price, deriving straight from BaseEntity.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_im_check_bak :BaseEntity
	{
		public string sheet_no { get; set; }
		public string branch_no { get; set; }
		public string item_no { get; set; }
		public decimal? stock_qty { get; set; }
		public decimal? cost_price { get; set; }
		public string item_barcode { get; set; }
	}
    
}
