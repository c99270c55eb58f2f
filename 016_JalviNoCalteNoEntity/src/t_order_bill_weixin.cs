using System;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_order_bill_weixin 微商城订单
    /// </summary>
    public class t_order_bill_weixin : BaseEntity
    {
        /// <summary>
        /// 订单号
        /// </summary>
        [Key]
        public string sheet_no { get; set; }

        /// <summary>
        /// 版本（2=微商城）
        /// </summary>
        public string ver { get; set; }

        /// <summary>
        /// 是否已引入（1=已引入）
        /// </summary>
        public string IsDownload { get; set; }
    }
}
