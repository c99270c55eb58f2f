using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_instructions 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_instructions : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_instructions()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_instructions()
		{
		}
		/// <summary>
		/// item_no
		/// </summary>		
		[Key]
		[Column(Order=0)]
		public string item_no
		{
			// Sole key column that is not generated, so it must be set, non-null and unique,
			// before insert.
			get;
			set;
		}
		/// <summary>
		/// item_instructions
		/// </summary>		
		public string item_instructions
		{
			get;
			set;
		}
		/// <summary>
		/// update_date
		/// </summary>		
		public DateTime? update_date
		{
			// Nullable. It is null when no update is recorded.
			get;
			set;
		}
		/// <summary>
		/// update_oper_id
		/// </summary>		
		public string update_oper_id
		{
			get;
			set;
		}
		/// <summary>
		/// memo
		/// </summary>		
		public string memo
		{
			get;
			set;
		}
	}
}
