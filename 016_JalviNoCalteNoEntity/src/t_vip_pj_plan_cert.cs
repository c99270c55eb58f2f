using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 消费推荐活动参数
    /// </summary>
    public class t_vip_pj_plan_cert : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        [Key, Column(Order = 0)]
        public string plan_no { get; set; }

        /// <summary>
        /// 代金券代码表
        /// </summary>
        [Key, Column(Order = 1)]
        public string cert_code { get; set; }

        /// <summary>
        /// 赠送数量
        /// </summary>
        public int send_num { get; set; }
    }
}
