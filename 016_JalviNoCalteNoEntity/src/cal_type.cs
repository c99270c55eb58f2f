using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Numbering starts at 0 here, while PlanType starts at 1, so an unset field reads as Day.
    /// </summary>
    public enum cal_type
    {
        /// <summary>
        /// 按天数
        /// </summary>
        [Description("按天数")]
        Day = 0,
        /// <summary>
        /// 按月数
        /// </summary>
        [Description("按月数")]
        Month = 1,
        /// <summary>
        /// 按生日
        /// </summary>
        [Description("按生日")]
        Birthday = 2,
        /// <summary>
        /// 按天数（区间）
        /// </summary>
        [Description("按天数（区间）")]
        Range = 3
    }
}
