using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 业务单据包含的公共字段
    /// </summary>
    public class BaseBusinessMaster : BaseSheetMaster
    {
        /// <summary>
        /// 下达状态
        /// </summary>
        public string order_status { get; set; }

        /// <summary>
        /// 审核状态
        /// </summary>
        public string approve_flag { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        public string confirm_man { get; set; }

        /// <summary>
        /// 要求交货日期
        /// </summary>
        public DateTime? work_date { get; set; }

        /// <summary>
        /// 单据金额
        /// </summary>
        public decimal? sheet_amt { get; set; }

        /// <summary>
        /// 收货门店
        /// </summary>
        public string branch_no { get; set; }
    
    }
}
