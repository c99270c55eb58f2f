/*
 * Carries member sales figures: new and active member counts, average price per member and items
 * per sale, all as decimals.
 */
using System;


namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public class VipSaleDTO
    {
        /// <summary>
        /// 新增会员
        /// </summary>
        public System.Decimal new_vip { get; set; }
        /// <summary>
        /// 活跃会员
        /// </summary>
        public System.Decimal active_vip { get; set; }
        /// <summary>
        /// 会员客单价
        /// </summary>
        public System.Decimal vip_per_price { get; set; }
        /// <summary>
        /// 会员连带率
        /// </summary>
        public System.Decimal vip_per_qty { get; set; }

        /// <summary>
        /// Each figure is set to 0.00M; that literal has a scale of two, so ToString gives "0.00"
        /// where a default decimal would give "0".
        /// </summary>
        public VipSaleDTO()
        {
            this.new_vip = 0.00M;
            this.active_vip = 0.00M;
            this.vip_per_price = 0.00M;
            this.vip_per_qty = 0.00M;
        }
    }
}
