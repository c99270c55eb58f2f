/*
 * Declares branch queries that load t_bd_branch_info records and run closed and sample checks on a
 * record the caller already holds. It also covers stock lookup, trade-type filtering, area VIP
 * type and existence checks.
 */
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Bas.Contract
{
    public interface IBranchService
    {
        t_bd_branch_info GetBranch(string branchNo);
        t_bd_branch_info GetBranchInfo(string branchNo);
        bool CheckIsClose(t_bd_branch_info info);
        bool CheckIsSampleBranch(t_bd_branch_info info);
        t_bd_branch_info GetOnlyBranch(string branchNo, int subLength = 4);
        /// <summary>
        /// The result is decimal?, so callers must handle a null stock value.
        /// </summary>
        decimal? GetBranchStock(string itemNo, string branchNo);
        string GetIsSupVisible(string branch_no);
        bool IsBranchLeague(string branch_no, string branch_header);
        List<t_bd_branch_info> GetBranchNoByTradeTypes(string branchNo, string tradeTypes);

        bool IsExisits(string branchNo);

        bool IsExistsAreaVipType(string branchNo);

        string IsVipOnly(string branchNo);
    }
}
