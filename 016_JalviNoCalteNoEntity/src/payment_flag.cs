using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 单据类型枚举
    /// </summary>
    public enum payment_flag
    {
        /// <summary>
        /// 储值支付
        /// </summary>
        [Description("储值支付")]
        CZP = 10
    }
}
