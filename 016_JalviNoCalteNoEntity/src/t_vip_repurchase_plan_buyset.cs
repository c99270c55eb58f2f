using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 代表会员复购促销活动品牌、班级、单品参数数据
    /// </summary>
    public class t_vip_repurchase_plan_buyset : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 购买类型
        /// </summary>
        public string buy_type { get; set; }

        /// <summary>
        /// 类型编号
        /// </summary>
        public string type_no { get; set; }

        /// <summary>
        /// 是否排除
        /// </summary>
        public string is_out { get; set; }
    }
}
