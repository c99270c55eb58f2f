using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_info_his 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_info_his
	{
		/// <summary>
		/// Unlike the other records here, this class does not derive from BaseEntity, so it has
		/// none of BaseEntity's members.
		/// </summary>
		static t_bd_branch_info_his()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_info_his()
		{
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			// Text, like t_bd_branch_info.branch_no.
			get;
			set;
		}
		/// <summary>
		/// branch_name
		/// </summary>		
		public string branch_name
		{
			get;
			set;
		}
	}
}
