using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 云账况单明细
    /// </summary>
    public class t_yz_sheet_detail:BaseEntity
    {
        /// <summary>
        /// 序列ID
        /// </summary>
        public decimal flow_id { get; set; }

        /// <summary>
        /// 云账况单号
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 原始金额
        /// </summary>
        public decimal? orgi_price { get; set; }

        /// <summary>
        /// 实际金额
        /// </summary>
        public decimal? valid_price { get; set; }


        /// <summary>
        /// 实际数量
        /// </summary>
        public decimal? real_qty { get; set; }

        /// <summary>
        /// 大件数量
        /// </summary>
        public decimal? large_qty { get; set; }

        /// <summary>
        /// 小计金额
        /// </summary>
        public decimal? sub_amt { get; set; }

        /// <summary>
        /// 折扣金额
        /// </summary>
        public decimal? discount_fee { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal? payment { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
