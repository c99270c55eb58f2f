using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_au_sheet_auditflow 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_au_sheet_auditflow : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default, and
		/// the nullable amount and dates start null.
		/// </summary>
		static t_au_sheet_auditflow()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_au_sheet_auditflow()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_id
		{
			// Marked database-generated, so the store fills it on insert.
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
		/// au_id
		/// </summary>		
		public int au_id
		{
			// Non-nullable int, so an unset au_id is saved as 0.
			get;
			set;
		}
		/// <summary>
		/// sheet_no
		/// </summary>		
		public string sheet_no
		{
			get;
			set;
		}
		/// <summary>
		/// sheet_amt
		/// </summary>		
		public decimal? sheet_amt
		{
			// Nullable, so null and 0 are different states. Null means no amount was stored.
			get;
			set;
		}
		/// <summary>
		/// is_audited
		/// </summary>		
		public string is_audited
		{
			// Held as text, as is is_pass. This class does not constrain their values.
			get;
			set;
		}
		/// <summary>
		/// oper_date
		/// </summary>		
		public DateTime? oper_date
		{
			// Nullable. It is null when no operation date was recorded.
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
		/// is_pass
		/// </summary>		
		public string is_pass
		{
			get;
			set;
		}
		/// <summary>
		/// creator
		/// </summary>		
		public string creator
		{
			get;
			set;
		}
		/// <summary>
		/// create_date
		/// </summary>		
		public DateTime? create_date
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
