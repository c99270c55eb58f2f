using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_item_info 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_item_info : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_branch_item_info()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_item_info()
		{
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			get;
			set;
		}
		/// <summary>
		/// item_no
		/// </summary>		
		public string item_no
		{
			get;
			set;
		}
		/// <summary>
		/// min_qty
		/// </summary>		
		public decimal? min_qty
		{
			// Both bounds are nullable and independent. Nothing in this class keeps min_qty at or
			// below max_qty.
			get;
			set;
		}
		/// <summary>
		/// max_qty
		/// </summary>		
		public decimal? max_qty
		{
			get;
			set;
		}
	}
}
