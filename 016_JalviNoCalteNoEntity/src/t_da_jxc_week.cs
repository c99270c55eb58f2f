using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Weekly stock-and-sales row per item and branch. Every amount is nullable, so a missing
	/// figure stays null rather than zero and sums must treat null explicitly.
	/// </summary>
	public class t_da_jxc_week :BaseEntity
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
		/// <summary>
		/// 开始日期
		/// </summary>
		public string start_date { get; set; }
		/// <summary>
		/// 截止日期
		/// </summary>
		public string end_date { get; set; }
		/// <summary>
		/// 进价
		/// </summary>
		public decimal? cost_price { get; set; }
		/// <summary>
		/// 期初数量
		/// </summary>
		public decimal? init_qty { get; set; }
		/// <summary>
		/// 期初金额
		/// </summary>
		public decimal? init_amt { get; set; }
		/// <summary>
		/// 期初售价金额
		/// </summary>
		public decimal? init_amt2 { get; set; }
		/// <summary>
		/// 加权成本额
		/// </summary>
		public decimal? avg_cost_amt { get; set; }
		/// <summary>
		/// 加权毛利额
		/// </summary>
		public decimal? avg_profit_amt { get; set; }
		/// <summary>
		/// 采购数量
		/// </summary>
		public decimal? pi_qty { get; set; }
		/// <summary>
		/// 采购进价金额
		/// </summary>
		public decimal? pi_amt { get; set; }
		/// <summary>
		/// 成本调价数量
		/// </summary>
		public decimal? so_qty { get; set; }
		/// <summary>
		/// 成本调价金额
		/// </summary>
		public decimal? so_amt { get; set; }
		/// <summary>
		/// 调拨数量
		/// </summary>
		public decimal? mi_qty { get; set; }
		/// <summary>
		/// 调拨入金额
		/// </summary>
		public decimal? mi_amt { get; set; }
		/// <summary>
		/// 调拨出数量
		/// </summary>
		public decimal? mo_qty { get; set; }
		/// <summary>
		/// 调拨出金额
		/// </summary>
		public decimal? mo_amt { get; set; }
		/// <summary>
		/// 调剂入数量
		/// </summary>
		public decimal? di_qty { get; set; }
		/// <summary>
		/// 调剂入金额
		/// </summary>
		public decimal? di_amt { get; set; }
		/// <summary>
		/// 调剂出数量
		/// </summary>
		public decimal? do_qty { get; set; }
		/// <summary>
		/// 调剂出金额
		/// </summary>
		public decimal? do_amt { get; set; }
		/// <summary>
		/// 收银销售数量
		/// </summary>
		public decimal? pos_qty { get; set; }
		/// <summary>
		/// 收银销售金额
		/// </summary>
		public decimal? pos_amt { get; set; }
		/// <summary>
		/// 收银退货数量
		/// </summary>
		public decimal? pos_ret_qty { get; set; }
		/// <summary>
		/// 收银退货金额
		/// </summary>
		public decimal? pos_ret_amt { get; set; }
		/// <summary>
		/// 销售出库数量
		/// </summary>
		public decimal? pos_send_qty { get; set; }
		/// <summary>
		/// 销售出库金额
		/// </summary>
		public decimal? pos_send_amt { get; set; }
		/// <summary>
		/// 报损报溢数量
		/// </summary>
		public decimal? oo_qty { get; set; }
		/// <summary>
		/// 报损报溢金额
		/// </summary>
		public decimal? oo_amt { get; set; }
		/// <summary>
		/// 盘点调整数量
		/// </summary>
		public decimal? settle_qty { get; set; }
		/// <summary>
		/// 盘点调整金额
		/// </summary>
		public decimal? settle_amt { get; set; }
		/// <summary>
		/// 盘点调整售价金额
		/// </summary>
		public decimal? settle_amt2 { get; set; }
		/// <summary>
		/// 调整成本额
		/// </summary>
		public decimal? cost_change_amt { get; set; }
		/// <summary>
		/// 优惠金额
		/// </summary>
		public decimal? pos_dct_amt { get; set; }
		/// <summary>
		/// 主供应商
		/// </summary>
		public string main_sup { get; set; }
		/// <summary>
		/// 折扣率
		/// </summary>
		public decimal? dec_rate { get; set; }
		/// <summary>
		/// 销售毛利额
		/// </summary>
		public decimal? so_price { get; set; }
		/// <summary>
		/// 实际售价
		/// </summary>
		public decimal? sale_price { get; set; }
		/// <summary>
		/// Free-text flag with no values fixed here; readers should not assume a closed set of
		/// codes.
		/// </summary>
		public string com_flag { get; set; }
	}
    
}
