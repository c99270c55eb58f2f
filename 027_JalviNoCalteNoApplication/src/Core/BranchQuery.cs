using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 门店/仓库选择行
    /// </summary>
    public partial class BranchDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string trade_type { get; set; }
        public string branch_clsno { get; set; }
        public string branch_header { get; set; }
    }

    public partial class BaseAppService
    {
        /// <summary>
        /// 门店查询 shared by the branch pickers: branches whose number is in grantNos (all when
        /// null), whose class starts with clsNo, whose trade type is in tradeType and not in
        /// filterTradeType (comma lists; empty means no condition) and whose number or name
        /// contains query; ordered by number, one page, total counting every match.
        /// </summary>
        protected List<BranchDTO> QueryBranchDTOs(List<string> grantNos, string clsNo, string tradeType, string filterTradeType,
            string query, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                IQueryable<t_bd_branch_info> q = repository.t_bd_branch_info.AsNoTracking();
                if (grantNos != null)
                {
                    q = q.Where(b => grantNos.Contains(b.branch_no));
                }
                if (!string.IsNullOrEmpty(clsNo))
                {
                    q = q.Where(b => b.branch_clsno.StartsWith(clsNo));
                }
                if (!string.IsNullOrEmpty(tradeType))
                {
                    List<string> types = tradeType.Split(',').ToList();
                    q = q.Where(b => types.Contains(b.trade_type));
                }
                if (!string.IsNullOrEmpty(filterTradeType))
                {
                    List<string> types = filterTradeType.Split(',').ToList();
                    q = q.Where(b => !types.Contains(b.trade_type));
                }
                if (!string.IsNullOrEmpty(query))
                {
                    q = q.Where(b => b.branch_no.Contains(query) || b.branch_name.Contains(query));
                }
                List<BranchDTO> list = q.OrderBy(b => b.branch_no).ToList().Select(b => new BranchDTO
                {
                    id = b.branch_no,
                    name = b.branch_name,
                    trade_type = b.trade_type,
                    branch_clsno = b.branch_clsno,
                    branch_header = b.branch_header
                }).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 授权门店: the branch numbers the operator may use; null (no restriction) for 1001.
        /// </summary>
        protected List<string> GrantBranchNos(string operId, string branchNo, bool isArea, string areaNo)
        {
            if (operId == "1001")
            {
                return null;
            }
            IOperGrantService grantService = new OperGrantService();
            return grantService.GetGrantBranch(operId, branchNo, isArea, areaNo).GrantBranchNoList();
        }
    }
}
