/*
 * Register status record for a branch and register. It holds identifiers, the MAC, host address
 * and name, the trading date, amount and order count, last login time and cashier, status and
 * other text, a client version and the com_flag, ydpos_flag and hd_flag columns. The class stores
 * values only and computes none of the totals.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// last_time is a non-nullable DateTime, while amount and order_qty are decimal?. An unset
	/// total therefore reads null, but an unset login time reads DateTime.MinValue. oper_date is a
	/// string, not a date, and flow_id starts at 0 with no generation attribute here.
	/// </summary>
	public class t_sys_pos_status : BaseEntity
	{
		/// <summary>POS_STATUS#3008-流水号</summary>
		public decimal flow_id { get; set; }
		/// <summary>POS_STATUS#3008-分店</summary>
		public string branch_no { get; set; }
		/// <summary>POS_STATUS#3008-收银机号#30</summary>
		public string pos_id { get; set; }
		/// <summary>POS_STATUS#3008-收银机MAC#20</summary>
		public string pos_mac { get; set; }
		/// <summary>POS_STATUS#3008-收银机描述#30</summary>
		public string pos_desc { get; set; }
		/// <summary>POS_STATUS#3008-收银机仓位#30</summary>
		public string pos_store { get; set; }
		/// <summary>POS_STATUS#3008-本机IP#30</summary>
		public string host_ip { get; set; }
		/// <summary>POS_STATUS#3008-本机名称#30</summary>
		public string host_name { get; set; }
		/// <summary>POS_STATUS#3008-收银日期#10</summary>
		public string oper_date { get; set; }
		/// <summary>POS_STATUS#3008-交易金额</summary>
		public decimal? amount { get; set; }
		/// <summary>POS_STATUS#3008-交易笔数</summary>
		public decimal? order_qty { get; set; }
		/// <summary>POS_STATUS#3008-最后登录时间</summary>
		public DateTime last_time { get; set; }
		/// <summary>POS_STATUS#3008-最后收款员#21</summary>
		public string last_cashier { get; set; }
		/// <summary>POS_STATUS#3008-状态#10</summary>
		public string status { get; set; }
		/// <summary>POS_STATUS#3008-其他#30</summary>
		public string other { get; set; }
		/// <summary>POS_STATUS#3008-中心标识#2</summary>
		public string com_flag { get; set; }
		/// <summary>POS_STATUS#3008-客户端版本#12</summary>
		public string client_version { get; set; }
		/// <summary>POS_STATUS#3008-收银机客户端类型#1</summary>
		public string ydpos_flag { get; set; }
		/// <summary>POS_STATUS#3008-后台审批标志#2</summary>
		public string hd_flag { get; set; }

	}
}
