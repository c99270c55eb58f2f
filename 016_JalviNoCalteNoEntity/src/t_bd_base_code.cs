using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_base_code 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_base_code : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors. Every field is text and starts null.
		/// </summary>
		static t_bd_base_code()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_base_code()
		{
		}
		/// <summary>
		/// type_no
		/// </summary>		
		public string type_no
		{
			// Same name and text type as t_bd_basecode_type.type_no.
			get;
			set;
		}
		/// <summary>
		/// code_id
		/// </summary>		
		public string code_id
		{
			get;
			set;
		}
		/// <summary>
		/// code_name
		/// </summary>		
		public string code_name
		{
			get;
			set;
		}
		/// <summary>
		/// english_name
		/// </summary>		
		public string english_name
		{
			get;
			set;
		}
		/// <summary>
		/// code_type
		/// </summary>		
		public string code_type
		{
			// Held as text. Its values are not constrained here.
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
