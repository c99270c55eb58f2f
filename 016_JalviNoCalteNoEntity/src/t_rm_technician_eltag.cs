using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_rm_technician_eltag 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_rm_technician_eltag : BaseEntity
	{
		/// <summary>
		/// Partial class, so other members may be declared in another file. The static and default
		/// constructors are empty, so every field starts at its type default.
		/// </summary>
		static t_rm_technician_eltag()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_rm_technician_eltag()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_id
		{
			// Marked database-generated, so the store assigns it on insert.
			get;
			set;
		}
		/// <summary>
		/// tag_id
		/// </summary>		
		public decimal tag_id
		{
			get;
			set;
		}
		/// <summary>
		/// technician_no
		/// </summary>		
		public string technician_no
		{
			get;
			set;
		}
		/// <summary>
		/// tag_num
		/// </summary>		
		public decimal tag_num
		{
			// Non-nullable, so an unset count is saved as 0, not null.
			get;
			set;
		}
	}
}
