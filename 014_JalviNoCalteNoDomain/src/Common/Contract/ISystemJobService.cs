using JalviNo.CalteNo.Entity.Sys;

namespace JalviNo.CalteNo.Domain.Common.Contract
{
    /// <summary>
    /// 系统作业消息服务
    /// </summary>
    public interface ISystemJobService
    {
        /// <summary>
        /// 添加任务
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        t_sys_job AddSystemJob<T>(T t, string msg);
        /// <summary>
        /// Overload without a message. Both overloads return the created job record.
        /// </summary>
        t_sys_job AddSystemJob<T>(T t);
        /// <summary>
        /// 通知
        /// </summary>
        /// <param name="jobId">任务ID</param>
        /// <param name="isSuccess">执行成功与否</param>
        /// <param name="msg"></param>
        void NotifySystemJob(decimal jobId, bool isSuccess, string msg);
    }
}
