namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 状态编码
    /// </summary>
    public enum StatusCodeEnum
    {
        /// <summary>
        /// 正常信息。
        /// </summary>
        Success = 0,

        /// <summary>
        /// 操作成功，返回数据。
        /// </summary>
        Info = 10,

        /// <summary>
        /// 需要提醒用户，如本人无系统调用权限。
        /// </summary>
        Warn = 200,

        /// <summary>
        /// 操作失败，尝试不再有意义或者实在无法处理的情况。
        /// </summary>
        Fail = 9999
    }
}
