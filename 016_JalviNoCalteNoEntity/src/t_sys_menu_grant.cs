/*
 * Per-menu grant record: a menu_id string, an int grant_id, a buttons string, a func_id, six
 * string grant columns grant0 to grant5, and an other string.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Each grant is its own string property, so code reads and writes them one at a time, not as a
	/// list.
	/// </summary>
	public class t_sys_menu_grant : BaseEntity
	{
		/// <summary>菜单编号</summary>
		public string menu_id { get; set; }
		/// <summary>明细权限号</summary>
		public int grant_id { get; set; }
		/// <summary>按钮权限</summary>
		public string buttons { get; set; }
		/// <summary>功能点编号</summary>
		public string func_id { get; set; }
		/// <summary>权限,保留</summary>
		public string grant0 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant1 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant2 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant3 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant4 { get; set; }
		/// <summary>权限,保留</summary>
		public string grant5 { get; set; }
		/// <summary>其他</summary>
		public string other { get; set; }

	}
}
