using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 挂起批次账
    /// </summary>
    [Serializable]
    public class t_im_batch_suspend : BaseEntity
    {
        /// <summary>
        /// 门店流水
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column(Order = 0)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 销售单据号
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 交易编码
        /// </summary>
        public string trans_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 出货数量
        /// </summary>
        public decimal? out_qty { get; set; }

        /// <summary>
        /// 出货金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? out_amt { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
