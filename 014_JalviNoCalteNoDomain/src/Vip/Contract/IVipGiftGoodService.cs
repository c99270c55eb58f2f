using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Command;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Sends gift goods to a VIP. The command overload reports through ExecuteResult, while the
    /// entity overload returns only a bool.
    /// </summary>
    public interface IVipGiftGoodService
    {
        /// <summary>
        /// 执行发货给指定VIP
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        bool SendToVip(t_rm_giftgoodsvip t);

        /// <summary>
        /// 执行发货给指定VIP
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        ExecuteResult SendToVip(VipSendGoodsCommand t);
    }
}
