/*
 * Sheet header under BaseSheetMaster with account and d_account numbers, branch, voucher, handler,
 * payment way, currency, amount and approval stamps. Two properties, audit_status and inout_flag,
 * wrap public fields that have initializers, so each new instance starts with audit_status "0" and
 * inout_flag 1 unless a caller or mapper assigns other values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
	public class t_fm_cash_master : BaseSheetMaster
	{
		public string account_no { get; set; }
		/// <summary>
		/// 部门编码            
		/// </summary>
		public string d_account_no { get; set; }
		/// <summary>
		/// 部门编码            
		/// </summary>
		public string branch_no { get; set; }
		/// <summary>
		/// 单据类型            
		/// </summary>
		public string voucher_no { get; set; }
		/// <summary>
		/// 经手人            
		/// </summary>
		public string order_man { get; set; }
		///   <summary>
		///  付款类型            
		///   </summary>
		public string pay_way { get; set; }
		/// <summary>
		/// 币种编码， 
		/// </summary>
		public string coin_no { get; set; }
		/// <summary>
		/// 审批标志            
		/// </summary>
		public string audit_status { get { return _audit_status; } set { _audit_status = value; } }
         /// <summary>
         /// audit_status reads and writes this public field directly, so writing either the field
         /// or the property changes the same value.
         /// </summary>
         public string _audit_status ="0";
        
        public decimal? sheet_amount { get; set; }
        public DateTime? oper_date { get; set; }
        public string confirm_man { get; set; }
        public DateTime? work_date { get; set; }
        public string approve_flag { get; set; }
        public string memo2 { get; set; }
        /// <summary>
        /// 收入支出标志 	1 收入  ，2 支出
        /// </summary>

        public int? inout_flag { get { return _inout_flag; } set { _inout_flag = value; } }
        /// <summary>
        /// The default of 1 is the income value in the 1/2 scheme above; assigning null through
        /// inout_flag replaces this default with null.
        /// </summary>
        public int? _inout_flag = 1;
        public string com_flag { get; set; }
    }
    
}
