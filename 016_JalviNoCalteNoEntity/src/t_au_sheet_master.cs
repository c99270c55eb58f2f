using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_au_sheet_master 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_au_sheet_master : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_au_sheet_master()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_au_sheet_master()
		{
		}
		/// <summary>
		/// sheet_no
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public string sheet_no
		{
			// Marked store-generated, so the database supplies it on insert.
			get;
			set;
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
		/// real_cnt
		/// </summary>		
		public int real_cnt
		{
			// Non-nullable, so unset saves as 0. A null from t_au_project_master.real_cnt cannot
			// be assigned here without a conversion.
			get;
			set;
		}
		/// <summary>
		/// au_id
		/// </summary>		
		public int au_id
		{
			get;
			set;
		}
		/// <summary>
		/// audit_status
		/// </summary>		
		public string audit_status
		{
			get;
			set;
		}
	}
}
