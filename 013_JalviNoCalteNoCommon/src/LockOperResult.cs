using System;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 加密锁操作结果
    /// </summary>
    public class LockOperResult<T>
    {
        /// <summary>
        /// 结果代码
        /// </summary>
        public LockOperResultCode Code { get; set; }

        /// <summary>
        /// 结果信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 结果数据
        /// </summary>
        public T Data { get; set; }
    }

    /// <summary>
    /// 登录授权结果
    /// </summary>
    public class LockLoginResultData
    {
        /// <summary>
        /// 锁号
        /// </summary>
        public string LockNo { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string Customer { get; set; }

        /// <summary>
        /// 是否在线
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// 授权状态
        /// </summary>
        public LockState State { get; set; }

        /// <summary>
        /// 授权类型
        /// </summary>
        public LockType Type { get; set; }

        /// <summary>
        /// 注册数
        /// </summary>
        public string RegNum { get; set; }

        /// <summary>
        /// 授权内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 控制标识
        /// </summary>
        public string ControlIdentification { get; set; }
    }

    /// <summary>
    /// 授权信息
    /// </summary>
    public class LockGrantResultData
    {
        /// <summary>
        /// 锁号
        /// </summary>
        public string LockNo { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string Customer { get; set; }

        /// <summary>
        /// 经销商
        /// </summary>
        public string Agent { get; set; }

        /// <summary>
        /// 区域
        /// </summary>
        public string Area { get; set; }

        /// <summary>
        /// 门店站点数
        /// </summary>
        public int BranchNumber { get; set; }

        /// <summary>
        /// 总站点数
        /// </summary>
        public int ClientNumber { get; set; }

        /// <summary>
        /// 购买日期
        /// </summary>
        public string PurchaseDate { get; set; }

        /// <summary>
        /// 注册日期
        /// </summary>
        public string RegisterDate { get; set; }
    }

    /// <summary>
    /// 在线刷新结果
    /// </summary>
    public class LockRefreshResultData
    {
        /// <summary>
        /// 是否在线
        /// </summary>
        public bool IsOnline { get; set; }
    }

    /// <summary>
    /// 登录类型
    /// </summary>
    public enum LockLoginType
    {
        /// <summary>
        /// 主授权登录
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 强制登录
        /// </summary>
        Force = 1
    }
}
