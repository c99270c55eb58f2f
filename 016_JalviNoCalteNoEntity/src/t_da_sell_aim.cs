/*
 * Monthly row per branch: year_month as text, with month_aim and month_sell side by side as
 * nullable decimals, and flag as a free string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_da_sell_aim :BaseEntity
	{
		/// <summary>
		/// 年月
		/// </summary>
		public string year_month { get; set; }
		/// <summary>
		/// 组织编码
		/// </summary>
		public string branch_no { get; set; }
		public decimal? month_aim { get; set; }
		public decimal? month_sell { get; set; }
		public string flag { get; set; }
	}
    
}
