/*
 * Declares one Execute entry point that takes a VipCardRechargeSendTimesServiceCommand and reports
 * its outcome as an ExecuteResult.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Service.Command;


namespace JalviNo.CalteNo.Domain.Service.Contract
{
    public interface ITimesService
    {
        /// <summary>
        /// 执行次数卡充值赠送
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        ExecuteResult Execute(VipCardRechargeSendTimesServiceCommand t);
    }
}
