using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Log;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Charge sheet header. Audit status starts at "0"; the amount uses precision 16, scale 4.
    /// </summary>
    public class t_fm_charge_master : BaseSheetMaster
    {
        /// <summary>
        /// Supplier or customer the charge belongs to.
        /// </summary>
        public string supcust_no { get; set; }
        /// <summary>
        /// 流水账类型           
        /// </summary>
        public string acc_type { get; set; }
        /// <summary>
        /// 单据类型           
        /// </summary>
        public string voucher_no { get; set; }
        /// <summary>
        /// 付款类型        
        /// </summary>
        public int? inout_flag { get; set; }
        /// <summary>
        /// 审批标志            
        /// </summary>
        public string audit_status { get { return _audit_status; } set { _audit_status = value; } }

        /// <summary>
        /// Public backing field that gives new charge sheets audit status "0".
        /// </summary>
        public string _audit_status = "0";

        public string approve_flag { get; set; }
        /// <summary>
        /// 审核人            
        /// </summary>
        public string confirm_man { get; set; }
        /// <summary>
        /// 审核日期            
        /// </summary>
        public DateTime? work_date { get; set; }
        /// <summary>
        /// 付款日期            
        /// </summary>
        public DateTime? pay_date { get; set; }
        /// <summary>
        /// 是否暂估费用            
        /// </summary>
        public string is_internal { get; set; }
        /// <summary>
        /// 金额           
        /// </summary>
        [Precision(16, 4)]
        public decimal? sheet_amt { get; set; }
        /// <summary>
        /// Flag with no values defined here.
        /// </summary>
        public string com_flag { get; set; }

        /// <summary>
        /// Branch of the sheet, kept apart from create_branch, which records where the sheet was
        /// generated.
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 生成日期            
        /// </summary>
        public DateTime? create_date { get; set; }
        /// <summary>
        /// 生成组织            
        /// </summary>
        public string create_branch { get; set; }
        /// <summary>
        /// 生成人员            
        /// </summary>
        public string create_operid { get; set; }
        /// <summary>
        /// 是否费率单 0非费率单 1费率单            
        /// </summary>
        public string is_fl { get; set; }
    }
    
}
