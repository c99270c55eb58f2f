/*
 * Register status record like t_sys_pos_status. Its names drop the underscores, such as posid,
 * hostip and lastcashier, while com_flag keeps its underscore.
 */
using System;


namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Unlike t_sys_pos_status, lasttime here is a nullable DateTime, and the class has no flow_id,
	/// branch or MAC property.
	/// </summary>
	public class t_sys_pos_status_history : BaseEntity
	{
		/// <summary>收银机号</summary>
		public string posid { get; set; }
		/// <summary>收银机描述</summary>
		public string posdesc { get; set; }
		/// <summary>本机IP</summary>
		public string hostip { get; set; }
		/// <summary>本机名称</summary>
		public string hostname { get; set; }
		/// <summary>收银日期</summary>
		public string operdate { get; set; }
		/// <summary>交易金额</summary>
		public decimal? amount { get; set; }
		/// <summary>交易笔数</summary>
		public decimal? orderqty { get; set; }
		/// <summary>最后登陆时间</summary>
		public DateTime? lasttime { get; set; }
		/// <summary>最后收款员</summary>
		public string lastcashier { get; set; }
		/// <summary>状态</summary>
		public string status { get; set; }
		/// <summary>其他</summary>
		public string other { get; set; }
		/// <summary>中心标识</summary>
		public string com_flag { get; set; }

	}
}
