using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_plus_gift_set实体类
    /// </summary>
    public class t_rm_vip_plus_gift_set : BaseEntity
    {
        #region Model

        /// <summary>
        /// Gift rule for a membership plan; flow_id is a database identity.
        /// </summary>
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Key]
        [Precision(16, 0)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 方案编号
        /// </summary>		
        public string plus_no { get; set; }

        /// <summary>
        /// 赠送方案类型（0-固定赠送，1-随机赠送）
        /// </summary>		
        public string plan_type { get; set; }

        /// <summary>
        /// 赠送类型（0-券，1-货，2-服务）
        /// </summary>		
        public string gift_type { get; set; }

        /// <summary>
        /// 赠送编号
        /// </summary>		
        public string gift_no { get; set; }

        /// <summary>
        /// 赠送数量
        /// </summary>		
        public int? gift_qty { get; set; }

        /// <summary>
        /// 赠送天数
        /// </summary>		
        public int? gift_date { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>		
        public decimal? gift_amt { get; set; }

        /// <summary>
        /// 赠送累计金额
        /// </summary>		
        public decimal? gift_acc { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        /// <summary>
        /// Stored as a raw string code.
        /// </summary>
        public string next_month { get; set; }
        #endregion Model

    }
}
