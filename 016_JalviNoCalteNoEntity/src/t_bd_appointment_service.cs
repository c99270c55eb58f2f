using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_appointment_service 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_appointment_service : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_appointment_service()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_appointment_service()
		{
		}
		/// <summary>
		/// flow_no
		/// </summary>		
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_no
		{
			// Database-generated key that the store assigns on insert.
			get;
			set;
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		public decimal flow_id
		{
			// Not the key here. It has the same decimal type as t_bd_appointment_set.flow_id, and
			// unset means 0.
			get;
			set;
		}
		/// <summary>
		/// service_id
		/// </summary>		
		public string service_id
		{
			get;
			set;
		}
	}
}
