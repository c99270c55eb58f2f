/*
 * Submenu record with string sub_id and sub_name and an int? sub_order that is null until set.
 */
namespace JalviNo.CalteNo.Entity
{
	public class t_sys_menu_sub : BaseEntity
	{
		/// <summary>二级菜单编码#30</summary>
		public string sub_id { get; set; }
		/// <summary>二级菜单名称#30</summary>
		public string sub_name { get; set; }
		/// <summary>排序</summary>
		public int? sub_order { get; set; }

	}
}
