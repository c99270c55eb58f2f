/*
 * Permission record for a role and a menu, with twelve separate string columns, grant0 to grant11.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// role_id matches the property name in t_sys_role, t_sys_oper_roles and t_sys_role_to_users.
	/// No grant column has a default, so each starts as null.
	/// </summary>
	public class t_sys_role_grant : BaseEntity
	{
		/// <summary>角色编号</summary>
		public string role_id { get; set; }
		/// <summary>菜单编号</summary>
		public string menu_id { get; set; }
		/// <summary>权限,保留</summary>
		public string grant0 { get; set; }
		/// <summary>权限,修改</summary>
		public string grant1 { get; set; }
		/// <summary>权限,(新增)</summary>
		public string grant2 { get; set; }
		/// <summary>权限,验证</summary>
		public string grant3 { get; set; }
		/// <summary>权限,反验</summary>
		public string grant4 { get; set; }
		/// <summary>权限,全局(不限于数据范围限制,但下级必须是本级一样，且打下标记)</summary>
		public string grant5 { get; set; }
		/// <summary>权限,查询</summary>
		public string grant6 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant7 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant8 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant9 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant10 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant11 { get; set; }

	}
}
