/*
 * Pairs a user_id string with a role_id string and holds nothing else.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_role_to_users : BaseEntity
	{
		/// <summary>用户ID</summary>
		public string user_id { get; set; }
		/// <summary>角色编号</summary>
		public string role_id { get; set; }

	}
}
