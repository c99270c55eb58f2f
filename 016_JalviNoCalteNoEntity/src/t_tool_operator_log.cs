/*
 * Tool operation log record with flow_id, a required oper_date, operator, log and update types, a
 * transno, a description and a memo.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Unlike t_sys_operator_log, flow_id carries no identity attribute here. oper_date is a
	/// non-nullable DateTime that reads DateTime.MinValue if never set.
	/// </summary>
	public class t_tool_operator_log : BaseEntity
	{
		/// <summary>TOOL_OPERATOR_LOG#1497-流水id#38</summary>
		public decimal flow_id { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-操作日期</summary>
		public DateTime oper_date { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-操作员#21</summary>
		public string oper_id { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-修改类型#2</summary>
		public string logtype { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-数据修改类型#20</summary>
		public string update_type { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-?#10</summary>
		public string transno { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-说明#255</summary>
		public string description { get; set; }
		/// <summary>TOOL_OPERATOR_LOG#1497-备注#40</summary>
		public string memo { get; set; }

	}
}
