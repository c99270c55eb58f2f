/*
 * Adds the join-head allocation switch and the branch pickers to the HB sheet service.
 * QueryBranches limits QueryBranchDTOs to the operator's GrantBranchNos list. The JMZB variants
 * then keep only branches that have a branch_header. The ById methods run these lists unpaged and
 * without a search text, then keep the row whose id matches exactly.
 */
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Application.Fim
{
    public partial class HBAppService
    {
        /// <summary>
        /// 加盟总部统配 (t_sys_system join_head_alloc = 1, as the delivery settings read it)
        /// </summary>
        public bool JoinHeadAllocation
        {
            // Read from the system settings on every access; the property is true only when the
            // returned value is exactly 1.
            get { return new SysSettingService().GetSystemValByVarId("join_head_alloc", "0", true) == "1"; }
        }

        /// <summary>
        /// 门店选择: the operator's granted branches under the picker filters.
        /// </summary>
        public List<BranchDTO> QueryBranches(string branchNo, string curTradeType, bool isArea, string areaNo, string clsNo, string tradeType,
            string filterTradeType, string query, int? page, int? rows, out int total, string operId, string chainStoreType)
        {
            return QueryBranchDTOs(GrantBranchNos(operId, branchNo, isArea, areaNo), clsNo, tradeType, filterTradeType, query, page, rows, out total);
        }

        /// <summary>
        /// 门店选择 (加盟总部): the league stores (branch_header set), under the picker filters.
        /// </summary>
        public List<BranchDTO> QueryBranchesJMZB(string branchNo, string curTradeType, bool isArea, string areaNo, string clsNo, string tradeType,
            string filterTradeType, string query, int? page, int? rows, out int total, string operId, string chainStoreType)
        {
            // Fetched unpaged because the branch_header filter runs in memory; total is then
            // recounted and the page is cut from the filtered list.
            List<BranchDTO> list = QueryBranchDTOs(GrantBranchNos(operId, branchNo, isArea, areaNo), clsNo, tradeType, filterTradeType, query, null, null, out total)
                .Where(b => !string.IsNullOrEmpty(b.branch_header)).ToList();
            total = list.Count;
            return Page(list, page, rows);
        }

        public List<BranchDTO> QueryBranchById(string id, string curTradeType, string tradeType, string filterTradeType, string clsNo, string branchNo,
            bool isArea, string areaNo, string operId, string chainStoreType)
        {
            // The count from the unpaged query is not needed. An empty list means the id is not
            // among the granted branches under these filters.
            int total;
            return QueryBranches(branchNo, curTradeType, isArea, areaNo, clsNo, tradeType, filterTradeType, null, null, null, out total, operId, chainStoreType)
                .Where(b => b.id == id).ToList();
        }

        public List<BranchDTO> QueryBranchByIdJMZB(string id, string curTradeType, string tradeType, string filterTradeType, string clsNo, string branchNo,
            bool isArea, string areaNo, string operId, string chainStoreType)
        {
            // Same as QueryBranchById, but over the league stores, so a granted branch without a
            // branch_header also yields an empty list.
            int total;
            return QueryBranchesJMZB(branchNo, curTradeType, isArea, areaNo, clsNo, tradeType, filterTradeType, null, null, null, out total, operId, chainStoreType)
                .Where(b => b.id == id).ToList();
        }
    }
}
