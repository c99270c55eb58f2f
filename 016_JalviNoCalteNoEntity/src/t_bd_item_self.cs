using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_self 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_self : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_self()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_self()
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
			// Text, like item_no in t_bd_item_info.
			get;
			set;
		}
		/// <summary>
		/// status
		/// </summary>		
		public string status
		{
			get;
			set;
		}
		/// <summary>
		/// oper_id
		/// </summary>		
		public string oper_id
		{
			get;
			set;
		}
		/// <summary>
		/// oper_date
		/// </summary>		
		public DateTime? oper_date
		{
			// Nullable. It is null when no date is recorded.
			get;
			set;
		}
	}
}
