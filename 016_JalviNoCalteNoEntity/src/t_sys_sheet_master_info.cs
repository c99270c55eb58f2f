/*
 * Holds eleven string properties for a sheet: a main name, a template name, and title description,
 * code and text. It also has print, display, header-footer and type flags, other properties and an
 * operator id.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Every property is a string, the flags included, so nothing here is parsed or range-checked,
	/// and each value starts as null.
	/// </summary>
	public class t_sys_sheet_master_info : BaseEntity
	{
		/// <summary>SHEET_MASTER_INFO#21-&#20027;体名称#30</summary>
		public string main_name { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-&#27169;?#30</summary>
		public string template_name { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-?#30</summary>
		public string title_desc { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-?#30</summary>
		public string title_code { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-?#30</summary>
		public string title_text { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-#30</summary>
		public string print_flag { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-#30</summary>
		public string display_flag { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-报?#30</summary>
		public string headfooter_flag { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-#30</summary>
		public string type_flag { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-#30</summary>
		public string other_property { get; set; }
		/// <summary>SHEET_MASTER_INFO#21-?#30</summary>
		public string oper_id { get; set; }

	}
}
