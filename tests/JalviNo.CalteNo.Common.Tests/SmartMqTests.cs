/*
 * Tests the in-process message queue end to end. A ConsumeClient is bound to a message type with
 * QueueBind and given a handler. Then BasicConsume starts it, and ProductClient.Public delivers
 * objects of that type to the handler. The Handler stores the last payload, queues every payload
 * in arrival order and sets an event, so the facts wait with a timeout instead of sleeping.
 */
using System.Collections.Concurrent;
using System.Linq;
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
            public readonly ConcurrentQueue<object> All = new ConcurrentQueue<object>();

            public void Handle(MqEventArgs o)
            {
                Data = o.Data;
                All.Enqueue(o.Data);
                Received.Set();
            }
        }

        [Fact]
        public void Published_message_reaches_the_consumer_bound_to_its_type()
        {
            var unbound = new ConsumeClient();
            // A consumer with no binding and no handler refuses to start and reports false.
            Assert.False(unbound.BasicConsume());

            var handler = new Handler();
            var consumer = new ConsumeClient();
            consumer.QueueBind<QueuedJob>();
            consumer.SetMessageHandler(handler);
            Assert.True(consumer.BasicConsume());

            var job = new QueuedJob { Name = "rebate" };
            new ProductClient().Public<QueuedJob>(job);

            // Delivery happens off the test thread, so the test waits on the event, and the
            // timeout turns a lost message into a failure.
            Assert.True(handler.Received.Wait(15000));
            Assert.Same(job, handler.Data);
        }

        [Fact]
        public void Messages_published_in_sequence_reach_the_consumer_in_publish_order()
        {
            var handler = new Handler();
            var consumer = new ConsumeClient();
            consumer.QueueBind<int>();
            consumer.SetMessageHandler(handler);
            Assert.True(consumer.BasicConsume());

            var producer = new ProductClient();
            for (int i = 1; i <= 8; i++)
            {
                producer.Public<int>(i);
            }

            Assert.True(SpinWait.SpinUntil(() => handler.All.Count == 8, 30000));
            // The payloads are compared in arrival order, so eight messages handled out of publish
            // order would still fail.
            Assert.Equal(Enumerable.Range(1, 8).Cast<object>(), handler.All.ToArray());
        }
    }
}
