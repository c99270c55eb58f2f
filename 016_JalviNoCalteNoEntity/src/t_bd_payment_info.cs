using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 付款方式信息表
    /// </summary>
    public class t_bd_payment_info : BaseEntity
    {
        /// <summary>
        /// 付款编码
        /// </summary>
        public string pay_way { get; set; }

        /// <summary>
        /// 付款方式 0-返券 1-代金券 2-内部券 3-次卡 4-储值卡 5-金额 6-积分 7-团购 8-微信 9-支付宝
        /// </summary>
        public string pay_flag { get; set; }

        /// <summary>
        /// 付款名称
        /// </summary>
        public string pay_name { get; set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? rate { get; set; }

        /// <summary>
        /// 面值
        /// </summary>
        public decimal? default_amt { get; set; }

        /// <summary>
        /// 会计科目
        /// </summary>
        public string acc_flag { get; set; }

        /// <summary>
        /// 积分方式 0-不积分 1-按单据金额积分 2-按单据数量积分
        /// </summary>
        public string jf_flag { get; set; }

        /// <summary>
        /// 记卡否 0-不记 1-记
        /// </summary>
        public string jk_flag { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string pay_memo { get; set; }
    }
}
