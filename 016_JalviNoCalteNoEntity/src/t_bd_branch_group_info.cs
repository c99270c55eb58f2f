using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_group_info 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_group_info : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. Every field is text and starts null.
		/// </summary>
		static t_bd_branch_group_info()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_group_info()
		{
		}
		/// <summary>
		/// group_id
		/// </summary>		
		public string group_id
		{
			get;
			set;
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			// Text, like branch_no in t_bd_branch_info.
			get;
			set;
		}
		/// <summary>
		/// memo
		/// </summary>		
		public string memo
		{
			get;
			set;
		}
	}
}
