/*
 * Declares the single entry point for sending stored-value expiry reminders.
 */
namespace EVMETOR.AutoMess.BusinessService.Brinoria
{
    /// <summary>
    /// 计次储值到期提醒发送服务接口
    /// </summary>
    public interface ISendMessageService
    {
        void VipStoredExpireWarn();
    }
}
