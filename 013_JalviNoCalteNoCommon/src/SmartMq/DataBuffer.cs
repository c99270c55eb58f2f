/*
 * A singleton, in-process message queue with two stages. Public appends each message to a write
 * list keyed by a rising sequence number. One Worker runs Change, which moves up to ten of the
 * oldest entries to the read list once it is empty. Another Worker runs Push, which delivers the
 * oldest read entry to the client registered for its queue key. SortedList keeps both lists in key
 * order, so delivery follows publishing order.
 */
using JalviNo.CalteNo.Common.Scheduling;
using System;
using System.Collections;
using System.Collections.Concurrent;

namespace JalviNo.CalteNo.Common.SmartMq
{
    /// <summary>
    /// 数据容器
    /// </summary>
    internal class DataBuffer
    {
        private static DataBuffer instance;

        /// <summary>
        /// 获取 数据容器 单例
        /// </summary>
        internal static DataBuffer Instance
        {
            get {
                if (instance == null)
                {
                    // The same static lock o also guards Register.
                    lock (o)
                    {
                        if (instance == null)
                        {
                            instance = new DataBuffer();
                        }
                    }
                }
                return DataBuffer.instance; }
        }

        /// <summary>
        /// 防止仍存在写操作
        /// </summary>
        private object writeLock = new object();

        /// <summary>
        /// 写队列
        /// </summary>
        private SortedList writeData = new SortedList();

        /// <summary>
        /// 发布序号, 两个队列按它排序, 即按发布顺序推送
        /// </summary>
        private long publicNo;
        
        /// <summary>
        /// 防止仍存在读操作
        /// </summary>
        private object readLock = new object();

        /// <summary>
        /// 读队列
        /// </summary>
        private SortedList readData = new SortedList();

        /// <summary>
        /// 消费者客户端
        /// </summary>
        private ConcurrentDictionary<string, ConsumeClient> cd = new ConcurrentDictionary<string, ConsumeClient>();

        /// <summary>
        /// 改变调度计时器
        /// </summary>
        private Worker changeWorker;

        /// <summary>
        /// 推送数据调度计时器
        /// </summary>
        private Worker pushWorker;

        /// <summary>
        /// 每次转移的条数
        /// </summary>
        private const int _changeCount = 10;

        /// <summary>
        /// 构造函数,初始化队列大小,两个进行循环操作
        /// </summary>
        private DataBuffer()
        {
            // SortedList would grow past this size, so the 200 limit comes from the Count check in
            // Public.
            this.writeData.Capacity = 200; // 写队列最大为 200 条数据,超出后丢弃
            this.changeWorker = new Worker(5000, () => { Change(); }); // 由写队列 向读队列 批量导入数据
            // Both Workers are started here, so the first read of Instance starts the processing.
            this.changeWorker.Start();

            this.pushWorker = new Worker(() => { Push(); });
            this.pushWorker.Start();
        }

        /// <summary>
        /// 消费者客户端 key 队列名称， value消费者客户端
        /// </summary>
        /// <param name="key">消费者识别name</param>
        /// <param name="consumeClient">消费者客户端</param>
        public void Register(string key, ConsumeClient consumeClient)
        {
            lock (o) {
                // A second registration under the same key replaces the earlier client, so each
                // queue key has at most one consumer.
                cd.AddOrUpdate(key, consumeClient, (k, v) => v=consumeClient);
            }
        }

        /// <summary>
        /// 发布消息
        /// </summary>
        /// <param name="quenekey"></param>
        /// <param name="o"></param>
        public void Public(string quenekey, object o)
        {
            lock (writeLock)
            {
                // When 200 messages are waiting, a new message is dropped and the publisher gets
                // no signal.
                if (this.writeData.Count >= this.writeData.Capacity)
                {
                    // 容器已满
                    return;
                }
                ProductData productData = new ProductData(quenekey, o);
                // The pre-increment gives the first message key 1. The long keys stay unique and
                // rising.
                this.writeData.Add(++publicNo, productData);
            }
        }

        /// <summary>
        /// 数据转换: 在读队列有数据不写，读队列无数据 导入写队列数据
        /// </summary>
        private void Change()
        {
            // Waiting for an empty read list means each batch is fully pushed before the next
            // batch moves. With 25 queued messages, three runs move 10, 10 and 5.
            if (readData.Count > 0 //读队列内有数据尚未处理
                 || writeData.Count <= 0) //没有需要处理的数据
            {
                return;
            }
            lock (writeLock)
            {
                lock (readLock)
                {
                    // Index 0 holds the smallest key, so entries move oldest first and keep their
                    // sequence numbers.
                    for (int i = _changeCount; i > 0 && writeData.Count > 0; i--)
                    {
                        this.readData.Add(this.writeData.GetKey(0), this.writeData.GetByIndex(0));
                        this.writeData.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// 数据推送
        /// </summary>
        private void Push()
        {
            if (readData.Count <= 0)
            {
                return;
            }
            lock (readLock)
            {
                var key = SIConverter.TryStr(readData.GetKey(0));
                var data = (ProductData)readData.GetByIndex(0);
                ConsumeClient cc;
                cd.TryGetValue(data.QueueKey, out cc);
                if (cc != null)
                {
                    try
                    {
                        cc.HandleBasicDeliver(new MqEventArgs(data.QueueData));
                    }
                    catch { }
                }
                // The entry is removed whether or not a consumer was found or the handler failed.
                // A message with no consumer is therefore discarded, and each message is delivered
                // at most once.
                readData.RemoveAt(0);
            }
        }

        private static object o = new object();
    }
}
