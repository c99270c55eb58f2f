using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_basecode_type 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_basecode_type : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. All three fields are text and start null.
		/// </summary>
		static t_bd_basecode_type()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_basecode_type()
		{
		}
		/// <summary>
		/// type_no
		/// </summary>		
		public string type_no
		{
			get;
			set;
		}
		/// <summary>
		/// type_name
		/// </summary>		
		public string type_name
		{
			get;
			set;
		}
		/// <summary>
		/// use_flag
		/// </summary>		
		public string use_flag
		{
			// Held as text. Its values are not constrained here.
			get;
			set;
		}
	}
}
