using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_base_classes 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_base_classes : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_base_classes()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_base_classes()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_id
		{
			// Marked database-generated, so the store fills it on insert. t_bd_class_time.flow_id
			// has the same decimal type.
			get;
			set;
		}
		/// <summary>
		/// class_name
		/// </summary>		
		public string class_name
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
		/// class_del
		/// </summary>		
		public string class_del
		{
			// Held as text.
			get;
			set;
		}
	}
}
