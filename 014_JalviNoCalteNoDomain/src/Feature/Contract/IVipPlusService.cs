/*
 * Declares two Execute overloads, selected by command type: one for VipCardRechargeSendPlusCommand
 * and one for VipPlusRefundCommand, each returning an ExecuteResult.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Feature.Command;

namespace JalviNo.CalteNo.Domain.Feature.Contract
{
    public interface IVipPlusService
    {
        /// <summary>
        /// 执行充值升级VIP
        /// </summary>
        ExecuteResult Execute(VipCardRechargeSendPlusCommand t);

        /// <summary>
        /// 执行VIP退款
        /// </summary>
        ExecuteResult Execute(VipPlusRefundCommand t);
    }
}
