/*
 * Operator record declaring forty-two properties. They cover identity and login data such as
 * oper_id, oper_name, oper_pw, oper_status and last_time, a branch_no and an area_no, and a long
 * run of permission strings, flags and discount limits. Other records in this namespace carry an
 * oper_id property of the same name, including the role, MAC, desktop and data-grant records and
 * the operator, tool, sales and mail logs. The class only holds values: no property validates,
 * defaults or derives anything.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Read each value by its type. The flag properties are strings, so a check compares against a
	/// string value. The one exception is approval_mac_flag, a bool? whose null is distinct from
	/// false. The rate and discount properties are decimal?: output_rate, limit_discount,
	/// save_discount, cashier_dct_one, cashier_dct_all and discount_rate. For each of them a null
	/// differs from a stored 0, so arithmetic must handle null first. last_time is a nullable
	/// DateTime, so an operator with no recorded time reads null. All string properties start as
	/// null on a new instance.
	/// </summary>
	public class t_sys_operator : BaseEntity
	{
		/// <summary>OPERATOR#2107-操作员号#21</summary>
		public string oper_id { get; set; }
		/// <summary>OPERATOR#2107-操作员名称#20</summary>
		public string oper_name { get; set; }
		/// <summary>OPERATOR#2107-操作员密码#32</summary>
		public string oper_pw { get; set; }
		/// <summary>OPERATOR#2107-操作员状态#2</summary>
		public string oper_status { get; set; }
		/// <summary>OPERATOR#2107-操作员类型#2</summary>
		public string oper_type { get; set; }
		/// <summary>OPERATOR#2107-最后登录时间</summary>
		public DateTime? last_time { get; set; }
		/// <summary>OPERATOR#2107-店铺收银提成#93</summary>
		public decimal? output_rate { get; set; }
		/// <summary>OPERATOR#2107-分店#93</summary>
		public string branch_no { get; set; }
		/// <summary>OPERATOR#2107-收银员标记#1</summary>
		public string cashier_flag { get; set; }
		/// <summary>OPERATOR#2107-数据权限#40</summary>
		public string data_grant { get; set; }
		/// <summary>OPERATOR#2107-管理功能控制#100</summary>
		public string service_grant { get; set; }
		/// <summary>OPERATOR#2107-核心功能控制#200</summary>
		public string confirm_pw { get; set; }
		/// <summary>OPERATOR#2107-收银部权限#60</summary>
		public string cashier_grant { get; set; }
		/// <summary>OPERATOR#2107-权限段#93</summary>
		public decimal? limit_discount { get; set; }
		/// <summary>OPERATOR#2107-赠予折扣#93</summary>
		public decimal? save_discount { get; set; }
		/// <summary>OPERATOR#2107-中心控制字#30</summary>
		public string contral_center { get; set; }
		/// <summary>OPERATOR#2107-价格权限控制#60</summary>
		public string price_grant { get; set; }
		/// <summary>OPERATOR#2107-前台单项折扣权限#93</summary>
		public decimal? cashier_dct_one { get; set; }
		/// <summary>OPERATOR#2107-前台综合折扣权限#93</summary>
		public decimal? cashier_dct_all { get; set; }
		/// <summary>OPERATOR#2107-大区编号#5</summary>
		public string area_no { get; set; }
		/// <summary>OPERATOR#2107-个人可以打的折扣范围#93</summary>
		public decimal? discount_rate { get; set; }
		/// <summary>OPERATOR#2107-是否审核电脑标识</summary>
		public bool? approval_mac_flag { get; set; }
		/// <summary>OPERATOR#2107-库存改动权限#1</summary>
		public string stock_flag { get; set; }
		/// <summary>OPERATOR#2107-跨门店查看库存#1</summary>
		public string other_stock_flag { get; set; }
		/// <summary>OPERATOR#2107-是否授权开单#1</summary>
		public string get_licesence_flag { get; set; }
		/// <summary>OPERATOR#2107-权限控制审核#1</summary>
		public string audit_flag { get; set; }
		/// <summary>OPERATOR#2107-权限控制家装#1</summary>
		public string home_data_flag { get; set; }
		/// <summary>OPERATOR#2107-员工手机号码#50</summary>
		public string mobile { get; set; }
		/// <summary>OPERATOR#2107-是否采购员#1</summary>
		public string buyer_flag { get; set; }
		/// <summary>OPERATOR#2107-导购员#1</summary>
		public string salesman_flag { get; set; }
		/// <summary>OPERATOR#2107-默认导购员id#10</summary>
		public string sale_flag { get; set; }
		/// <summary>OPERATOR#2107-逗留默认id#10</summary>
		public string sale_id { get; set; }
		/// <summary>OPERATOR#2107-导购员标记#1</summary>
		public string technician_flag { get; set; }
		/// <summary>OPERATOR#2107-导购员#15</summary>
		public string technician_no { get; set; }
		/// <summary>OPERATOR#2107-超级会员权限#1</summary>
		public string super_grant_flag { get; set; }
		/// <summary>OPERATOR#2107-是否店铺管理者#1</summary>
		public string sopen_flag { get; set; }
		/// <summary>OPERATOR#2107-是否允许微信登录#1</summary>
		public string wxlongin_flag { get; set; }
		/// <summary>OPERATOR#2107-是否允许APP登录#1</summary>
		public string applongin_flag { get; set; }
		/// <summary>OPERATOR#2107-审批权限#1</summary>
		public string Decision_Flag { get; set; }
		/// <summary>OPERATOR#2107-手机端权限控制#200</summary>
		public string mobile_grant { get; set; }
		/// <summary>OPERATOR#2107-微信OPENID#300</summary>
		public string openid { get; set; }
		/// <summary>OPERATOR#2107-员工APPOPENID#300</summary>
		public string oper_wxid { get; set; }

	}
}
