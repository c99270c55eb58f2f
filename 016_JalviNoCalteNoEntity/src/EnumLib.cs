using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 风格模板枚举
    /// </summary>
    public enum BranchStyle
    {
        /// <summary>
        /// 标准风格模板
        /// </summary>
        [Description("标准风格")]
        Standard = 0,
        /// <summary>
        /// 称重风格模板
        /// </summary>
        [Description("称重风格")]
        Weighing = 1,
        /// <summary>
        /// 轻餐饮风格模板
        /// </summary>
        [Description("轻餐饮风格")]
        Repast = 2
    }

    /// <summary>
    /// 格式化方式枚举类
    /// </summary>
    public enum BranchFormatNo
    {
        /// <summary>
        /// 厨打功能
        /// </summary>
        [Description("厨打功能")]
        KitchenPrintFunction = 0,
        /// <summary>
        /// 称重功能
        /// </summary>
        [Description("称重功能")]
        WeighingFunction = 1,
        /// <summary>
        /// 微订单功能
        /// </summary>
        [Description("微订单功能")]
        VOrderFunction = 2,
        /// <summary>
        /// 税控发票打印功能
        /// </summary>
        [Description("税控发票打印功能")]
        InvoicePrintFunction = 3
    }
}
