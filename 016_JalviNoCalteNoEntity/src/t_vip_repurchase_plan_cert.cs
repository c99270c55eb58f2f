using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 复购促销活动代金券参数数据
    /// </summary>
    public class t_vip_repurchase_plan_cert : BaseEntity
    {
        /// <summary>
        /// 促销方案号
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        /// 代金券代码
        /// </summary>
        public string cert_code { get; set; }

        /// <summary>
        /// 发放数量
        /// </summary>
        public decimal? send_num { get; set; }
    }
}
