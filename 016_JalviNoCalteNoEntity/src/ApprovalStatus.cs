using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 审批状态
    /// </summary>
    public enum ApprovalStatus
    {
        /// <summary>
        /// 待审核
        /// </summary>
        [Description("待审核")]
        WaittingForApproval = 0,
        /// <summary>
        /// 已审核
        /// </summary>
        [Description("已审核")]
        AlreadyApproval = 1,
        /// <summary>
        /// 已终止
        /// </summary>
        [Description("已终止")]
        Stopped = 2,
    }
}
