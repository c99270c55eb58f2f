/*
 * Register record holding branch_no, pos_id and mac_addr. It adds an upload date, approval flag,
 * approver and approval date, status, com_flag, a description and a host name.
 */
using System;


namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// oper_date and approve_date are both nullable, so either can be null, for example before
    /// approval has happened.
    /// </summary>
    public class t_sys_pos_webservice : BaseEntity
	{
		/// <summary>分店32</summary>
		public string branch_no { get; set; }
		/// <summary>收银机号20</summary>
		public string pos_id { get; set; }
		/// <summary>MAC地址400</summary>
		public string mac_addr { get; set; }
		/// <summary>上传日期</summary>
		public DateTime? oper_date { get; set; }
		/// <summary>审核标志2</summary>
		public string approve_flag { get; set; }
		/// <summary>审核人1</summary>
		public string approve_id { get; set; }
		/// <summary>审核日期</summary>
		public DateTime? approve_date { get; set; }
		/// <summary>帐套状态10</summary>
		public string status { get; set; }
		/// <summary>中心标识2</summary>
		public string com_flag { get; set; }
		/// <summary>收银机描述30</summary>
		public string posdesc { get; set; }
		/// <summary>电脑名称40</summary>
		public string hostname { get; set; }

	}
}
