using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_appointment_time 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_appointment_time : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_appointment_time()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_appointment_time()
		{
		}
		/// <summary>
		/// time_no
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Key]
		public decimal time_no
		{
			get;
			set;
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		public decimal flow_id
		{
			get;
			set;
		}
		/// <summary>
		/// begin_time
		/// </summary>		
		public string begin_time
		{
			// Held as text, as is end_time, so comparing them orders by characters. For example,
			// "9:00" sorts after "10:00" unless hours are zero-padded.
			get;
			set;
		}
		/// <summary>
		/// end_time
		/// </summary>		
		public string end_time
		{
			get;
			set;
		}
		/// <summary>
		/// vip_qty
		/// </summary>		
		public int? vip_qty
		{
			// Nullable, so null differs from 0.
			get;
			set;
		}
	}
}
