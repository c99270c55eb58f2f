using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_au_project_detail 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_au_project_detail : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_au_project_detail()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_au_project_detail()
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
			// Non-nullable int, unlike the text fields, so unset means 0.
			get;
			set;
		}
		/// <summary>
		/// is_pointed
		/// </summary>		
		public string is_pointed
		{
			// Held as text. The values it may take are not constrained here.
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
