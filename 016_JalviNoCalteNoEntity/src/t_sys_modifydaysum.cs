/*
 * Record holding item, date and branch strings, a runflag string and a nullable create_date.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// oper_date here is a string, not a DateTime, so its format is whatever the writing code puts
	/// in it.
	/// </summary>
	public class t_sys_modifydaysum : BaseEntity
	{
		/// <summary>MODIFYDAYSUM#3312-物料号#15</summary>
		public string item_no { get; set; }
		/// <summary>MODIFYDAYSUM#3312-修改日期#10</summary>
		public string oper_date { get; set; }
		/// <summary>MODIFYDAYSUM#3312-分店#93</summary>
		public string branch_no { get; set; }
		/// <summary>MODIFYDAYSUM#3312-执行中约1执行完毕约0#4</summary>
		public string runflag { get; set; }
		/// <summary>MODIFYDAYSUM#3312-时间</summary>
		public DateTime? create_date { get; set; }

	}
}
