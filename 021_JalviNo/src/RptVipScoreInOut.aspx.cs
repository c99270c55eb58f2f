using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// 会员积分收支 (menu 6521, RptPage.Master): RptQueryBll.GetVipScoreInOut over the branch, card and period asked.
/// </summary>
public class ProCode_Vip_RptVipScoreInOut : ProCode_Vip_RptVipPeriodPage
{
    protected override string FuncName { get { return "RptVipScoreInOut"; } }

    protected override string ReportTitle { get { return "会员积分收支"; } }

    protected override void RunQuery(PagingBase queryList, Dictionary<string, string> conditions)
    {
        new RptQueryBll().GetVipScoreInOut(queryList, conditions);
    }
}
