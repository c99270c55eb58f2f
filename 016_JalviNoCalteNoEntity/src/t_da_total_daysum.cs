using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Daily branch-level summary. The num1 to num10 slots carry custom statistics whose meaning is
	/// set outside this class.
	/// </summary>
	public class t_da_total_daysum :BaseEntity
	{
		/// <summary>
		/// 统计日期
		/// </summary>
		public string oper_date { get; set; }
		/// <summary>
		/// 组织编码
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 自营商业购进金额
		/// </summary>
		public decimal? purchase_amt { get; set; }
		/// <summary>
		/// 靠档比例
		/// </summary>
		public decimal? pm_rise { get; set; }
		/// <summary>
		/// 靠档比例
		/// </summary>
		public decimal? sale_rise { get; set; }
		/// <summary>
		/// 销售数量
		/// </summary>
		public decimal? pos_cashamt { get; set; }
		/// <summary>
		/// 小票数
		/// </summary>
		public decimal? pos_sumsheet { get; set; }
		/// <summary>
		/// 平效（金额）
		/// </summary>
		public decimal? pos_avgprice { get; set; }
		/// <summary>
		/// 回头率
		/// </summary>
		public decimal? pos_sheetrise { get; set; }
		/// <summary>
		/// 平均毛利金额/平效
		/// </summary>
		public decimal? avg_profitamt { get; set; }
		/// <summary>
		/// 平均毛利率
		/// </summary>
		public decimal? avg_rise { get; set; }
		/// <summary>
		/// 移动平均毛利金额
		/// </summary>
		public decimal? fifo_profitamt { get; set; }
		/// <summary>
		/// 移动平均毛利率
		/// </summary>
		public decimal? fifo_rise { get; set; }
		/// <summary>
		/// 收银净销售额
		/// </summary>
		public decimal? charge_amt { get; set; }
		/// <summary>
		/// 自定义统计1
		/// </summary>
		public decimal? num1 { get; set; }
		/// <summary>
		/// 自定义统计2
		/// </summary>
		public decimal? num2 { get; set; }
		/// <summary>
		/// 自定义统计3
		/// </summary>
		public decimal? num3 { get; set; }
		/// <summary>
		/// 自定义统计4
		/// </summary>
		public decimal? num4 { get; set; }
		/// <summary>
		/// 自定义统计5
		/// </summary>
		public decimal? num5 { get; set; }
		/// <summary>
		/// 自定义统计6
		/// </summary>
		public decimal? num6 { get; set; }
		/// <summary>
		/// 自定义统计7
		/// </summary>
		public decimal? num7 { get; set; }
		/// <summary>
		/// 自定义统计8
		/// </summary>
		public decimal? num8 { get; set; }
		/// <summary>
		/// 自定义统计9
		/// </summary>
		public decimal? num9 { get; set; }
		/// <summary>
		/// 自定义统计10
		/// </summary>
		public decimal? num10 { get; set; }
		/// <summary>
		/// Free-text flag with no values defined in this class.
		/// </summary>
		public string com_flag { get; set; }
	}
    
}
