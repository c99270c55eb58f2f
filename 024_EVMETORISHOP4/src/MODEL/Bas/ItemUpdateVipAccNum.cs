namespace EVMETOR.ISHOP4.MODEL.Bas
{
    /// <summary>会员积分批量设置: vip_acc_num = price column ÷ Rate, rounded to Point decimals, for a class or brand.</summary>
    public class ItemUpdateVipAccNum
    {
        public bool IsUpdateVipAccNum { get; set; }

        /// <summary>The price column the points follow (sale_price, vip_price ...).</summary>
        public string PriceField { get; set; }

        /// <summary>The amount that earns one point.</summary>
        public decimal? Rate { get; set; }

        public int Point { get; set; }

        public string FilterBrand { get; set; }

        public string FilterCls { get; set; }
    }
}
