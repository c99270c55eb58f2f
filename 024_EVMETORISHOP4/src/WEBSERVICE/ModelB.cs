using System;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 线上活动奖品 (t_rm_online_prize) as the till reads and sends it (PosService.GetOnlinePrizeList /
    /// GetOnlinePrize / SavePrize, as JSON). get_flag 0 未领, 1 已领.
    /// </summary>
    public class RptOnlinePrizeDTO
    {
        public long id { get; set; }
        public string shopid { get; set; }
        public string branch_no { get; set; }
        public string mobile { get; set; }
        public string card_id { get; set; }
        public long? award_id { get; set; }
        public string award_name { get; set; }
        public decimal num { get; set; }
        public string flow_no { get; set; }
        public string get_flag { get; set; }
        public DateTime? get_date { get; set; }
        public string get_oper { get; set; }
        public DateTime? oper_date { get; set; }
        public string memo { get; set; }
    }
}
