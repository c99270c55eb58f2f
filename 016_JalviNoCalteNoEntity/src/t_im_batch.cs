using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 批次账
    /// </summary>
    [Serializable]
    public class t_im_batch : BaseEntity
    {
        /// <summary>
        /// 批次流水
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column(Order = 0)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 进销商品批次号 年月日时分+门店+店间流水（10位
        /// </summary>
        public string batch_no { get; set; }

        /// <summary>
        /// 进货单据号
        /// </summary>
        public string trans_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 进销方式
        /// </summary>
        public string sale_way { get; set; }

        /// <summary>
        /// 进货日期
        /// </summary>
        public DateTime oper_date { get; set; }

        /// <summary>
        /// 进货数量
        /// </summary>
        public decimal? in_qty { get; set; }

        /// <summary>
        /// 进价
        /// </summary>
        [Precision(16, 4)]
        public decimal? in_price { get; set; }

        /// <summary>
        /// 进货金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? in_amt { get; set; }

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
        /// 未使用
        /// </summary>
        public decimal? settle_qty { get; set; }

        /// <summary>
        /// 订单数量(退仓占用量，未出库)
        /// </summary>
        public decimal? dx_qty { get; set; }

        /// <summary>
        /// 应收处理量(退仓应收量，已出库)
        /// </summary>
        public decimal? al_qty { get; set; }

        /// <summary>
        /// 核销标志 0.未核销 1.已核销
        /// </summary>
        public string paid_flag { get; set; }

        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal? sale_qty { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? sale_amt { get; set; }

        /// <summary>
        /// 订货在途量
        /// </summary>
        public decimal? oo_qty { get; set; }

        /// <summary>
        /// 订货在途金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? oo_amt { get; set; }

        /// <summary>
        /// 总部配送单在途量
        /// </summary>
        public decimal? ro_qty { get; set; }

        /// <summary>
        /// 总部配送单在途金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? ro_amt { get; set; }

        /// <summary>
        /// 库存在途量
        /// </summary>
        public decimal? kb_qty { get; set; }

        /// <summary>
        /// 库存在途金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? kb_amt { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
