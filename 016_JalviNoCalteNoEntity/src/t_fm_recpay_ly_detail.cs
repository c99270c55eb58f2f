/*
 * Detail line under BaseSheetDetail recording per-item, per-branch sales quantity and amount,
 * along with the rate and amount figures that the summaries describe as limits on the automatic
 * rebate calculation, plus tax. The five amount and rate columns carry Precision(16, 4); sale_qty,
 * num1 and num2 do not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_recpay_ly_detail : BaseSheetDetail
	{
        /// <summary>
        /// 交易日期：记录交易日期
        /// </summary>
		public DateTime? oper_date { get; set; }
		/// <summary>
		/// 商品编码
		/// </summary>
		public string item_no { get; set; }
		/// <summary>
		/// 门店编码，不填则为验证所有门店
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 销售数量，保留2位，不能为负数
		/// </summary>
		public decimal? sale_qty { get; set; }
		/// <summary>
		/// 销售金额，保留2位，不能为负数
		/// </summary>
        [Precision(16, 4)]
        public decimal? sale_amount { get; set; }
		/// <summary>
		///正常扣率金额，保留2位，不能为负数，
		/// </summary>
        [Precision(16, 4)]
        public decimal? ac_amount { get; set; }
		/// <summary>
		/// 应返点比率，保留4为，计算时系统自动乘以100，用于限制系统自动计算的结果（任意小于100不大于0的数值）
		/// </summary>
        [Precision(16, 4)]
        public decimal? sup_ly_rate { get; set; }
		/// <summary>
		/// 应返点金额，保留2位，不能为负数，用于限制系统自动计算的结果
		/// </summary>
        [Precision(16, 4)]
        public decimal? sup_ly_amount { get; set; }
        /// <summary>
        /// 税金
        /// </summary>
        [Precision(16, 4)]
        public decimal? tax { get; set; }
        /// <summary>
        /// num1, num2, other1 and other2 are generic nullable slots with no attribute or documented
        /// meaning, matching the same-named columns on the ly master.
        /// </summary>
        public decimal? num1 { get; set; }
		public decimal? num2 { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
	}
    
}
