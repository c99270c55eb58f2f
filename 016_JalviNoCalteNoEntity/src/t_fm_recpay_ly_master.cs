using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Rebate settlement header for one supplier over a fee period. Audit status defaults to "0".
	/// </summary>
	public class t_fm_recpay_ly_master : BaseSheetMaster
	{
		/// <summary>
		/// Branch of the sheet; the per-line branch is kept separately in the detail.
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 结算供应商
		/// </summary>
		public string sup_no { get; set; }
		/// <summary>
		/// 费用计算开始日期
		/// </summary>
		public DateTime? start_date { get; set; }
		/// <summary>
		/// 费用计算截止日期
		/// </summary>
		public DateTime? end_date { get; set; }
		/// <summary>
		/// 合计金额
		/// </summary>
		public decimal? sum_amount { get; set; }
		/// <summary>
		/// 折扣金额
		/// </summary>
		public decimal? dct_amount { get; set; }
		/// <summary>
		/// 审核人
		/// </summary>
		public string confirm_man { get; set; }
		/// <summary>
		/// 审核日期
		/// </summary>
		public DateTime? work_date { get; set; }
        /// <summary>
        /// 审批标志
        /// </summary>
        public string audit_status { get { return _audit_status; } set { _audit_status = value; } }
        /// <summary>
        /// Public backing field that gives new sheets audit status "0".
        /// </summary>
        public string _audit_status = "0";
        /// <summary>
        /// 审批标志
        /// </summary>
        public string approve_flag { get; set; }
		/// <summary>
		/// 付款时间
		/// </summary>
		public DateTime? settle_date { get; set; }
		/// <summary>
		/// Generic slots with no fixed meaning here.
		/// </summary>
		public decimal? num1 { get; set; }
		public decimal? num2 { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
		/// <summary>
		/// Untaxed and taxed totals are stored beside tax_amt without being derived here.
		/// </summary>
		public decimal? notax_amt { get; set; }
		/// <summary>
		/// 税额
		/// </summary>
		public decimal? tax_amt { get; set; }
		/// <summary>
		/// Stored total including tax; it is not checked against notax_amt plus tax_amt.
		/// </summary>
		public decimal? withtax_amt { get; set; }
		/// <summary>
		/// 额度
		/// </summary>
		public decimal? get_amt { get; set; }
		/// <summary>
		/// 额度2
		/// </summary>
		public decimal? get_amt_sub1 { get; set; }
		/// <summary>
		/// 额度3
		/// </summary>
		public decimal? get_amt_sub2 { get; set; }
		/// <summary>
		/// 额度4
		/// </summary>
		public decimal? get_amt_sub3 { get; set; }
		/// <summary>
		/// Stored sub total and sheet total.
		/// </summary>
		public decimal? sub_amt { get; set; }
		public decimal? sheet_amt { get; set; }
		/// <summary>
		/// Flag plus creation audit fields.
		/// </summary>
		public string com_flag { get; set; }
		public DateTime? create_date { get; set; }
		public string create_operid { get; set; }
	}
    
}
