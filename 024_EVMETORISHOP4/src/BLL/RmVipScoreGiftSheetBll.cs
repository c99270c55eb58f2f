using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员消费送积分单 (t_rm_vipscoregift_master / t_rm_vipscoregift_detail: buying buy_amt of the goods, classes or
    /// brands gives gift_score points).
    /// </summary>
    public class RmVipScoreGiftSheetBll : RmVipSheetBll<t_rm_vipscoregift_master>
    {
        public RmVipScoreGiftSheetBll()
            : base("t_rm_vipscoregift_master", "t_rm_vipscoregift_detail", "sheet_memo", "begin_date", "end_date", "vip_type", "range_flag", "branch_list", "oper_branch", "oper_date", "oper_man", "buy_amt", "gift_score", "gift_type")
        {
        }
    }
}
