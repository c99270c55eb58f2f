using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Command;

namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Applies recharge rebates, either from a recharge record or from a card command.
    /// </summary>
    public interface IVipRechargeSendService
    {
        /// <summary>
        /// 执行充值返利
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        ExecuteResult SendByRechargeRecord(WebChatVipRechargeSendCommand arg);
        /// <summary>
        /// 执行VIP充值返利
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        ExecuteResult SendRebate(VipCardRechargeSendRebateCommand t);
    }
}
