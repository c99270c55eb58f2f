using System;
using System.ComponentModel.DataAnnotations.Schema;

 
namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_plusmaster实体类
    /// </summary>
    public class t_rm_vip_plusmaster : BaseBusinessMaster
    {

        #region Model
     
        /// <summary>
        /// 方案名称
        /// </summary>		
        public string plan_name { get; set; }

        /// <summary>
        /// 起始日期
        /// </summary>		
        public DateTime? start_date { get; set; }

        /// <summary>
        /// 截至日期
        /// </summary>		
        public DateTime? end_date { get; set; }

        /// <summary>
        /// 终止标志（Y-已终止，N-正常）
        /// </summary>		
        public string stop_flag { get; set; }

        /// <summary>
        /// 终止日期
        /// </summary>		
        public DateTime? stop_date { get; set; }
        /// <summary>
        /// NotMapped: branch_flag and the fields below exist only in memory and are never saved.
        /// </summary>
        [NotMapped]
        public string branch_flag { get; set; }
        /// <summary>
        /// 订单状态(绑定逻辑用0-未绑定1-已绑定2-部分绑定)
        /// </summary>
        [NotMapped]
        public string order_status { get; set; }
        /// <summary>
        /// 指定绑定的订单金额
        /// </summary>
        [NotMapped]
        public decimal? sheet_amt { get; set; }

        /// <summary>
        /// 门店编号
        /// </summary>
        [NotMapped]
        public string branch_no { get; set; }
        #endregion Model
    }
}
