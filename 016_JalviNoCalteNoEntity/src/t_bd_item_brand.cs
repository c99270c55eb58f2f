using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_brand 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_brand : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_brand()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_brand()
		{
		}
		/// <summary>
		/// item_brand
		/// </summary>		
		[Key]
		public string item_brand
		{
			// Primary key that is not generated, so it must be set, non-null and unique, before
			// insert.
			get;
			set;
		}
		/// <summary>
		/// item_brandname
		/// </summary>		
		public string item_brandname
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
		/// brand_parent
		/// </summary>		
		public string brand_parent
		{
			// Same text type as item_brand.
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
		public decimal? comp_rate
		{
			// Nullable here, while t_bd_item_cls.comp_rate is non-nullable, so copying across
			// needs a default for null.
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
		/// licence_type
		/// </summary>		
		public string licence_type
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
