using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_rebate_master实体类
    /// </summary>
    public class t_rm_rebate_master : BaseBusinessMaster
    {
        #region Model
        /// <summary>
        /// Rebate ledger header; its lines are t_rm_rebate_detail records sharing rebate_no.
        /// </summary>
        public t_rm_rebate_master() { }

        /// <summary>
        /// 返点台帐号
        /// </summary>		
        public string rebate_no { get; set; }

        /// <summary>
        /// 返点台账名称
        /// </summary>		
        public string rebate_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string rebate_memo { get; set; }

        /// <summary>
        /// 有效开始日期
        /// </summary>		
        public DateTime begin_date { get; set; }

        /// <summary>
        /// 有效截至日期
        /// </summary>		
        public DateTime end_date { get; set; }

        /// <summary>
        /// 审核日期
        /// </summary>		
        public DateTime? confirm_date { get; set; }
      
        /// <summary>
        /// 终止日期
        /// </summary>		
        public DateTime? stop_date { get; set; }

        /// <summary>
        /// 终止人
        /// </summary>		
        public string stop_man { get; set; }

        /// <summary>
        /// 返点对象类型（0-指定供应商，1-指定品牌）
        /// </summary>		
        public string rebate_type { get; set; }
       
        #endregion Model

    }
}
