using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 抽取人名单
    /// </summary>
    public class t_vip_ws_plan_vip : BaseEntity
    {
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id { get; set; }
    }
}
