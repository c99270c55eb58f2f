/*
 * Publishes an object into DataBuffer under typeof(T).FullName, the key that a ConsumeClient bound
 * with QueueBind<T> listens on.
 */
namespace JalviNo.CalteNo.Common.SmartMq
{
    /// <summary>
    /// RabbitMQ的生产者
    /// </summary>
    public class ProductClient
    {

        public void Public<T>(object o)
        {
            Public(typeof(T).FullName, o);
        }

        private void Public(string key, object o)
        {
            DataBuffer.Instance.Public(key, o);
        }
    }
}
