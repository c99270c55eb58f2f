/*
 * Machine record: a mac_addr string, computer name, branch, remark and operator, an int?
 * approval_flag, and non-nullable create and update times.
 */
using System;


namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Both DateTime properties are non-nullable, so an instance that never sets them reads
	/// DateTime.MinValue.
	/// </summary>
	public class t_sys_mac : BaseEntity
	{
		/// <summary>MAC#3891-标识</summary>
		public string mac_addr { get; set; }
		/// <summary>MAC#3891-电脑名称</summary>
		public string computer_name { get; set; }
		/// <summary>MAC#3891-允许进入标记</summary>
		public int? approval_flag { get; set; }
		/// <summary>MAC#3891-分店#93</summary>
		public string branch_no { get; set; }
		/// <summary>MAC#3891-备注</summary>
		public string remark { get; set; }
		/// <summary>MAC#3891-建档日期</summary>
		public DateTime create_time { get; set; }
		/// <summary>MAC#3891-上次修改日期</summary>
		public DateTime last_update_time { get; set; }
		/// <summary>MAC#3891-操作员#21</summary>
		public string oper_id { get; set; }

	}
}
