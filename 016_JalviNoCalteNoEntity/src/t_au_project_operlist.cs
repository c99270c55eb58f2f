using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_au_project_operlist 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_au_project_operlist : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_au_project_operlist()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_au_project_operlist()
		{
		}
		/// <summary>
		/// sheet_id
		/// </summary>		
		public string sheet_id
		{
			get;
			set;
		}
		/// <summary>
		/// au_id
		/// </summary>		
		public int au_id
		{
			// Non-nullable, so an unset au_id is saved as 0.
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
		/// check_amt
		/// </summary>		
		public decimal? check_amt
		{
			// Nullable, so a null check_amt differs from 0.
			get;
			set;
		}
	}
}
