using System;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 授权类型
    /// </summary>
    public enum LockType
    {
        /// <summary>
        /// 试用版
        /// </summary>
        Demo = 1,

        /// <summary>
        /// 正式版
        /// </summary>
        Formal = 2,

        /// <summary>
        /// 无授权
        /// </summary>
        None = 3,

        /// <summary>
        /// 子授权
        /// </summary>
        Child = 4
    }

    /// <summary>
    /// Explicit values start at 1, so a default-initialized LockState (0) matches no named member.
    /// </summary>
    public enum LockState
    {
        /// <summary>
        /// 已注册
        /// </summary>
        Registered = 1,

        /// <summary>
        /// 试用期
        /// </summary>
        Trial = 2,

        /// <summary>
        /// 已停用
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// 使用中
        /// </summary>
        Using = 4
    }

    /// <summary>
    /// 加密锁操作结果代码
    /// </summary>
    public enum LockOperResultCode
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 操作失败
        /// </summary>
        Failed,

        /// <summary>
        /// 发生异常
        /// </summary>
        Exception,

        /// <summary>
        /// 登录的人数大于授权数
        /// </summary>
        MaxOnline,

        /// <summary>
        /// 授权已过期
        /// </summary>
        AuthorizationExpired,

        /// <summary>
        /// 客户端系统已经脱机
        /// </summary>
        OffLine,

        /// <summary>
        /// 前台交易端错误
        /// </summary>
        TradeError,
    }
}
