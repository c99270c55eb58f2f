/*
 * Declares a single command entry point that takes a PromotionSyncWithAndroidMidCommand and
 * reports its outcome as an ExecuteResult.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Prc.Command;

namespace JalviNo.CalteNo.Domain.Prc.Contract
{
    public interface IPromotionSyncService
    {
        /// <summary>
        /// 执行促销同步到安卓移动端数据库
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        ExecuteResult Execute(PromotionSyncWithAndroidMidCommand command);
    }
}
