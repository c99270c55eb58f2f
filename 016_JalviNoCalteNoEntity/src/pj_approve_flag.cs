using System.ComponentModel;
using JalviNo.CalteNo.Entity.Vip;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 储值活动赠送状态
    /// </summary>
    public enum pj_approve_flag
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
