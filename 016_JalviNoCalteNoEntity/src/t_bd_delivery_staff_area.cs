using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_delivery_staff_area 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_delivery_staff_area : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. Both fields are text and start null.
		/// </summary>
		static t_bd_delivery_staff_area()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_delivery_staff_area()
		{
		}
		/// <summary>
		/// delivery_staff_id
		/// </summary>		
		public string delivery_staff_id
		{
			get;
			set;
		}
		/// <summary>
		/// area_id
		/// </summary>		
		public string area_id
		{
			// Text, like delivery_staff_id.
			get;
			set;
		}
	}
}
