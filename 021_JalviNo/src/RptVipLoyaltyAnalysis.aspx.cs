using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// 会员忠诚度分析 (menu 6518, RptPage.Master): RptQueryBll.GetVipLoyaltyAnalysis over the branch, card and period asked.
/// </summary>
public class ProCode_Vip_RptVipLoyaltyAnalysis : ProCode_Vip_RptVipPeriodPage
{
    protected override string FuncName { get { return "RptVipLoyaltyAnalysis"; } }

    protected override string ReportTitle { get { return "会员忠诚度分析"; } }

    protected override void RunQuery(PagingBase queryList, Dictionary<string, string> conditions)
    {
        new RptQueryBll().GetVipLoyaltyAnalysis(queryList, conditions);
    }
}
