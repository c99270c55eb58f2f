/*
 * Declares the comparison kinds used by Excel formatting expressions. No member has an explicit
 * value, so Equal is 0 and Contains is 8, and moving a member changes the integer behind every
 * later one.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace JalviNo.CalteNo.Common
{
    #region Excel格式化用表达式枚举 ComparisionOperator

    /// <summary>
    /// 比较表达式
    /// 
    /// 分为 相等  不相等 大于 大于等于 小于 小于等于 开始于 结束于 包含
    /// </summary>
    public enum ComparisionOperator
    {
        /// <summary>
        /// The comparison is equal.
        /// </summary>
        Equal,

        /// <summary>
        /// The comparison is not equal.
        /// </summary>
        NotEqual,

        /// <summary>
        /// The comparison is greater than.
        /// </summary>
        GreaterThan,

        /// <summary>
        /// The comparison is greater than or equal.
        /// </summary>
        GreaterEqual,

        /// <summary>
        /// The comparison is less than.
        /// </summary>
        LessThan,

        /// <summary>
        /// The comparison is less than or equal.
        /// </summary>
        LessEqual,

        /// <summary>
        /// StartsWith, EndsWith and Contains come after LessEqual, so they hold the values 6, 7 and
        /// 8.
        /// </summary>
        StartsWith,
        EndsWith,
        Contains,
    }
    #endregion
}
