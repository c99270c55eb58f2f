using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返拆单详细表
    /// </summary>
    public class t_fm_recpay_ft_detail : BaseSheetDetail
    {
        /// <summary>
        /// 父流水号
        /// </summary>
        public decimal p_flowid { get; set; }

        /// <summary>
        /// 结算方式编码
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 代金券号
        /// </summary>
        public string giftcert_no { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        /// 拆分方式-0.返利 1.拆分返券 2.返券
        /// </summary>
        public string share_type { get; set; }

        /// <summary>
        /// 拆分比率
        /// </summary>
        [Precision(16, 4)]
        public decimal share_rate { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        [Precision(16, 4)]
        public decimal preferential_amt { get; set; }

        /// <summary>
        /// 拆扣金额
        /// </summary>
        [Precision(16, 4)]
        public decimal share_amt { get; set; }

        /// <summary>
        /// 是否已经选择 1是 0否
        /// </summary>
        public string chr_selected { get; set; }
    }
}
