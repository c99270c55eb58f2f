/*
 * Serves the lookup pickers: branch lists for stock queries, suppliers and other trading partners
 * from t_bd_supcust_info, and unapproved stock-check batches from t_im_check_init. Each list
 * method opens its own repository and builds an IQueryable with optional filters. It then loads
 * the query, sets total from the full result and only then hands the list to Page for the
 * requested page and row count. The single-item lookups return the match count instead. They fill
 * the DTO only on exactly one hit and otherwise give a not-found or not-unique message. Branch
 * lists go through QueryBranchDTOs, with or without the operator's GrantBranchNos list.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Common
{
    public partial class SupplyDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string sale_way { get; set; }
        public string supcust_clsno { get; set; }
        public string sup_tel { get; set; }
        public string sup_man { get; set; }
        public string display_flag { get; set; }
    }

    public partial class SupplyCustomerDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string supcust_flag { get; set; }
        public string supcust_clsno { get; set; }
    }

    public partial class CheckNoDTO
    {
        public string id { get; set; }
        public string branch_no { get; set; }
        public string oper_range { get; set; }
        public string check_cls { get; set; }
        public DateTime? oper_date { get; set; }
    }

    public partial class OrderStatusDTO
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// The branch, supplier, customer and check-batch pickers of the common controller.
    /// </summary>
    public partial class CommonAppService
    {
        /// <summary>
        /// 库存查询门店: the branches the operator is granted, under the picker filters.
        /// </summary>
        public List<BranchDTO> QueryBranchesStockQuery(string branchNo, string tradeType, string branchHeader, string operId, bool isArea,
            string areaNo, string clsNo, string qTradeType, string filterTradeType, string query, int? page, int? rows, out int total)
        {
            // GrantBranchNos(operId, branchNo, isArea, areaNo) supplies the branch list, so
            // QueryBranchDTOs works on the operator's granted branches; qTradeType, not tradeType,
            // is passed as the trade-type filter.
            return QueryBranchDTOs(GrantBranchNos(operId, branchNo, isArea, areaNo), clsNo, qTradeType, filterTradeType, query, page, rows, out total);
        }

        /// <summary>
        /// 库存查询门店 by status: with league (联销) stores, only the login store and its own stores.
        /// </summary>
        public List<BranchDTO> QueryBranchesStockQuery(string branchNo, bool isLeague, bool isArea, string areaNo, string clsNo,
            string tradeType, string filterTradeType, string status, string query, int? page, int? rows, out int total)
        {
            // All matching branches are fetched unpaged (page and rows null), because the league
            // filter below runs in memory and the page has to be cut after it.
            List<BranchDTO> list = QueryBranchDTOs(null, clsNo, tradeType, filterTradeType, query, null, null, out total);
            if (isLeague)
            {
                // Keeps branches whose number starts with branchNo or whose branch_header is
                // branchNo; with branchNo 01, branch 0105 and a branch 07 headed by 01 stay, while
                // 02 headed by 00 is dropped.
                list = list.Where(b => b.id.StartsWith(branchNo) || b.branch_header == branchNo).ToList();
            }
            // total is recounted after the league filter, so it counts only the kept branches and
            // not what QueryBranchDTOs reported.
            total = list.Count;
            return Page(list, page, rows);
        }

        /// <summary>
        /// 门店 (不限授权)
        /// </summary>
        public List<BranchDTO> QueryBranchesNotlimited(string branchNo, bool isArea, string areaNo, string clsNo, string tradeType,
            string filterTradeType, string query, int? page, int? rows, out int total)
        {
            // Same call as the stock-query overload, but with null where that overload passes the
            // GrantBranchNos list.
            return QueryBranchDTOs(null, clsNo, tradeType, filterTradeType, query, page, rows, out total);
        }

        /// <summary>
        /// Every supplier query starts here and passes flag S; rows are read untracked because they
        /// are only mapped to DTOs.
        /// </summary>
        private IQueryable<t_bd_supcust_info> Supplies(Infrastructure.Repositories.EvmetorRepository repository, string flag)
        {
            return repository.t_bd_supcust_info.AsNoTracking().Where(s => s.supcust_flag == flag);
        }

        /// <summary>
        /// Plain field copy, applied only after ToList because Entity Framework cannot translate a
        /// C# method into SQL.
        /// </summary>
        private static SupplyDTO ToSupplyDTO(t_bd_supcust_info s)
        {
            return new SupplyDTO
            {
                id = s.supcust_no,
                name = s.sup_name,
                sale_way = s.sale_way,
                supcust_clsno = s.supcust_clsno,
                sup_tel = s.sup_tel,
                sup_man = s.sup_man,
                display_flag = s.display_flag
            };
        }

        /// <summary>
        /// 供应商 by number: returns how many match; supplyDto is set when exactly one does,
        /// message says why not otherwise.
        /// </summary>
        public int QuerySupplyById(string supplyId, string branchNo, out SupplyDTO supplyDto, out string message, Dictionary<string, string> parameters)
        {
            // Delegates with null saleWay and balanceFlag, so only the number and flag S decide
            // the match.
            return QueryBalanceSupplyById(supplyId, null, null, branchNo, out supplyDto, out message);
        }

        /// <summary>
        /// 结算供应商 by number: saleWay and balanceFlag (when given) narrow the match.
        /// </summary>
        public int QueryBalanceSupplyById(string supplyId, string saleWay, string balanceFlag, string branchNo, out SupplyDTO supplyDto, out string message)
        {
            using (var repository = CreateRepository())
            {
                // The number is matched exactly; each optional filter below applies only when its
                // argument is non-empty, so null and empty both mean no restriction.
                var q = Supplies(repository, "S").Where(s => s.supcust_no == supplyId);
                if (!string.IsNullOrEmpty(saleWay))
                {
                    q = q.Where(s => s.sale_way == saleWay);
                }
                if (!string.IsNullOrEmpty(balanceFlag))
                {
                    q = q.Where(s => s.check_out_flag == balanceFlag);
                }
                // Loading the whole match list instead of using FirstOrDefault lets the count tell
                // none, one and several apart.
                List<t_bd_supcust_info> list = q.ToList();
                supplyDto = list.Count == 1 ? ToSupplyDTO(list[0]) : null;
                // Two rows for supplier 100 give count 2, a null supplyDto and the not-unique
                // message; one row gives its DTO and an empty message; none gives the not-found
                // message.
                message = list.Count == 0 ? string.Format("供应商【{0}】不存在！", supplyId) : list.Count > 1 ? string.Format("供应商【{0}】不唯一！", supplyId) : string.Empty;
                return list.Count;
            }
        }

        /// <summary>
        /// 往来单位 by number (supplier or customer).
        /// </summary>
        public int QuerySupplyCustomerById(string id, out SupplyCustomerDTO dto, out string message)
        {
            using (var repository = CreateRepository())
            {
                // Unlike the supplier lookup this has no supcust_flag filter, so a supplier and a
                // customer sharing a number both count, and the result is reported as not unique.
                var list = repository.t_bd_supcust_info.AsNoTracking().Where(s => s.supcust_no == id).ToList();
                dto = list.Count == 1 ? new SupplyCustomerDTO { id = list[0].supcust_no, name = list[0].sup_name, supcust_flag = list[0].supcust_flag, supcust_clsno = list[0].supcust_clsno } : null;
                message = list.Count == 0 ? string.Format("往来单位【{0}】不存在！", id) : list.Count > 1 ? string.Format("往来单位【{0}】不唯一！", id) : string.Empty;
                return list.Count;
            }
        }

        /// <summary>
        /// 供应商列表: suppliers of class clsNo whose number or name contains query; status, when
        /// given, is the display flag.
        /// </summary>
        public List<SupplyDTO> QuerySupplies(string clsNo, string query, int? page, int? rows, string status, string branchNo, out int total,
            Dictionary<string, string> parameters)
        {
            return QueryBalanceSupplies(clsNo, null, query, null, branchNo, page, rows, out total, status);
        }

        public List<SupplyDTO> QueryBalanceSupplies(string clsNo, string saleWay, string query, string balanceFlag, string branchNo,
            int? page, int? rows, out int total)
        {
            // Forwards to the private overload with status null, so the display flag is not
            // filtered; the extra status parameter is what selects the private overload.
            return QueryBalanceSupplies(clsNo, saleWay, query, balanceFlag, branchNo, page, rows, out total, null);
        }

        private List<SupplyDTO> QueryBalanceSupplies(string clsNo, string saleWay, string query, string balanceFlag, string branchNo,
            int? page, int? rows, out int total, string status)
        {
            using (var repository = CreateRepository())
            {
                var q = Supplies(repository, "S");
                if (!string.IsNullOrEmpty(clsNo))
                {
                    // Class numbers are matched by prefix, so clsNo 01 also takes class 0102.
                    q = q.Where(s => s.supcust_clsno.StartsWith(clsNo));
                }
                if (!string.IsNullOrEmpty(saleWay))
                {
                    q = q.Where(s => s.sale_way == saleWay);
                }
                if (!string.IsNullOrEmpty(balanceFlag))
                {
                    q = q.Where(s => s.check_out_flag == balanceFlag);
                }
                if (!string.IsNullOrEmpty(status))
                {
                    q = q.Where(s => s.display_flag == status);
                }
                if (!string.IsNullOrEmpty(query))
                {
                    // query is a substring search on number or name; 12 matches supplier 0123 and
                    // any name containing 12.
                    q = q.Where(s => s.supcust_no.Contains(query) || s.sup_name.Contains(query));
                }
                // Ordered by number in SQL, then loaded whole and mapped in memory; total counts
                // every match before Page cuts the requested page.
                List<SupplyDTO> list = q.OrderBy(s => s.supcust_no).ToList().Select(ToSupplyDTO).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 往来单位列表 (suppliers and customers)
        /// </summary>
        public List<SupplyCustomerDTO> QuerySuppliesCustomers(string clsNo, string query, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                IQueryable<t_bd_supcust_info> q = repository.t_bd_supcust_info.AsNoTracking();
                if (!string.IsNullOrEmpty(clsNo))
                {
                    q = q.Where(s => s.supcust_clsno.StartsWith(clsNo));
                }
                if (!string.IsNullOrEmpty(query))
                {
                    q = q.Where(s => s.supcust_no.Contains(query) || s.sup_name.Contains(query));
                }
                var list = q.OrderBy(s => s.supcust_no).ToList()
                    .Select(s => new SupplyCustomerDTO { id = s.supcust_no, name = s.sup_name, supcust_flag = s.supcust_flag, supcust_clsno = s.supcust_clsno }).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 盘点批号: the unapproved check batches (t_im_check_init) of the given branches.
        /// </summary>
        public List<CheckNoDTO> QueryCheckNos(List<string> branchNos, string query, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                // Contains over the branch list becomes an SQL IN, so an empty list yields no
                // batches; batches with approve_flag 1 are left out.
                var q = repository.t_im_check_init.AsNoTracking().Where(c => branchNos.Contains(c.branch_no) && c.approve_flag != "1");
                if (!string.IsNullOrEmpty(query))
                {
                    // query may match anywhere in sheet_no.
                    q = q.Where(c => c.sheet_no.Contains(query));
                }
                // Sorted with the highest sheet number first; the DTOs are built in memory after
                // ToList.
                var list = q.OrderByDescending(c => c.sheet_no).ToList()
                    .Select(c => new CheckNoDTO { id = c.sheet_no, branch_no = c.branch_no, oper_range = c.oper_range, check_cls = c.check_cls, oper_date = c.oper_date }).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 盘点批号 when head office counts for its stores (isPDorZCbyHead): the batches of the
        /// given branches and of the stores under them.
        /// </summary>
        public List<CheckNoDTO> QueryCheckNosNew(List<string> branchNos, string query, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                // Widens the list by one level: the given branches plus every branch whose
                // branch_header is one of them. For example, [00] gives 00 and the stores headed
                // by 00, but not stores headed by those stores.
                List<string> all = repository.t_bd_branch_info.AsNoTracking()
                    .Where(b => branchNos.Contains(b.branch_no) || branchNos.Contains(b.branch_header)).Select(b => b.branch_no).ToList();
                // The widened list goes through QueryCheckNos, which opens its own repository for
                // the batch query.
                return QueryCheckNos(all, query, page, rows, out total);
            }
        }

        /// <summary>
        /// 盘点批号 for the mobile pages
        /// </summary>
        public List<CheckNoDTO> MQueryCheckNos(List<string> branchNos, string query, int? page, int? rows, out int total)
        {
            return QueryCheckNos(branchNos, query, page, rows, out total);
        }
    }
}
