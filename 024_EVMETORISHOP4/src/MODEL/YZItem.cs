using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞商品: outer_id is our item number, num the shop's stock.
    /// </summary>
    [Serializable]
    public class YZItem
    {
        public string outer_id { get; set; }
        public decimal? num_iid { get; set; }
        public string title { get; set; }
        public long cid { get; set; }
        public decimal? num { get; set; }
        public string origin_price { get; set; }
        public decimal? price { get; set; }
    }
}
