using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 客户对账明细表
    /// </summary>
    public class t_fm_recpay_dz_detail : BaseSheetDetail
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 销售流水
        /// </summary>
        public decimal? flow_no { get; set; }

        /// <summary>
        /// 交易编码
        /// </summary>
        public string trans_no { get; set; }

        /// <summary>
        /// 结算方式
        /// </summary>
        public string voucher_no { get; set; }

        /// <summary>
        /// 销售日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 销售数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? out_qty { get; set; }

        /// <summary>
        /// 销售单价
        /// </summary>
        [Precision(16, 4)]
        public decimal? out_price { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        [Precision(16, 4)]
        public decimal? out_amt { get; set; }

        /// <summary>
        /// 批次
        /// </summary>
        public string batch_no { get; set; }

        /// <summary>
        /// 养殖日期
        /// </summary>
        public DateTime? in_oper_date { get; set; }

        /// <summary>
        /// 养殖批次
        /// </summary>
        public string in_trans_no { get; set; }

        /// <summary>
        /// A third date beside oper_date and in_oper_date. It is nullable and is not derived from
        /// either, so callers must set it explicitly.
        /// </summary>
        public DateTime? acc_date { get; set; }

        /// <summary>
        /// 指定进价
        /// </summary>
        [Precision(16, 4)]
        public decimal? in_price { get; set; }

        /// <summary>
        /// 订单数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? dx_qty { get; set; }

        /// <summary>
        /// 应收数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? al_qty { get; set; }

        /// <summary>
        /// 回笼数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? cur_qty { get; set; }

        /// <summary>
        /// 回笼标志
        /// </summary>
        public string paid_flag { get; set; }

        /// <summary>
        /// 预留
        /// </summary>
        [Precision(16, 4)]
        public decimal? tax { get; set; }

        /// <summary>
        /// Free text with no precision or length attribute here, unlike the decimal fields above,
        /// so the column definition alone limits its size.
        /// </summary>
        public string memo { get; set; }
    }
}
