namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 单据类型
    /// </summary>
    public enum SheetType
    {
        /// <summary>
        /// 采购订单
        /// </summary>
        PO = 0,

        /// <summary>
        /// 收货通知单
        /// </summary>
        PI = 1,
    }
}
