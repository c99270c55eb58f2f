using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 营销计划的计划类型
    /// </summary>
    public enum PlanType
    {
        /// <summary>
        /// 按类别
        /// </summary>
        [Description("按类别")]
        Class = 1,
        /// <summary>
        /// 按品牌
        /// </summary>
        [Description("按品牌")]
        Brand = 2,
        /// <summary>
        /// 按商品
        /// </summary>
        [Description("按商品")]
        Product = 3
    }

    /// <summary>
    /// 营销计划的状态
    /// </summary>
    public enum PlanState
    {

        /// <summary>
        /// These states have no Description attribute, so code that reads Description finds nothing
        /// for them.
        /// </summary>
        Normal = 0,
        Pause = 1,
        Cancel = 2
    }

    /// <summary>
    /// 配送时间
    /// </summary>
    public enum DeliveryTime
    {
        /// <summary>
        /// 早上
        /// </summary>
        [Description("早上")]
        Morning = 0,

        /// <summary>
        /// 中午
        /// </summary>
        [Description("中午")]
        Afternoon = 1,

        /// <summary>
        /// 晚上
        /// </summary>
        [Description("晚上")]
        Evening = 2
    }

    /// <summary>
    /// 配送日期类型
    /// </summary>
    public enum DeliveryType
    {
        /// <summary>
        /// These values have no Description attribute either. Zero is the cycle type, so an unset
        /// field means a delivery cycle.
        /// </summary>
        DeliveryCycle = 0,
        DeliveryWeek = 1
    }

    /// <summary>
    /// 群内的统计类型
    /// </summary>
    public enum DayType
    {
        /// <summary>
        /// 当日
        /// </summary>
        [Description("当日")]
        Day = 1,
        /// <summary>
        /// 当月
        /// </summary>
        [Description("当月")]
        Month = 2,
        /// <summary>
        /// 新客
        /// </summary>
        [Description("新客")]
        NewCustomer = 3
    }
}
