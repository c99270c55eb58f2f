/*
 * Plain data row keyed by item_no, oper_date, branch_no and sale_id, carrying nullable decimal
 * quantity and amount pairs. oper_date is a string, not a DateTime, so any date comparison against
 * it depends on its text format.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_da_saleman_daysum :BaseEntity
	{
		/// <summary>
		/// 商品编号
		/// </summary>
		public string item_no { get; set; }
		/// <summary>
		/// 统计日期
		/// </summary>
		public string oper_date { get; set; }
		/// <summary>
		/// 组织编码
		/// </summary>
		public string branch_no { get; set; }
		public string sale_id { get; set; }
		/// <summary>
		/// Each quantity and amount below is nullable, so a missing figure reads as null rather
		/// than zero.
		/// </summary>
		public decimal? cost_price { get; set; }
		public decimal? so_qty { get; set; }
		public decimal? so_amt { get; set; }
		public decimal? pos_qty { get; set; }
		public decimal? pos_amt { get; set; }
		public decimal? pos_ret_qty { get; set; }
		public decimal? pos_ret_amt { get; set; }
		public decimal? pos_send_qty { get; set; }
		public decimal? pos_send_amt { get; set; }
		public decimal? pos_dct_amt { get; set; }
		public decimal? sale_price { get; set; }
		public decimal? sale_rate { get; set; }
		public string com_flag { get; set; }
	}
    
}
