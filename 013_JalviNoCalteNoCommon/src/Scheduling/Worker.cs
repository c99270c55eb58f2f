/*
 * Runs one action repeatedly on a single background thread, sleeping a fixed number of
 * milliseconds between runs, from Start until the process ends.
 */
using System;
using System.Threading;

namespace JalviNo.CalteNo.Common.Scheduling
{
    /// <summary>
    /// 调度计时器: 在后台线程上每隔一段时间执行一次任务
    /// </summary>
    public class Worker
    {
        /// <summary>
        /// 未指定间隔时的默认间隔(毫秒)
        /// </summary>
        private const int DefaultInterval = 100;

        private readonly int interval;
        private readonly Action action;
        private Thread thread;

        public Worker(int interval, Action action)
        {
            this.interval = interval;
            this.action = action;
        }

        public Worker(Action action) : this(DefaultInterval, action)
        {
        }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            // A second Start call does nothing, so one Worker never runs two loops.
            if (thread != null)
            {
                return;
            }
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        private void Run()
        {
            while (true)
            {
                try
                {
                    // An exception from the action is caught and dropped, and the loop still
                    // sleeps and runs it again.
                    action();
                }
                catch { }
                Thread.Sleep(interval);
            }
        }
    }
}
