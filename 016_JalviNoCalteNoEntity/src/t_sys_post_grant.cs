/*
 * Permission record for a post and a menu: post_id and menu_id strings followed by thirteen
 * separate string columns, grant0 to grant12.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Compared with t_sys_menu_grant, this class adds grant6 to grant12, and t_sys_role_grant
	/// stops at grant11. Code that copies grants between these record types by column number must
	/// handle the columns the other side lacks.
	/// </summary>
	public class t_sys_post_grant : BaseEntity
	{
		/// <summary>POST_GRANT#2397-职务编号#11</summary>
		public string post_id { get; set; }
		/// <summary>POST_GRANT#2397-菜单号#15</summary>
		public string menu_id { get; set; }
		/// <summary>POST_GRANT#2397-权限,保留#1</summary>
		public string grant0 { get; set; }
		/// <summary>POST_GRANT#2397-权限#32</summary>
		public string grant1 { get; set; }
		/// <summary>POST_GRANT#2397-权限#32</summary>
		public string grant2 { get; set; }
		/// <summary>POST_GRANT#2397-加单#1</summary>
		public string grant3 { get; set; }
		/// <summary>POST_GRANT#2397-改单#1</summary>
		public string grant4 { get; set; }
		/// <summary>POST_GRANT#2397-查询#1</summary>
		public string grant5 { get; set; }
		/// <summary>POST_GRANT#2397-查看成本#1</summary>
		public string grant6 { get; set; }
		/// <summary>POST_GRANT#2397-导出#1</summary>
		public string grant7 { get; set; }
		/// <summary>POST_GRANT#2397-打印#1</summary>
		public string grant8 { get; set; }
		/// <summary>POST_GRANT#2397-#1</summary>
		public string grant9 { get; set; }
		/// <summary>POST_GRANT#2397-#1</summary>
		public string grant10 { get; set; }
		/// <summary>POST_GRANT#2397-#1</summary>
		public string grant11 { get; set; }
		/// <summary>POST_GRANT#2397-#</summary>
		public string grant12 { get; set; }

	}
}
