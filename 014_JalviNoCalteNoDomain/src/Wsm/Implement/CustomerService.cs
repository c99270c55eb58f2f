/*
 * Customer-side queries on t_bd_supcust_info, restricted to rows whose supcust_flag is "C", plus
 * the branch grants that limit which customers a branch may use.
 */
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 客户信息: the customer side (supcust_flag "C") of t_bd_supcust_info, as SupplyService is the supplier side.
    /// </summary>
    public class CustomerService : ICustomerService
    {
        private readonly EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 按客户编号取得单一客户
        /// </summary>
        public t_bd_supcust_info GetCustomer(string supplyNo)
        {
            // Null, empty or all-space input returns null rather than querying.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            // Exact match on the trimmed number; a supplier row with the same number is not
            // returned.
            return _rep.t_bd_supcust_info
                .Where(x => x.supcust_no == supplyNo.Trim() && x.supcust_flag == "C")
                .FirstOrDefault();
        }

        /// <summary>
        /// 按客户编号模糊查询
        /// </summary>
        public List<t_bd_supcust_info> GetCustomers(string supplyNo)
        {
            // A blank filter returns null rather than an empty list, so callers must check for
            // null.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            // Substring match: "12" finds "C012" and "1200".
            return _rep.t_bd_supcust_info.Where(x => x.supcust_no.Contains(supplyNo.Trim()) && x.supcust_flag == "C").ToList();
        }

        /// <summary>
        /// 按客户编号或名称模糊查询
        /// </summary>
        public List<t_bd_supcust_info> GetCustomersLike(string supplyN)
        {
            // A blank filter returns null, the same as GetCustomers.
            if (string.IsNullOrEmpty(supplyN?.Trim()))
                return null;
            // The trimmed text is matched as a substring of either the number or the name.
            return _rep.t_bd_supcust_info
                .Where(x => (x.supcust_no.Contains(supplyN.Trim()) || x.sup_name.Contains(supplyN.Trim())) && x.supcust_flag == "C").ToList();
        }

        /// <summary>
        /// 当前机构可用的客户编号: 总部取全部客户, 门店取授权给本机构的客户
        /// </summary>
        public List<string> GetSupcustInfo(string CurrentBranchNo, bool isHeadquarters)
        {
            // Headquarters gets every customer number.
            var q = _rep.t_bd_supcust_info.Where(x => x.supcust_flag == "C");
            // branch_grant is matched as a substring, so a branch "01" matches any grant text that
            // contains "01".
            if (!isHeadquarters)
                q = q.Where(x => x.branch_grant.Contains(CurrentBranchNo.Trim()));
            // CurrentBranchNo is trimmed, so a null value throws only on the non-headquarters
            // path.
            return q.Select(x => x.supcust_no).ToList();
        }

        /// <summary>
        /// 检查客户业务账冻结
        /// </summary>
        public bool CheckIsFrozenBussiness(t_bd_supcust_info supply)
        {
            // Only "1" means frozen; null or any other value is treated as not frozen.
            return supply.order_flag == "1";
        }

        /// <summary>
        /// 检查客户资金账冻结
        /// </summary>
        public bool CheckIsFrozenCapital(t_bd_supcust_info supply)
        {
            // Same rule as the business flag: only "1" counts as frozen.
            return supply.pay_flag == "1";
        }

        /// <summary>
        /// 授权给下级机构的客户编号
        /// </summary>
        public List<string> GetLowerLevelSupcustInfo(List<string> lowerLevelBranches)
        {
            // Runs one query per branch through the non-headquarters path of GetSupcustInfo.
            var result = new List<string>();
            foreach (var branch in lowerLevelBranches)
            {
                result.AddRange(GetSupcustInfo(branch, false));
            }
            // A customer granted to several of the branches appears only once.
            return result.Distinct().ToList();
        }
    }
}
