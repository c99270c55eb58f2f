/*
 * Receives messages from the in-process DataBuffer. A caller binds a type with QueueBind<T>, sets
 * a handler, then calls BasicConsume, which registers the client under that type's full name.
 * DataBuffer later calls HandleBasicDeliver for each message published under that name.
 */
namespace JalviNo.CalteNo.Common.SmartMq
{
    /// <summary>
    /// RabbitMQ消费端
    /// </summary>
    public class ConsumeClient
    {
        private IMessageHandler _handler;

        private string _Identify;

        public void QueueBind<T>()
        {
            _Identify = typeof(T).FullName;
        }
        
        /// <summary>
        /// 监听队列,如果成功返回真
        /// </summary>
        public bool BasicConsume()
        {
            if (string.IsNullOrWhiteSpace(_Identify) || _handler == null)
            {
                return false;
            }

            DataBuffer.Instance.Register(_Identify, this);
            return true;
        }

        /// <summary>
        /// 设置处理函数
        /// </summary>
        /// <param name="messageHandler">消息处理</param>
        public void SetMessageHandler(IMessageHandler messageHandler)
        {
            _handler = messageHandler;
        }

        internal void HandleBasicDeliver(MqEventArgs args)
        {
            try
            {
                if (_handler == null)
                    return;
                _handler.Handle(args);
            }
            catch (System.Exception ex)
            {
                // Handler exceptions are logged and swallowed here, so they never reach
                // DataBuffer.
                Logger.Error(string.Format("ConsumeClient 消费异常 :{0}", ex.ToString()));
            }
        }
    }
}
