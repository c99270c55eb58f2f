/*
 * Three-value approval state whose members, numbers and Description texts match ApprovalStatus and
 * pj_approve_flag one for one.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Values start at 0, so an unset field reads as WaittingForApproval.
    /// </summary>
    public enum approve_flag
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
        Stopped = 2
    }
}
