using System;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Feature.Command;
using JalviNo.CalteNo.Domain.Feature.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Feature.Implement
{
    /// <summary>
    /// PLUS会员退款校验: the purchase flow being refunded (sell_way 'A' or 'C') must exist, must not be refunded yet,
    /// and must still be valid unless the command allows refunding an overdue membership.
    /// </summary>
    public class VipPlusValidator : IVipPlusValidator
    {
        private readonly EvmetorRepository _db = new EvmetorRepository();

        /// <summary>
        /// 校验VIP退款
        /// </summary>
        public ExecuteResult Validate(VipPlusRefundCommand t)
        {
            if (string.IsNullOrWhiteSpace(t.RefundFlowNo) || string.IsNullOrWhiteSpace(t.VoucherFlowNo))
            {
                return ExecuteResult.Excute(false, "退款单号或原单号为空");
            }
            var flow = _db.t_rm_vip_plusflow.FirstOrDefault(p => p.flow_no == t.VoucherFlowNo && (p.sell_way == "A" || p.sell_way == "C"));
            if (flow == null)
            {
                return ExecuteResult.Excute(false, string.Format("PLUS会员购买记录[{0}]不存在", t.VoucherFlowNo));
            }
            if (!string.IsNullOrWhiteSpace(flow.return_flowno))
            {
                return ExecuteResult.Excute(false, string.Format("PLUS会员购买记录[{0}]已退款", t.VoucherFlowNo));
            }
            if (!t.CanRefundOverdue && flow.end_date != null && flow.end_date < DateTime.Now)
            {
                return ExecuteResult.Excute(false, string.Format("PLUS会员购买记录[{0}]已过期，不允许退款", t.VoucherFlowNo));
            }
            return ExecuteResult.Excute(true);
        }
    }
}
