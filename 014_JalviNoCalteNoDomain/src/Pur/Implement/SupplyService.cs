/*
 * Reads supplier and customer records from t_bd_supcust_info and unapproved sheets from
 * t_fm_recpay_ly_master, all through one repository held by the service. Each lookup that takes a
 * code returns null when the code is null or blank, and otherwise trims it before querying. The
 * fuzzy lookups search by code or name first and query sub_no only when that first search finds
 * nothing. The Check methods read one field of a record the caller already holds and make no
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    public class SupplyService : ISupplyService
    {
        /// <summary>
        /// Each service instance creates its own repository, and every query in this class goes
        /// through it.
        /// </summary>
        private readonly EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 获取供应商基础信息
        /// </summary>
        /// <param name="supplyNo">供应商代码</param>
        /// <returns>供应商基础信息</returns>
        public t_bd_supcust_info GetSupply(string supplyNo)
        {
            // A null or blank code returns null rather
            // than an empty result. The trimmed code must match supcust_no exactly, and only
            // suppliers (flag "S") are returned.
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            var info = _rep.t_bd_supcust_info
                .Where(x => x.supcust_no == supplyNo.Trim() && x.supcust_flag == "S")
                .FirstOrDefault();
            return info;
        }

        /// <summary>
        /// 获取供应商基础信息
        /// </summary>
        /// <param name="supplyNo">供应商代码</param>
        /// <returns>供应商基础信息</returns>
        public t_bd_supcust_info GetSupplyCustomer(string supplyNo)
        {
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            // Unlike GetSupply, this has no supcust_flag filter, so it returns the first record
            // with this code whatever its flag.
            var info = _rep.t_bd_supcust_info
                .Where(x => x.supcust_no == supplyNo.Trim())
                .FirstOrDefault();
            return info;
        }

        /// <summary>
        /// 获取供应商基础信息
        /// </summary>
        /// <param name="supplyNo">供应商代码或助记符模糊匹配</param>
        /// <returns></returns>
        public List<t_bd_supcust_info> GetSupplies(string supplyNo)
        {
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            // This is a substring match, so "01" also matches a code such as "S0012". The sub_no
            // search runs only when the code search returns no rows, and its rows replace the
            // first result rather than being added to it.
            var info = _rep.t_bd_supcust_info.Where(x => x.supcust_no.Contains(supplyNo.Trim()) && x.supcust_flag == "S").ToList();
            if (info == null || info.Count == 0)
                info = _rep.t_bd_supcust_info.Where(x => x.sub_no.Contains(supplyNo.Trim()) && x.supcust_flag == "S").ToList();
            return info;
        }

        /// <summary>
        /// 获取供应商基础信息：模糊匹配
        /// </summary>
        /// <param name="supplyN">供应商代码或助记符或供应商名称模糊匹配供应商信息</param>
        /// <returns></returns>
        public List<t_bd_supcust_info> GetSuppliesLike(string supplyN)
        {
            if (string.IsNullOrEmpty(supplyN?.Trim()))
                return null;
            // A row matches when the text appears in either the code or sup_name. The sub_no
            // search is again only a fallback for an empty result.
            var info = _rep.t_bd_supcust_info
                .Where(x => (x.supcust_no.Contains(supplyN.Trim()) || x.sup_name.Contains(supplyN.Trim())) && x.supcust_flag == "S").ToList();
            if (info == null || info.Count == 0)
                info = _rep.t_bd_supcust_info.Where(x => x.sub_no.Contains(supplyN.Trim()) && x.supcust_flag == "S").ToList();

            return info;
        }

        /// <summary>
        /// 获取客户基础信息
        /// </summary>
        /// <param name="supplyNo">客户代码</param>
        /// <returns></returns>
        public List<t_bd_supcust_info> GetSuppliesCustomers(string supplyNo)
        {
            if (string.IsNullOrEmpty(supplyNo?.Trim()))
                return null;
            // This is a substring match on the code with no supcust_flag filter, so it can return
            // records of any flag.
            var info = _rep.t_bd_supcust_info.Where(x => x.supcust_no.Contains(supplyNo.Trim())).ToList();
            return info;
        }

        /// <summary>
        /// 通过品牌获取供应商信息
        /// </summary>
        /// <param name="branchNo">品牌编号</param>
        /// <returns></returns>
        public List<t_bd_supcust_info> GetSuppliesByBranchNo(string branchNo)
        {
            // The guard does not trim, so a whitespace-only branchNo passes it. The match is a
            // substring test on branch_grant, so "01" also matches a value that contains "101".
            if (string.IsNullOrEmpty(branchNo))
                return null;
            var info = _rep.t_bd_supcust_info.Where(x => x.branch_grant.Contains(branchNo.Trim())).ToList();
            return info;
        }

        /// <summary>
        /// 检查供应商业务账冻结
        /// </summary>
        /// <param name="supply"></param>
        /// <returns>true：业务账冻结</returns>
        public bool CheckIsFrozenBussiness(t_bd_supcust_info supply)
        {
            // The record must not be null, because reading its field would throw. Only the exact
            // value "1" counts as frozen, and any other value, including null, gives false.
            return supply.order_flag == "1";
        }

        /// <summary>
        /// 检查供应商资金账冻结
        /// </summary>
        /// <param name="supply"></param>
        /// <returns>true：资金账冻结</returns>
        public bool CheckIsFrozenCapital(t_bd_supcust_info supply)
        {
            // This has the same rule as the business-account check, but it reads pay_flag.
            return supply.pay_flag == "1";
        }

        /// <summary>
        /// 检查供应商是否是购销
        /// </summary>
        /// <param name="supply"></param>
        /// <returns>true：购销</returns>
        public bool CheckIsPurchaseSale(t_bd_supcust_info supply)
        {
            // The sale_way codes "A", "C" and "F" are each tested by their own method. A value
            // that matches none of them makes all three methods return false.
            if (supply.sale_way == "A")
                return true;
            return false;
        }

        /// <summary>
        /// 检查供应商是否是联营
        /// </summary>
        /// <param name="supply"></param>
        /// <returns>true：联营</returns>
        public bool CheckIsJointVenture(t_bd_supcust_info supply)
        {
            if (supply.sale_way == "C")
                return true;
            return false;
        }

        /// <summary>
        /// 检查供应商是否是加盟
        /// </summary>
        /// <param name="supply"></param>
        /// <returns>true：加盟</returns>
        public bool CheckIsAffiliate(t_bd_supcust_info supply)
        {
            if (supply.sale_way == "F")
                return true;
            return false;
        }

        /// <summary>
        /// 是否存在未审核的往来备查单
        /// </summary>
        /// <param name="supcust_no">供应商代码</param>
        /// <param name="real_no">往来备查单号</param>
        /// <returns>true：是</returns>
        public bool ExistsNotApproveSheet(string supcust_no, out string real_no)
        {
            // The supplier code is compared exactly and is not trimmed. Any row whose approve_flag
            // is not "1" counts as unapproved, and only rows with trans_no "DX" are considered.
            var info = _rep.t_fm_recpay_ly_master.Where(e => e.sup_no == supcust_no
                && e.approve_flag != "1"
                && e.trans_no == "DX");
            if (info.Any())
            {
                // The query has no ordering, so when several sheets match, the one reported is not
                // defined. real_no is trimmed, and when nothing matches it is set to an empty
                // string.
                var master = info.First();
                real_no = master.sheet_no.Trim();
                return true;
            }
            real_no = string.Empty;
            return false;
        }

        /// <summary>
        /// 是否存在未审核的往来备查单
        /// </summary>
        /// <param name="supcust_no">供应商代码</param>
        /// <param name="real_no">往来备查单号</param>
        /// <returns>true：是</returns>
        public bool ExistsNotApproveLYSheet(string supcust_no, out string real_no)
        {
            // This is the same check as ExistsNotApproveSheet, but it selects rows with trans_no
            // "LY".
            var info = _rep.t_fm_recpay_ly_master.Where(e => e.sup_no == supcust_no
                && e.approve_flag != "1"
                && e.trans_no == "LY");
            if (info.Any())
            {
                var master = info.First();
                real_no = master.sheet_no.Trim();
                return true;
            }
            real_no = string.Empty;
            return false;
        }
    }
}
