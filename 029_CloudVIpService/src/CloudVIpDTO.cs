namespace JalviNo.eShop.CloudVIpService
{
    /// <summary>
    /// A card's points and stored balance; amounts as the service sends them.
    /// </summary>
    public class ScoreSavInfoDTO
    {
        public string cardNo { get; set; }
        public string scored { get; set; }
        public string rechargeBalance { get; set; }
    }

    /// <summary>
    /// A stored-value order; balance is the card balance after it, in hundredths.
    /// </summary>
    public class FinanceOrderDTO
    {
        public string operateOrderNo { get; set; }
        public string cardNo { get; set; }
        public string amount { get; set; }
        public string balance { get; set; }
    }
}
