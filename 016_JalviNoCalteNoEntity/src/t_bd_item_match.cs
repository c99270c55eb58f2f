using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_match 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_match : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_item_match()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_match()
		{
		}
		/// <summary>
		/// item_no
		/// </summary>		
		[Key]
		[Column(Order=0)]
		public string item_no
		{
			// First part of a two-column key with match_item_no. Column Order fixes the order in
			// which key values are given, as in Find.
			get;
			set;
		}
		/// <summary>
		/// match_item_no
		/// </summary>		
		[Key]
		[Column(Order=1)]
		public string match_item_no
		{
			// Second key part, so each item_no and match_item_no pair must be unique.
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
		public DateTime oper_date
		{
			// Non-nullable, so if unset it holds DateTime.MinValue, not null.
			get;
			set;
		}
	}
}
