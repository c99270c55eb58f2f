using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Auto-replenishment schedule per branch and item sub-category, with one string flag per
	/// weekday marking whether that day is computed.
	/// </summary>
	public class t_im_autoplan_set :BaseEntity
	{
		/// <summary>
		/// 部门编码            
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 商品小类            
		/// </summary>
		public string item_clsno { get; set; }
		/// <summary>
		/// 周一是否计算            
		/// </summary>
		public string monday { get; set; }
		/// <summary>
		/// 周二是否计算            
		/// </summary>
		public string tuesday { get; set; }
		/// <summary>
		/// 周三是否计算            
		/// </summary>
		public string wednesday { get; set; }
		/// <summary>
		/// 周四是否计算            
		/// </summary>
		public string thursday { get; set; }
		/// <summary>
		/// 周五是否计算            
		/// </summary>
		public string friday { get; set; }
		/// <summary>
		/// 周六是否计算            
		/// </summary>
		public string saturday { get; set; }
		/// <summary>
		/// 周日是否计算            
		/// </summary>
		public string sunday { get; set; }
	}

}
