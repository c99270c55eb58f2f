using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_cls 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_cls : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_cls()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_cls()
		{
		}
		/// <summary>
		/// item_clsno
		/// </summary>		
		[Key]
		public string item_clsno
		{
			// Primary key that is not generated, so it must be set, non-null and unique, before
			// insert.
			get;
			set;
		}
		/// <summary>
		/// item_clsname
		/// </summary>		
		public string item_clsname
		{
			get;
			set;
		}
		/// <summary>
		/// item_flag
		/// </summary>		
		public string item_flag
		{
			get;
			set;
		}
		/// <summary>
		/// cls_parent
		/// </summary>		
		public string cls_parent
		{
			get;
			set;
		}
		/// <summary>
		/// display_flag
		/// </summary>		
		public string display_flag
		{
			get;
			set;
		}
		/// <summary>
		/// return_rate
		/// </summary>		
		public decimal? return_rate
		{
			get;
			set;
		}
		/// <summary>
		/// comp_rate
		/// </summary>		
		public decimal comp_rate
		{
			// Non-nullable, unlike return_rate and t_bd_item_brand.comp_rate, so an unset value is
			// saved as 0.
			get;
			set;
		}
		/// <summary>
		/// trans_flag
		/// </summary>		
		public string trans_flag
		{
			get;
			set;
		}
		/// <summary>
		/// net_flag
		/// </summary>		
		public string net_flag
		{
			get;
			set;
		}
	}
}
