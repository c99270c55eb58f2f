/*
 * Declares a single bool check of a WebChatVipRechargeSendCommand.
 */
using JalviNo.CalteNo.Domain.Vip.Command;

namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    public interface IVipRechargeSendValidator
    {
        bool SendByRechargeRecordValidate(WebChatVipRechargeSendCommand arg);
    }
}
