using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 金券配置
    /// </summary>
    public class t_vip_sj_plan_cert : BaseEntity
    {
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 卷编号
        /// </summary>
        public string cert_code { get; set; }
        /// <summary>
        /// 每人可送
        /// </summary>
        public decimal? send_num { get; set; }
    }
}
