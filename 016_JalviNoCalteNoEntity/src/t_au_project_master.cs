using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_au_project_master 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_au_project_master : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_au_project_master()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_au_project_master()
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
		/// trans_type
		/// </summary>		
		public string trans_type
		{
			get;
			set;
		}
		/// <summary>
		/// sheet_name
		/// </summary>		
		public string sheet_name
		{
			get;
			set;
		}
		/// <summary>
		/// is_audited
		/// </summary>		
		public string is_audited
		{
			get;
			set;
		}
		/// <summary>
		/// max_cnt
		/// </summary>		
		public int? max_cnt
		{
			// Nullable, as is real_cnt. t_au_sheet_master.real_cnt is non-nullable, so a null has
			// to be mapped, for example with real_cnt ?? 0, before copying across.
			get;
			set;
		}
		/// <summary>
		/// real_cnt
		/// </summary>		
		public int? real_cnt
		{
			get;
			set;
		}
		/// <summary>
		/// is_amt
		/// </summary>		
		public string is_amt
		{
			// Held as text, as is amt_type.
			get;
			set;
		}
		/// <summary>
		/// amt_type
		/// </summary>		
		public string amt_type
		{
			get;
			set;
		}
		/// <summary>
		/// table_name
		/// </summary>		
		public string table_name
		{
			get;
			set;
		}
	}
}
