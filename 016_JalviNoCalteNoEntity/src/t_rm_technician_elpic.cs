using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// 实体类t_rm_technician_elpic 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public partial class t_rm_technician_elpic : BaseEntity
	{
		/// <summary>
		/// Partial class with empty constructors, so every field starts at its type default.
		/// </summary>
		static t_rm_technician_elpic()
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public t_rm_technician_elpic()
		{
		}
		/// <summary>
		/// flow_id
		/// </summary>		
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public decimal flow_id
		{
			// Database-generated key that the store assigns on insert.
			get;
			set;
		}
		/// <summary>
		/// evaluate_id
		/// </summary>		
		public decimal evaluate_id
		{
			// Same decimal type as t_rm_technician_evaluate.flow_id. It is non-nullable, so unset
			// means 0.
			get;
			set;
		}
		/// <summary>
		/// evaluate_pic
		/// </summary>		
		public string evaluate_pic
		{
			get;
			set;
		}
	}
}
