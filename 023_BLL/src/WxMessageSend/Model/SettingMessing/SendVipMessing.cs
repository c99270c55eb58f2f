/*
 * Carries one member message to send: recipient mobile and card, message text, gift count and
 * kind, and numeric flow ids, as plain properties with no logic.
 */
namespace WxMessageSend.Model.SettingMessing
{
    public class SendVipMessing
    {
        public string mobile { get; set; }
        public string card_id { get; set; }
        public int giftCount { get; set; }
        public string content { get; set; }
        public string gift_kind { get; set; }
        public int flow_id { get; set; }
        /// <summary>
        /// 线上消费信息
        /// </summary>
        public int maxflow_id { get; set; }
        /// <summary>
        /// 会员名称
        /// </summary>
        public string vipname { get; set; }
    }
}
