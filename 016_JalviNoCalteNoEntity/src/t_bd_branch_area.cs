using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_area 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_area : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_branch_area()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_area()
		{
		}
		/// <summary>
		/// branch_clsno
		/// </summary>		
		[Key]
		public string branch_clsno
		{
			// Primary key that is not generated, so it must be set, non-null and unique, before
			// insert.
			get;
			set;
		}
		/// <summary>
		/// branch_clsname
		/// </summary>		
		public string branch_clsname
		{
			get;
			set;
		}
		/// <summary>
		/// branch_flag
		/// </summary>		
		public string branch_flag
		{
			get;
			set;
		}
		/// <summary>
		/// branch_cls_parent
		/// </summary>		
		public string branch_cls_parent
		{
			// Same text type as branch_clsno.
			get;
			set;
		}
		/// <summary>
		/// branch_display_flag
		/// </summary>		
		public string branch_display_flag
		{
			get;
			set;
		}
	}
}
