using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_appointment_week 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_appointment_week : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_appointment_week()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_appointment_week()
		{
		}
		/// <summary>
		/// week_no
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public decimal week_no
		{
			// Database-generated key that the store assigns on insert.
			get;
			set;
		}
		/// <summary>
		/// time_no
		/// </summary>		
		public decimal time_no
		{
			// Same decimal type as t_bd_appointment_time.time_no, and unset means 0.
			get;
			set;
		}
		/// <summary>
		/// week_val
		/// </summary>		
		public string week_val
		{
			// Held as text.
			get;
			set;
		}
	}
}
