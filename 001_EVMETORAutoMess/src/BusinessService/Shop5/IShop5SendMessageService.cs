/*
 * Declares one call that sends the decision maker's daily business report.
 */
namespace EVMETOR.AutoMess.BusinessService.Shop5
{
    /// <summary>
    /// 决策人营业日报发送服务接口
    /// </summary>
    public interface IShop5SendMessageService
    {
        void ToDecisionMakerSendMessage();
    }
}
