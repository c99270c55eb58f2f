/*
 * Shelf check record header under BaseSheetMaster with branch, shelf, checker, operation date,
 * approval flag, num2 and order_status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_im_checkrecord_master : BaseSheetMaster
	{
		public string branch_no { get; set; }
		public string shelf_no { get; set; }
		/// <summary>
		/// 盘点人            
		/// </summary>
		public string check_id { get; set; }
		/// <summary>
		/// 单据操作日期            
		/// </summary>
		public DateTime? oper_date { get; set; }
		/// <summary>
		/// 审批标志            
		/// </summary>
		public string approve_flag { get; set; }
		public decimal? num2 { get; set; }
        /// <summary>
        ///  0为盘点建立，1为货架服务试用
        /// </summary>
        public string order_status { get; set; }
        /// <summary>
        /// is_quote wraps the private _is_quote, so each new record starts with "0", the first of
        /// its two documented data sources.
        /// </summary>
        public string is_quote { get { return _is_quote; } set { _is_quote = value; } }
        /// <summary>
        /// 查询盘点数据来源 0盘点时间段1选取时间段
        /// </summary>
        string _is_quote = "0";
    }
    
}
