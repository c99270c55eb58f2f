/*
 * Rebate row linked by flow_id and sheet_no, holding a tax-inclusive total_amt, a return_amt, a
 * memo, generic slots and a branch.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_recpay_fl_detail :BaseEntity
	{
		/// <summary>
		/// flow_id is a non-nullable decimal, so an unset row carries 0 rather than null, unlike
		/// the nullable amounts.
		/// </summary>
		public decimal flow_id { get; set; }
		public string sheet_no { get; set; }
		/// <summary>
		/// 费用含税金额（已含税金额）
		/// </summary>
		public decimal? total_amt { get; set; }
		/// <summary>
		/// 返点金额
		/// </summary>
		public decimal? return_amt { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		public string memo { get; set; }
		public string other1 { get; set; }
		public string other2 { get; set; }
		public string other3 { get; set; }
		public decimal? num1 { get; set; }
		public decimal? num2 { get; set; }
		/// <summary>
		/// 组织编码
		/// </summary>
		public string branch_no { get; set; }
	}
    
}
