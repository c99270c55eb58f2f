using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员积分规则单 (t_rm_vipscorerule_master / t_rm_vipscorerule_detail: points per goods, class or brand).
    /// </summary>
    public class RmVipScoreRuleSheetBll : RmVipSheetBll<t_rm_vipscorerule_master>
    {
        public RmVipScoreRuleSheetBll()
            : base("t_rm_vipscorerule_master", "t_rm_vipscorerule_detail", "sheet_memo", "begin_date", "end_date", "vip_type", "range_flag", "branch_list", "oper_branch", "oper_date", "oper_man")
        {
        }
    }
}
