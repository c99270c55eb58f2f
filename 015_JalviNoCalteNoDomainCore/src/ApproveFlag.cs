using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 单据审核状态常量
    /// </summary>
    public class ApproveFlag
    {
        /// <summary>
        /// 已审核
        /// </summary>
        public static readonly string Approved = "1";

        /// <summary>
        /// 未审核
        /// </summary>
        public static readonly string NotApproved = "0";

        /// <summary>
        /// 驳回审核
        /// </summary>
        public static readonly string Rejected = "2";
    }

    /// <summary>
    /// 单据执行状态常量
    /// </summary>
    public class ExecuteStatus {
        /// <summary>
        /// 未执行
        /// </summary>
        public const string UnExecute = "0";

        /// <summary>
        /// 已执行
        /// </summary>
        public const string Executed = "1";
    }


}
