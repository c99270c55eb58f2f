using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_cls_weixin 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_cls_weixin : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. Both fields are text and start null.
		/// </summary>
		static t_bd_item_cls_weixin()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_cls_weixin()
		{
		}
		/// <summary>
		/// item_clsno
		/// </summary>		
		public string item_clsno
		{
			// Same text type as t_bd_item_cls.item_clsno.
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
	}
}
