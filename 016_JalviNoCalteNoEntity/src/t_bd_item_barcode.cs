using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_barcode 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_barcode : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_barcode()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_barcode()
		{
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
		/// item_barcode
		/// </summary>		
		public string item_barcode
		{
			// Held as text, so leading zeros are kept exactly as written.
			get;
			set;
		}
		/// <summary>
		/// modify_date
		/// </summary>		
		public DateTime? modify_date
		{
			// Nullable. It is null when no date is recorded.
			get;
			set;
		}
	}
}
