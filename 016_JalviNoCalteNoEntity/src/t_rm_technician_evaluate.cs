using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_rm_technician_evaluate 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_rm_technician_evaluate : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_rm_technician_evaluate()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_rm_technician_evaluate()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_id
		{
			// Database-generated key. t_rm_technician_elpic.evaluate_id has the same decimal type.
			get;
			set;
		}
		/// <summary>
		/// v_guid
		/// </summary>		
		public string v_guid
		{
			get;
			set;
		}
		/// <summary>
		/// evaluate_text
		/// </summary>		
		public string evaluate_text
		{
			get;
			set;
		}
		/// <summary>
		/// evaluate_num
		/// </summary>		
		public decimal evaluate_num
		{
			// Non-nullable, so an unset rating is saved as 0.
			get;
			set;
		}
		/// <summary>
		/// card_id
		/// </summary>		
		public string card_id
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
