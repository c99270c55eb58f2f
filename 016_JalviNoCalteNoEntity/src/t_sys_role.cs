/*
 * Role record with id, name, branch and memo strings.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// The branch property is named branch here, not branch_no as in most other records.
	/// </summary>
	public class t_sys_role : BaseEntity
	{
		/// <summary>ROLE#1360-角色编号#21</summary>
		public string role_id { get; set; }
		/// <summary>ROLE#1360-角色名称#32</summary>
		public string role_name { get; set; }
		/// <summary>ROLE#1360-分店#93</summary>
		public string branch { get; set; }
		/// <summary>ROLE#1360-备注#150</summary>
		public string memo { get; set; }

	}
}
