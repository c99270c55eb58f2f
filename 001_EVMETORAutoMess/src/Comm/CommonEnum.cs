namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// 消息公共枚举
    /// </summary>
    public class CommonEnum
    {
        /// <summary>
        /// 接收方式
        /// </summary>
        public enum MessReceiveType
        {
            /// <summary>
            /// 短信
            /// </summary>
            Sms = 0,
            /// <summary>
            /// 微信
            /// </summary>
            WebChat = 1,
            /// <summary>
            /// 只发微信（未绑定公众号的发短信）；023 WxMessageSend 用
            /// </summary>
            OnlyWebChat = 2,
            /// <summary>
            /// 微信加短信；023 WxMessageSend 用
            /// </summary>
            WebChatandSms = 3
        }

        /// <summary>
        /// 发送状态
        /// </summary>
        public enum MessSendStatus
        {
            /// <summary>
            /// 待发送
            /// </summary>
            WaitSend = 0,
            /// <summary>
            /// 不发送（已发过）
            /// </summary>
            NoneSend = 1,
            /// <summary>
            /// 已发送
            /// </summary>
            Sended = 2,
            /// <summary>
            /// 发送失败
            /// </summary>
            SendFail = 3
        }
    }
}
