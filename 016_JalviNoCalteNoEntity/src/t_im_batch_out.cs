using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 出货批次明细表
    /// </summary>
    [Serializable]
    public class t_im_batch_out : BaseEntity
    {
        /// <summary>
        /// 入库流水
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
        public string in_trans_no { get; set; }

        /// <summary>
        /// 进货门店
        /// </summary>
        public string in_branch_no { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 进销方式
        /// </summary>
        public string sale_way { get; set; }

        /// <summary>
        /// 销售单据号    销售流水(POS退货时，FLOW_ID关联pos的原交易
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 交易编码 PS 直销 DX 订货 PD 配单 RK 调拨入库 OLL POS销售;DIS配级分货;ZCOUT 总仓调拨; PAD 移动开单
        /// </summary>
        public string trans_no { get; set; }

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
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 门店进销方式(未使用)
        /// </summary>
        public string sup_sell_way { get; set; }
    }
}
