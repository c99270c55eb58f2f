/*
 * Declares one validation for VipPlusRefundCommand that reports its outcome as an ExecuteResult,
 * not a bool.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Feature.Command;

namespace JalviNo.CalteNo.Domain.Feature.Contract
{
    public interface IVipPlusValidator
    {
        /// <summary>
        /// 校验VIP退款
        /// </summary>
        ExecuteResult Validate(VipPlusRefundCommand t);
    }
}
