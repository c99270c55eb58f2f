using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Entry-period sheet header. Approval and review are kept in separate flags, and dates are
	/// real DateTime values rather than strings.
	/// </summary>
	public class t_dm_input_init : BaseEntity
	{
		/// <summary>
		/// 单据编号
		///             
		/// </summary>
		public string sheet_no { get; set; }
		/// <summary>
		/// 部门编码
		///             
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 审批标志
		///             
		/// </summary>
		public string approve_flag { get; set; }
		/// <summary>
		/// 审核标志（0未审核 1已审核）
		///             
		/// </summary>
		public string branch_flag { get; set; }
		/// <summary>
		/// 录入期间
		///             
		/// </summary>
		public string oper_range { get; set; }
		/// <summary>
		/// Flag and memo with no documented values; callers decide their content.
		/// </summary>
		public string com_flag { get; set; }
		public string memo { get; set; }
		/// <summary>
		/// 录入人
		///             
		/// </summary>
		public string oper_id { get; set; }
		/// <summary>
		/// 录入日期
		///             
		/// </summary>
		public DateTime? oper_date { get; set; }
		/// <summary>
		/// 审核人
		///             
		/// </summary>
		public string confirm_man { get; set; }
		/// <summary>
		/// 审核日期
		///             
		/// </summary>
		public DateTime? work_date { get; set; }
	}
}
