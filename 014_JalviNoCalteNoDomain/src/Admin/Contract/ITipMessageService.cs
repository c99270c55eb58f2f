/*
 * Declares lookups that return TipModData lists for notices and unapproved sheets, and a
 * MailMsgData summary. Each is keyed by operator and can be narrowed by branch, trade type, data
 * grants and area.
 */
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public interface ITipMessageService
    {
        List<TipModData> GetNoticeTip(string operId, string branch, string tradeType, string dataGrant, string dataItemClsv, string dataItemBrandv, bool isArea, string branchAreav);
        List<TipModData> GetNoticeTip(string operId);
        /// <summary>
        /// A call with only operId binds to the one-parameter overload above, because C# prefers
        /// the candidate that needs no default arguments; callers must pass flag to reach this one.
        /// </summary>
        List<TipModData> GetNoticeTip(string operId, string flag = "ALL", string param = "");
        List<TipModData> GetUnApproveSheetTip(string operId, string branch, string tradeType, string dataGrant, string dataItemClsv, string dataItemBrandv, bool isArea, string branchAreav);
        List<TipModData> GetUnApproveSheetTip(string operId);

        MailMsgData GetMailMsgs(string operId, string tradeType, string branch, bool isArea, string branchArea);
    }
}
