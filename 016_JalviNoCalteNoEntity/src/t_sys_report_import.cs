/*
 * Import setting record: date, domain name, module and submodule ids and names, menu id and name,
 * an im_flag and an im_value, all strings.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// im_datetime is a string, not a DateTime, so its format is set by whatever code writes it.
	/// </summary>
	public class t_sys_report_import : BaseEntity
	{
		/// <summary>导入日期</summary>
		public string im_datetime { get; set; }
		/// <summary>导入的域名</summary>
		public string im_dwname { get; set; }
		/// <summary>导入模块编号</summary>
		public string im_model_id { get; set; }
		/// <summary>导入模块名称</summary>
		public string im_model_name { get; set; }
		/// <summary>导入二级模块编号</summary>
		public string im_submodel_id { get; set; }
		/// <summary>导入二级模块名称</summary>
		public string im_submodel_name { get; set; }
		/// <summary>导入菜单id</summary>
		public string im_menu_id { get; set; }
		/// <summary>导入菜单名称</summary>
		public string im_menu_name { get; set; }
		/// <summary>是否开启标志(1开启0关闭)</summary>
		public string im_flag { get; set; }
		/// <summary>导入值</summary>
		public string im_value { get; set; }

	}
}
