/*
 * Pairs an oper_id with a role_id, the property name t_sys_role also uses.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_oper_roles : BaseEntity
	{
		/// <summary>OPER_ROLES#3889-操作员#22</summary>
		public string oper_id { get; set; }
		/// <summary>OPER_ROLES#3889-角色#15</summary>
		public string role_id { get; set; }

	}
}
