using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_bd_branch_info_weixin 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_bd_branch_info_weixin : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_bd_branch_info_weixin()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_bd_branch_info_weixin()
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
		/// branch_name
		/// </summary>		
		public string branch_name
		{
			get;
			set;
		}
		/// <summary>
		/// branch_address
		/// </summary>		
		public string branch_address
		{
			get;
			set;
		}
		/// <summary>
		/// descinfo
		/// </summary>		
		public string descinfo
		{
			get;
			set;
		}
		/// <summary>
		/// Tel
		/// </summary>		
		public string Tel
		{
			// Capitalised as Tel. C# names are case-sensitive, so it must be written as declared.
			get;
			set;
		}
		/// <summary>
		/// longitude
		/// </summary>		
		public decimal? longitude
		{
			// Nullable, as is latitude. Because 0 is a real coordinate, test HasValue rather than
			// comparing with 0.
			get;
			set;
		}
		/// <summary>
		/// latitude
		/// </summary>		
		public decimal? latitude
		{
			get;
			set;
		}
		/// <summary>
		/// provice
		/// </summary>		
		public string provice
		{
			get;
			set;
		}
		/// <summary>
		/// city
		/// </summary>		
		public string city
		{
			get;
			set;
		}
		/// <summary>
		/// saletime
		/// </summary>		
		public string saletime
		{
			// Held as text.
			get;
			set;
		}
	}
}
