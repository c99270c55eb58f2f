/*
 * Log record with flow_id, branch, operator, a nullable date, grant id, log type, item number, a
 * sheet_no string and free-form context text.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// flow_id is a plain decimal with no identity attribute, so it stays 0 unless a caller assigns
	/// it.
	/// </summary>
	public class t_sys_sales_log : BaseEntity
	{
		/// <summary>SALES_LOG#1505-流水id</summary>
		public decimal flow_id { get; set; }
		/// <summary>SALES_LOG#1505-分店编号#93</summary>
		public string branch_no { get; set; }
		/// <summary>SALES_LOG#1505-操作员id#40</summary>
		public string oper_id { get; set; }
		/// <summary>SALES_LOG#1505-</summary>
		public DateTime? oper_date { get; set; }
		/// <summary>SALES_LOG#1505-授权单据类型#20</summary>
		public string grant_id { get; set; }
		/// <summary>SALES_LOG#1505-日志类型#6</summary>
		public string log_type { get; set; }
		/// <summary>SALES_LOG#1505-商品编号#15</summary>
		public string item_no { get; set; }
		/// <summary>SALES_LOG#1505-单据类型#2</summary>
		public string sheet_no { get; set; }
		/// <summary>SALES_LOG#1505-相关内容</summary>
		public string context { get; set; }

	}
}
