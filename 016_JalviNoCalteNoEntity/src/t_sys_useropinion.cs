/*
 * Feedback record with a decimal opinion_id, a nullable date, context text and a status.
 */
using System;


namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// opinion_id is non-nullable and starts at 0.
	/// </summary>
	public class t_sys_useropinion : BaseEntity
	{
		/// <summary>宝贝意见编号</summary>
		public decimal opinion_id { get; set; }
		/// <summary>建议日期</summary>
		public DateTime? opinion_date { get; set; }
		/// <summary>备注</summary>
		public string context { get; set; }
		/// <summary>状态</summary>
		public string status { get; set; }

	}
}
