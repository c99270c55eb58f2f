using System;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 无订转销售单明细
    /// </summary>
    public class t_wm_sheet_detail_origin : BaseBusinessDetail
    {
        /// <summary>
        /// 单价
        /// </summary>
        [Precision(16, 4)]
        public decimal? orgi_price { get; set; }

        /// <summary>
        /// 含税单价
        /// </summary>
        [Precision(16, 4)]
        public decimal? valid_price { get; set; }

        /// <summary>
        /// 订货数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? order_qty { get; set; }

        /// <summary>
        /// 大件数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? large_qty { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        [Precision(16, 4)]
        public decimal? tax { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        [Precision(16, 4)]
        public decimal? cost_price { get; set; }

        /// <summary>
        /// 实配数量
        /// </summary>
        [Precision(16, 4)]
        public decimal? send_qty { get; set; }

        /// <summary>
        /// 原始零售价
        /// </summary>
        [Precision(16, 4)]
        public decimal? sale_price { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// Stored with scale 4, matching t_wm_sheet_detail.num1 so that rows can be copied between
        /// the two tables without losing digits.
        /// </summary>
        [Precision(16, 4)]
        public decimal? num1 { get; set; }

        /// <summary>
        /// Same 16,4 precision as the other quantity fields.
        /// </summary>
        [Precision(16, 4)]
        public decimal? come_num { get; set; }

        /// <summary>
        /// Free-text field with no length limit declared here.
        /// </summary>
        public string memo1 { get; set; }

        /// <summary>
        /// Free-text field paired with memo1.
        /// </summary>
        public string memo2 { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string item_barcode { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime? produce_date { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public DateTime? valid_date { get; set; }

        /// <summary>
        /// 包装倍率，非数据库字段
        /// </summary>
        [NotMapped]
        public int? package_ratio { get; set; }
    }
}
