/*
 * Entity pairing a shop id and an item number with an awardorder_id, keyed by a database-generated
 * flow_id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 商品与奖品信息表
    /// </summary>
    public class t_wx_relevance_info : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Precision(16, 0)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        public string shopid { get; set; }

        public string item_no { get; set; }

        /// <summary>
        /// awardorder_id is a non-nullable long, so an unset value stores 0.
        /// </summary>
        public long awardorder_id { get; set; }
    }
}
