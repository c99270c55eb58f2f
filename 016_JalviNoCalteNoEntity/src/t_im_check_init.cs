using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	/// <summary>
	/// Stocktaking initialisation header. check_cls is 0 for full, 1 for counter and 2 for
	/// category; audit status starts at "0".
	/// </summary>
	public class t_im_check_init : BaseSheetMaster
	{
        /// <summary>
        ///  录入日期            
        /// </summary>
        public DateTime? oper_date { get; set; }
		/// <summary>
		/// 期间            
		/// </summary>
		public string oper_range { get; set; }
		/// <summary>
		/// 选取范围            
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 盘点类型   0 全盘 1 货柜 2 类型           
		/// </summary>
		public string check_cls { get; set; }
		/// <summary>
		/// 录入人员            
		/// </summary>
		public string oper_id { get; set; }
		/// <summary>
		/// 审核人员            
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
		/// 开始时间            
		/// </summary>
		public DateTime? start_time { get; set; }
		/// <summary>
		/// 结束时间            
		/// </summary>
		public DateTime? end_time { get; set; }
		/// <summary>
		/// 备注            
		/// </summary>
		public string memo { get; set; }
		/// <summary>
		/// 金额            
		/// </summary>
		public decimal? sheet_amt { get; set; }
		/// <summary>
		/// 录入标志            
		/// </summary>
		public string branch_flag { get; set; }
		/// <summary>
		/// 从初始化点库单生成的点库单            
		/// </summary>
		public string com_flag { get; set; }
	}
    
}
