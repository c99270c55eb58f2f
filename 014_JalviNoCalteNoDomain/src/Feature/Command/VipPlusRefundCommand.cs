/*
 * Carries a refund request for an earlier recharge voucher as a BaseCommand, built in one step
 * with no way to create it empty.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Feature.Command
{
    /// <summary>
    /// 会员卡送稀退款
    /// </summary>
    public class VipPlusRefundCommand : BaseCommand
    {
        /// <summary>
        /// 送稀退款流水号
        /// </summary>
        public string RefundFlowNo { get; set; }

        /// <summary>
        /// 送稀充值单号
        /// </summary>
        public string VoucherFlowNo { get; set; }

        /// <summary>
        /// 允许退款逾期充值的数据
        /// </summary>
        public bool CanRefundOverdue { get; set; }
        /// <summary>
        /// As the only constructor, it makes callers supply all three values, which are stored
        /// unchanged without checks.
        /// </summary>
        public VipPlusRefundCommand(string refundFlowNo, string voucherFlowNo, bool canRefundOverdue)
        {
            this.RefundFlowNo = refundFlowNo;
            this.VoucherFlowNo = voucherFlowNo;
            this.CanRefundOverdue = canRefundOverdue;
        }
    }
}
