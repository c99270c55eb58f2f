using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    ///  会员累计满赠方案实体类
    /// </summary>
    [Serializable]
    public class t_rm_vipcumalativefullgift_master : BaseEntity
    {
        #region Model
        /// <summary>
        /// Cumulative buy-and-gift plan: a member buying buy_qty earns gift_qty.
        /// </summary>
        public t_rm_vipcumalativefullgift_master() { }
        /// <summary>
        /// 单据号
        /// </summary>		
        public string sheet_no { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string sheet_memo { get; set; }

        /// <summary>
        /// 方案开始时间
        /// </summary>		
        public DateTime? begin_date { get; set; }

        /// <summary>
        /// 会员类型
        /// </summary>		
        public string vip_type { get; set; }

        /// <summary>
        /// 购买数量
        /// </summary>		
        public decimal? buy_qty { get; set; }

        /// <summary>
        /// 赠送数量
        /// </summary>		
        public decimal? gift_qty { get; set; }

        /// <summary>
        /// 建档日期
        /// </summary>		
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 建档人
        /// </summary>		
        public string oper_man { get; set; }

        /// <summary>
        /// 审核日期
        /// </summary>		
        public DateTime? confirm_date { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>		
        public string confirm_man { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>		
        public DateTime? stop_date { get; set; }

        /// <summary>
        /// 终止人
        /// </summary>		
        public string stop_man { get; set; }

        /// <summary>
        /// range_flag, approve_flag, oper_branch and p_approve_flag are stored as raw string codes.
        /// </summary>
        public string range_flag { get; set; }

        public string approve_flag { get; set; }

        public string oper_branch { get; set; }

        /// <summary>
        /// end_date is nullable like begin_date, so a plan can run without an end.
        /// </summary>
        public DateTime? end_date { get; set; }

        public string p_approve_flag { get; set; }
        #endregion Model

    }
}
