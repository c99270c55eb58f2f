using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.SQS
{
    /// <summary>
    /// 资金查询报表服务基类: the branch pickers the branch, supplier and vip funds queries share.
    /// </summary>
    public abstract class FundsQueryAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : class, new()
    {
        /// <summary>
        /// The date range and store the page asks for, in the operator's branches.
        /// </summary>
        protected static void FundsFilters(ReportFilter f, List<string> grantBranches, string dateColumn, string branchColumn)
        {
            f.DateRange(dateColumn);
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                f.Add(branchColumn + " like @branchNo", "@branchNo", branch + "%");
            }
            f.Branches(branchColumn, grantBranches);
        }

        /// <summary>
        /// 分区的分店: branches of area dic["clsNo"] whose number or name contains dic["query"].
        /// </summary>
        public List<BranchDTO> QueryBranches(Dictionary<string, JToken> dic)
        {
            JToken clsNo, query;
            dic.TryGetValue("clsNo", out clsNo);
            dic.TryGetValue("query", out query);
            int total;
            return QueryBranchDTOs(null, clsNo == null ? null : clsNo.ToObject<string>(), null, null, query == null ? null : query.ToObject<string>(), null, null, out total);
        }

        public List<BranchDTO> QueryBranchById(string id)
        {
            int total;
            return QueryBranchDTOs(null, null, null, null, null, null, null, out total).Where(b => b.id == id).ToList();
        }
    }
}
