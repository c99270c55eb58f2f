/*
 * Log record pairing a decimal flow_id and msg_id with a msg_flag string, an operator id and a
 * nullable oper_date.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Both ids are non-nullable decimals and start at 0.
	/// </summary>
	public class t_sys_mailmsg_log : BaseEntity
	{
		/// <summary>MAILMSG_LOG#2228-流水号#38</summary>
		public decimal flow_id { get; set; }
		/// <summary>MAILMSG_LOG#2228-#38</summary>
		public decimal msg_id { get; set; }
		/// <summary>MAILMSG_LOG#2228-状态#2</summary>
		public string msg_flag { get; set; }
		/// <summary>MAILMSG_LOG#2228-操作员#21</summary>
		public string oper_id { get; set; }
		/// <summary>MAILMSG_LOG#2228-操作时间</summary>
		public DateTime? oper_date { get; set; }

	}
}
