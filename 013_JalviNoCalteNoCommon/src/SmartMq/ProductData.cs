namespace JalviNo.CalteNo.Common.SmartMq
{
    /// <summary>
    /// 发布内容
    /// </summary>
    internal class ProductData
    {
        /// <summary>
        /// 发布队列名称
        /// </summary>
        public string QueueKey { get; private set; }
        /// <summary>
        /// 队列存储数据
        /// </summary>
        public object QueueData { get; private set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductData(string key, object data)
        {
            this.QueueKey = key;
            this.QueueData = data;
        }
    }
}
