using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_class_time 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_class_time : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_class_time()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_class_time()
		{
		}
		/// <summary>
		/// flow_no
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_no
		{
			// Marked database-generated, so the store fills it on insert.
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
			// Held as text, as is end_time, so comparison orders by characters. For example,
			// "9:00" sorts after "10:00".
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
		/// class_days
		/// </summary>		
		public int class_days
		{
			// Non-nullable, so an unset value is saved as 0.
			get;
			set;
		}
	}
}
