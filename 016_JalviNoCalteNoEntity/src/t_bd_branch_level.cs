using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_level 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_level : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_branch_level()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_level()
		{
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
		/// branch_sub
		/// </summary>		
		public string branch_sub
		{
			get;
			set;
		}
		/// <summary>
		/// branch_level
		/// </summary>		
		public short? branch_level
		{
			// short?, so values run from -32768 to 32767, and null differs from 0.
			get;
			set;
		}
	}
}
