using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_cls_yz 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_cls_yz : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. All fields are text and start null.
		/// </summary>
		static t_bd_item_cls_yz()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_cls_yz()
		{
		}
		/// <summary>
		/// item_clsno
		/// </summary>		
		public string item_clsno
		{
			get;
			set;
		}
		/// <summary>
		/// item_clsname
		/// </summary>		
		public string item_clsname
		{
			get;
			set;
		}
		/// <summary>
		/// cls_parent
		/// </summary>		
		public string cls_parent
		{
			// Same text type as item_clsno.
			get;
			set;
		}
		/// <summary>
		/// is_parent
		/// </summary>		
		public string is_parent
		{
			// Held as text.
			get;
			set;
		}
	}
}
