using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity.Vip
{    
    /// <summary>
    /// 会员储值设置特价商品
    /// </summary>
     public  class t_rm_vip_saveset_spec : BaseEntity
    {
        /// <summary>
        /// 引用ID
        /// </summary>
        public decimal ref_id { get; set; }        
        /// <summary>
        /// 参加促销活动的类型。guid_str{guid,str}
        /// </summary>
        public string check_flag { get; set; }
        /// <summary>
        /// 结账项目标示
        /// </summary>
        public string check_item_no { get; set; }
        /// <summary>
        /// 黄金类项目储值计算比率
        /// </summary>
        public decimal pay_rate { get; set; }
    }
}
