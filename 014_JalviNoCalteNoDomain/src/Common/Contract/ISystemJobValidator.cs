/*
 * Declares a single check of whether a job, identified by its decimal id, may run.
 */
namespace JalviNo.CalteNo.Domain.Common.Contract
{
    /// <summary>
    /// 系统作业验证器
    /// </summary>
    public interface ISystemJobValidator
    {
        bool CanExcute(decimal jobId);
    }
}
