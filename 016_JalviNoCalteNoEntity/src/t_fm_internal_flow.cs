using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Internal settlement ledger row. pay_type is 1 for receiving money and 2 for paying it; it is
	/// non-nullable, so it defaults to 0 if never set.
	/// </summary>
	public class t_fm_internal_flow :BaseEntity
	{
		/// <summary>
		/// Non-nullable identifier; no key attribute is declared in this class.
		/// </summary>
		public decimal flow_id { get; set; }
		/// <summary>
		/// 类型1 收钱,2付钱
		/// </summary>
		public int pay_type { get; set; }
		/// <summary>
		/// Voucher number of the source document, kept separate from trans_no.
		/// </summary>
		public string voucher_no { get; set; }
		/// <summary>
		/// 单据编码 main单据编码,如出入库单号,店铺销售单,调剂单据号
		/// </summary>
		public string trans_no { get; set; }
		/// <summary>
		/// 币种编码
		/// </summary>
		public string coin_no { get; set; }
		/// <summary>
		/// 折扣金额
		/// </summary>
		public decimal? discount { get; set; }
		/// <summary>
		/// 应付金额
		/// </summary>
		public decimal? should_amt { get; set; }
		/// <summary>
		/// 已付金额
		/// </summary>
		public decimal? already_amt { get; set; }
		/// <summary>
		/// 付款单编码
		/// </summary>
		public string paid_sheetno { get; set; }
		/// <summary>
		/// 税金
		/// </summary>
		public decimal? tax_amt { get; set; }
		/// <summary>
		/// 付款方式: 现金/支票/转账
		/// </summary>
		public string pay_way { get; set; }
		/// <summary>
		/// 单据日期
		/// </summary>
		public DateTime? oper_date { get; set; }
		/// <summary>
		/// 流水日期
		/// </summary>
		public DateTime? acc_date { get; set; }
		/// <summary>
		/// 付款日期
		/// </summary>
		public DateTime? pay_date { get; set; }
		/// <summary>
		/// 供应商编码
		/// </summary>
		public string supcust_no { get; set; }
		/// <summary>
		/// 部门编码
		/// </summary>
		public string dept_id { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		public string memo { get; set; }
		/// <summary>
		/// Generic extra text slots with no fixed meaning in this class.
		/// </summary>
		public string other1 { get; set; }
		public string other2 { get; set; }
		public string other3 { get; set; }
		
		/// <summary>
		/// Rebate-related amount and discount amount, both nullable and separate from the discount
		/// field.
		/// </summary>
		public decimal? fl_amt { get; set; }
		
		public decimal? discount_amt { get; set; }
		
	}
    
}
