using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_appointment_set 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_appointment_set : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so the int fields start at 0 until set.
		/// </summary>
		static t_bd_appointment_set()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_appointment_set()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public decimal flow_id
		{
			// Database-generated key that the store assigns on insert.
			get;
			set;
		}
		/// <summary>
		/// app_qty
		/// </summary>		
		public int app_qty
		{
			// Non-nullable, as are app_interval and better_arrive, so an unset value is saved as 0
			// rather than null.
			get;
			set;
		}
		/// <summary>
		/// app_interval
		/// </summary>		
		public int app_interval
		{
			get;
			set;
		}
		/// <summary>
		/// better_arrive
		/// </summary>		
		public int better_arrive
		{
			get;
			set;
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			get;
			set;
		}
		/// <summary>
		/// auto_confirm
		/// </summary>		
		public string auto_confirm
		{
			get;
			set;
		}
		/// <summary>
		/// time_type
		/// </summary>		
		public string time_type
		{
			get;
			set;
		}
		/// <summary>
		/// time_days
		/// </summary>		
		public int? time_days
		{
			// Nullable, unlike the other counts here, so null differs from 0.
			get;
			set;
		}
	}
}
