namespace JalviNo.CalteNo.Entity.Weixin
{
    /// <summary>
    /// One won lottery draw of a sale, for the WeChat store (3.0) lottery: addTimes more draws for
    /// the member in the activity.
    /// </summary>
    public class AwardInfo
    {
        public string orderNo { get; set; }
        public string cardId { get; set; }
        public string shopId { get; set; }
        public string lotteryActivityId { get; set; }
        public int addTimes { get; set; }
        public string openid { get; set; }
    }
}
