using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 卡种配置
    /// </summary>
    public class t_vip_sj_plan_stored : BaseEntity
    {        
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 卡种编号
        /// </summary>
        public string server_no { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal sort_id { get; set; }
    }
}
