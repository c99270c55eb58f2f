using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_item_place 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_item_place : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. Every field is text and starts null.
		/// </summary>
		static t_bd_item_place()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_item_place()
		{
		}
		/// <summary>
		/// place_no
		/// </summary>		
		public string place_no
		{
			get;
			set;
		}
		/// <summary>
		/// place_name
		/// </summary>		
		public string place_name
		{
			get;
			set;
		}
		/// <summary>
		/// parent_place
		/// </summary>		
		public string parent_place
		{
			// Same text type as place_no.
			get;
			set;
		}
		/// <summary>
		/// status
		/// </summary>		
		public string status
		{
			get;
			set;
		}
		/// <summary>
		/// place_desc
		/// </summary>		
		public string place_desc
		{
			get;
			set;
		}
		/// <summary>
		/// branch_no
		/// </summary>		
		public string branch_no
		{
			// Text, like branch_no in the branch records.
			get;
			set;
		}
	}
}
