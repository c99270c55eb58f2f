/*
 * Holds only menu_id, an int grant_id and buttons, with the same names and types as the first
 * three properties of t_sys_menu_grant.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_menu_grant_reg : BaseEntity
	{
		/// <summary>菜单编号#12</summary>
		public string menu_id { get; set; }
		/// <summary>明细权限号#38</summary>
		public int grant_id { get; set; }
		/// <summary>按钮权限</summary>
		public string buttons { get; set; }

	}
}
