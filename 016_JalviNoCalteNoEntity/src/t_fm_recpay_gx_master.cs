using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Supplier settlement header covering a fee period from start_date to end_date. Audit status
	/// starts at "0".
	/// </summary>
	public class t_fm_recpay_gx_master : BaseSheetMaster
	{
		/// <summary>
		/// Supplier that is settled.
		/// </summary>
		public string sup_no { get; set; }
		/// <summary>
		/// 费用计算开始日期
		/// </summary>
		public DateTime? start_date { get; set; }
		/// <summary>
		/// 生成日期
		/// </summary>
		public DateTime? create_date { get; set; }
		/// <summary>
		/// 生成人员
		/// </summary>
		public string create_operid { get; set; }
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
        /// 审批标志
        /// </summary>
		public string audit_status { get { return _audit_status; } set { _audit_status = value; } }


        /// <summary>
        /// Public backing field that gives new sheets audit status "0".
        /// </summary>
        public string _audit_status = "0";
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
		public string approve_flag { get; set; }
		/// <summary>
		/// 付款时间
		/// </summary>
		public DateTime? settle_date { get; set; }
		/// <summary>
		/// 结算类型(0:进货  1:销售)
		/// </summary>
		public string pay_way { get; set; }
		/// <summary>
		/// Generic numeric and text slots with no fixed meaning here.
		/// </summary>
		public decimal? num1 { get; set; }
		public decimal? num2 { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
		/// <summary>
		/// Amounts without tax and with tax are stored beside tax_amt and are not derived here, so
		/// the three can drift apart if they are set independently.
		/// </summary>
		public decimal? notax_amt { get; set; }
        /// <summary>
        /// 税额
        /// </summary>
        public decimal? tax_amt { get; set; }
        public decimal? withtax_amt { get; set; }
        /// <summary>
        /// 平均月销售额度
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
		/// Sub total and sheet total are stored values; neither is recomputed from the others.
		/// </summary>
		public decimal? sub_amt { get; set; }
		public decimal? sheet_amt { get; set; }
		/// <summary>
		/// I:内部往来跟踪 E:merge from BrinoRia 
		/// </summary>
		public string com_flag { get; set; }
        /// <summary>
        /// 组织编码
        /// </summary>
        public string branch_no { get; set; }
    }
    
}
