namespace JalviNo.CalteNo.Common.SmartMq
{
    /// <summary>
    /// 消息处理逻辑统一接口
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// 消息处理
        /// </summary>
        void Handle(MqEventArgs o);
    }
}
