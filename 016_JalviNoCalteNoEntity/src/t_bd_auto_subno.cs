using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_auto_subno 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_auto_subno : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_auto_subno()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_auto_subno()
		{
		}
		/// <summary>
		/// item_clsno
		/// </summary>		
		public string item_clsno
		{
			get;
			set;
		}
		/// <summary>
		/// auto_num
		/// </summary>		
		public decimal auto_num
		{
			// Non-nullable, so a new row starts at 0 until set.
			get;
			set;
		}
		/// <summary>
		/// num1
		/// </summary>		
		public decimal? num1
		{
			// Nullable, as is num2, so null differs from 0.
			get;
			set;
		}
		/// <summary>
		/// num2
		/// </summary>		
		public decimal? num2
		{
			get;
			set;
		}
		/// <summary>
		/// other1
		/// </summary>		
		public string other1
		{
			// Text, as is other2, so it starts null.
			get;
			set;
		}
		/// <summary>
		/// other2
		/// </summary>		
		public string other2
		{
			get;
			set;
		}
	}
}
