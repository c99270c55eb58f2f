/*
 * Publishes a message with ProductClient and waits for a ConsumeClient bound to the message's type
 * to receive it through its handler.
 */
using System.Threading;
using JalviNo.CalteNo.Common.SmartMq;
using Xunit;

namespace JalviNo.CalteNo.Common.Tests
{
    public class SmartMqTests
    {
        public class QueuedJob
        {
            public string Name { get; set; }
        }

        private class Handler : IMessageHandler
        {
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            public object Data;

            public void Handle(MqEventArgs o)
            {
                Data = o.Data;
                Received.Set();
            }
        }

        [Fact]
        public void Published_message_reaches_the_consumer_bound_to_its_type()
        {
            var unbound = new ConsumeClient();
            // A client with no bound type is expected to refuse to start consuming.
            Assert.False(unbound.BasicConsume());

            var handler = new Handler();
            var consumer = new ConsumeClient();
            consumer.QueueBind<QueuedJob>();
            consumer.SetMessageHandler(handler);
            Assert.True(consumer.BasicConsume());

            var job = new QueuedJob { Name = "rebate" };
            new ProductClient().Public<QueuedJob>(job);

            // Allows up to 15 seconds for delivery. Assert.Same then requires the handler to
            // receive the very object that was published, not a copy.
            Assert.True(handler.Received.Wait(15000));
            Assert.Same(job, handler.Data);
        }
    }
}
