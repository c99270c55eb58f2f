using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 预约状态
    /// </summary>
    public enum ApponintmentStatusEnum
    {
        /// <summary>
        /// 全部
        /// </summary>
        [Description("全部")]
        All = 0,
        /// <summary>
        /// 待确认
        /// </summary>
        [Description("待确认")]
        ToBeConfirmed = 1,
        /// <summary>
        /// 已确认
        /// </summary>
        [Description("已确认")]
        AlreadyConfirmed = 2,
        /// <summary>
        /// 取消预约
        /// </summary>
        [Description("已取消")]
        Canceled = 3,
        /// <summary>
        /// 已到店
        /// </summary>
        [Description("已到店")]
        Activated = 4,
        /// <summary>
        /// 已评价
        /// </summary>
        [Description("已评价")]
        Evaluated = 5
    }
}
