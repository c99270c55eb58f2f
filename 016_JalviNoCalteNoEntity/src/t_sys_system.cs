/*
 * System variable record: id, name, value, description and memo strings, plus is_changed,
 * sys_ver_flag and sys_inited markers and a branch_no.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// sys_var_value is a string for every variable, so callers convert it to whatever type a given
	/// variable needs.
	/// </summary>
	public class t_sys_system : BaseEntity
	{
		/// <summary>SYSTEM#2368-系统变量编码#32</summary>
		public string sys_var_id { get; set; }
		/// <summary>SYSTEM#2368-系统变量名称#64</summary>
		public string sys_var_name { get; set; }
		/// <summary>SYSTEM#2368-系统变量值#255</summary>
		public string sys_var_value { get; set; }
		/// <summary>SYSTEM#2368-#1</summary>
		public string is_changed { get; set; }
		/// <summary>SYSTEM#2368-系统变量描述#255</summary>
		public string sys_var_desc { get; set; }
		/// <summary>SYSTEM#2368-系统变?#1</summary>
		public string sys_ver_flag { get; set; }
		/// <summary>SYSTEM#2368-</summary>
		public string sys_inited { get; set; }
		/// <summary>SYSTEM#2368-备注#255</summary>
		public string memo { get; set; }
		/// <summary>SYSTEM#2368-分店#93</summary>
		public string branch_no { get; set; }

	}
}
