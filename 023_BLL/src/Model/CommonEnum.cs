namespace Model
{
    /// <summary>
    /// 001's message enums (receive type, send status), plus the WeChat send state this service also sets.
    /// </summary>
    public class CommonEnum : EVMETOR.AutoMess.Comm.CommonEnum
    {
        /// <summary>
        /// send_flag_wx values of mess_t_vip_message.
        /// </summary>
        public enum MessStatus
        {
            /// <summary>
            /// 待第三方（公众号）发送
            /// </summary>
            WaitThirdPartySend = 2
        }
    }
}
