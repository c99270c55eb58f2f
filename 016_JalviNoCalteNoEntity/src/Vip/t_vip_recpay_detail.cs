namespace JalviNo.CalteNo.Entity.Vip
{
    /// <summary>
    /// 会员充值消费流水子表
    /// </summary>
    public class t_vip_recpay_detail : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id { get; set; }

        /// <summary>
        /// 充值消费流水号
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 原业务单号。充值单号或消费String (单据号) 单据单号或消费单号/充值流水单号
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 退款需要返款金额
        /// </summary>
        public decimal should_amt { get; set; }

        /// <summary>
        /// 已交款金额
        /// </summary>
        public decimal already_amt { get; set; }

        /// <summary>
        /// 已交积分款
        /// </summary>
        public decimal already_amt2 { get; set; }

        /// <summary>
        /// 借款还款备注
        /// </summary>
        public string memo { get; set; }
    }
}
