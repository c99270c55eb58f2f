using System;

namespace YZApi
{
    /// <summary>
    /// 有赞 trades.sold.get answer: the shop's orders.
    /// </summary>
    [Serializable]
    public class TradeResult
    {
        public Trade[] trades { get; set; }
    }
}
