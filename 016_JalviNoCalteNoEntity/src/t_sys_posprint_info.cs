/*
 * Per-branch printer setting: print type, port, printer name and a paper-cut command, all stored
 * as strings.
 */
namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// No property has a default, so every value starts as null.
	/// </summary>
	public class t_sys_posprint_info : BaseEntity
	{
		/// <summary>POSPRINT_INFO#3009-分店</summary>
		public string branch_no { get; set; }
		/// <summary>POSPRINT_INFO#3009-打印类型</summary>
		public string print_type { get; set; }
		/// <summary>POSPRINT_INFO#3009-串口号(channel)#50</summary>
		public string com_no { get; set; }
		/// <summary>POSPRINT_INFO#3009-打印机名称(纸张格子类型)#200</summary>
		public string printer_name { get; set; }
		/// <summary>POSPRINT_INFO#3009-切纸命令#100</summary>
		public string cutpaper_order { get; set; }

	}
}
