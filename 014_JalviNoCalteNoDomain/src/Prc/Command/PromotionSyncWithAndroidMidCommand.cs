using System;

namespace JalviNo.CalteNo.Domain.Prc.Command
{
    /// <summary>
    /// 促销同步命令
    /// </summary>
    public class PromotionSyncWithAndroidMidCommand
    {
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperId { get; private set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime DoTime { get; private set; }

        /// <summary>
        /// 促销同步命令
        /// </summary>
        /// <param name="operId"></param>
        public PromotionSyncWithAndroidMidCommand(string operId)
        {
            // Records the operator who started the sync. The property is set only here and cannot
            // be changed afterwards.
            this.OperId = operId;
            // The time is taken from the local server clock when the command is created, not when
            // it executes.
            this.DoTime = DateTime.Now;
        }
    }
}
