/*
 * Works out what an operator may see and do: menu rights, data and price rights, branch scopes,
 * and the links for menus that open the micro-shop site. GetOperationRights(menuIds, operId,
 * tradeType) is the base call. It runs a stored procedure, maps the rows and passes them through
 * FilterMenu, and the other menu methods filter its result further. Data, service and price rights
 * come from t_sys_operator and its grant tables and are cached per operator in _cache. Branch
 * scopes are built as IQueryable filters over t_bd_branch_info and run once at the end. Micro-shop
 * menu links depend on GetWxdToken, which keeps its token in GlobalContext.Gvar and calls the shop
 * API through GetWxdApiDomain, GetWxdShopId and GetEecryptStr.
 */
using Newtonsoft.Json;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Command;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Rtm.Contract;
using JalviNo.CalteNo.Domain.Rtm.Implement;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Domain.Vip.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Cache;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using EVMETOR.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    using Common = JalviNo.CalteNo.Common;
    /// <summary>
    /// Every method reads the shared repository and settings service. Results that depend only on
    /// the operator are kept in _cache under keys that include the operator id.
    /// </summary>
    public class OperGrantService : IOperGrantService
    {
        private EvmetorRepository _rep;
        private ISysSettingService _sysSetting;
        private ISaleSettingService _saleSetting;
        /// <summary>
        /// Holds the per-operator lists for data, service-data and price rights. Add is called with
        /// no expiry, so a stored entry is reused until the cache itself drops it.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Each instance builds its own repository, settings services and cache wrapper instead of
        /// receiving them, so two instances share only what those classes share internally.
        /// </summary>
        public OperGrantService()
        {
            _rep = new EvmetorRepository();
            _sysSetting = new SysSettingService();
            _saleSetting = new SaleSettingService();
            _cache = new Cache();
        }
        public List<OperationRights> GetOperationRights(List<string> menuIds, string operId, string tradeType)
        {
            // The stored procedure takes only the operator id and returns one row per menu the
            // operator can reach. ToList runs it at once, so the menuIds filter below runs in
            // memory, not in SQL.
            var r = _rep.Database.SqlQuery<t_OperationRights>("exec pr_getOperationRights @oper_id", new System.Data.SqlClient.SqlParameter("@oper_id", operId)).ToList();
            // Grant columns are stored as strings. Only the exact value "1" becomes true; "0",
            // null or any other text becomes false. The projection is lazy and builds new objects
            // on each enumeration.
            var list = r.Select(e => new OperationRights
            {
                moduleId = e.moduleId,
                moduleName = e.moduleName,
                funcId = e.funcId,
                funcName = e.funcName,
                menuId = e.menuId,
                menuName = e.menuName,
                menuType = e.menuType,
                menuUrl = e.menuUrl,
                menuParameter = e.menuParameter,
                net_flag = e.net_flag,
                net_open_parameter = e.net_open_parameter,
                openGrant = e.openGrant == "1",
                editGrant = e.editGrant == "1",
                deleteGrant = e.deleteGrant == "1",
                approveGrant = e.approveGrant == "1",
                settingGrant = e.settingGrant == "1",
                printGrant = e.printGrant == "1",
                exportGrant = e.exportGrant == "1",
                changePriceGrant = e.changePriceGrant == "1",
                printSetGrant = e.printSetGrant == "1",
                menu_order = e.menu_order,
                stopSheet = e.stopSheet == "1",
                isNewMenu = e.isNewMenu == "1",
            });
            // A null or empty menuIds means no filtering, so all menus returned by the procedure
            // are kept.
            if (menuIds != null && menuIds.Count > 0)
            {
                list = list.Where(e => menuIds.Contains(e.menuId));
            }
            // The list is materialized before FilterMenu because FilterMenu removes items and
            // rewrites menuUrl in place. On the lazy projection those edits would be lost, since
            // each enumeration would build fresh objects.
            var rights = list.ToList();
            FilterMenu(rights);
            return rights;
        }
        /// <summary>
        /// 获取权限
        /// </summary>
        public OperationRights GetOperationRight(string menuId, string operId, string tradeType)
        {
            // Reuses the list-based overload with one id, so the single right also goes through
            // FilterMenu's URL rewriting and removals.
            List<string> menuIds = new List<string>() { menuId };
            var list = GetOperationRights(menuIds, operId, tradeType);
            // If the procedure returns several rows for the same menu id, the first one in
            // procedure order is returned. Null means the operator has no row for that menu.
            if (list != null && list.Any())
            {
                return list.FirstOrDefault();
            }
            return null;
        }
        public List<OperationRights> GetOperationRights(string operId, string tradeType)
        {
            // Starts from the full filtered list. The steps below reorder and remove entries, and
            // their order matters because later checks look at modules that earlier steps may have
            // moved.
            var list = this.GetOperationRights(null, operId, tradeType);

            //重新组织菜单项
            List<OperationRights> rightsz000 = list.FindAll(u => u.moduleId == "Z000");
            // Only the first Z000 row survives and is moved to index 0. For example, with three
            // Z000 rows at positions 4, 7 and 9, all three are removed and the one from position 4
            // is put back at the front.
            if (rightsz000 != null && rightsz000.Count > 0)
            {
                list.RemoveAll(u => u.moduleId == "Z000");
                list.Insert(0, rightsz000[0]);
            }
            //如果无财务菜单权限则，移除7000所有菜单
            List<OperationRights> rights6000 = list.FindAll(u => u.moduleId == "6000");
            // Module 7000 entries are kept only if at least one module 6000 entry exists. Without
            // any 6000 row every 7000 row is dropped, whatever its own grants.
            if (rights6000 == null || rights6000.Count <= 0)
            {
                list.RemoveAll(u => u.moduleId == "7000");
            }
            //移除连扦码
            var isyzf = "1".Equals(_sysSetting.GetSystemValByVarId("syz_yzf"));
            if (!isyzf)
            {
                list.RemoveAll(u => u.menuId == "4206");
            }
            //营业员管理
            if (tradeType == "1" || tradeType == "8")
            {
                var isAddSaleMan = "1".Equals(_sysSetting.GetSystemValByVarId("franchise_addsaleman"));
                var isSaleMan = "1".Equals(_sysSetting.GetSystemValByVarId("jm_sale_man_manage"));
                // Menu 4102 stays if franchise_addsaleman is "1", or if jm_sale_man_manage is "1"
                // and the trade type is "1". Example: trade type "8" with franchise_addsaleman "0"
                // and jm_sale_man_manage "1" removes the menu.
                if (!isAddSaleMan && !(isSaleMan && tradeType == "1"))
                {
                    list.RemoveAll(u => u.menuId == "4102");
                }
            }
            return list;
        }
        /// <summary>
        /// 获取自定义权限
        /// </summary>
        public List<OperationRights> GetCustomizeRights(string operId, string tradeType)
        {
            // Uses the same base list as GetOperationRights, so FilterMenu has already run. The
            // Z000 reordering and the 4206/4102 rules of the two-argument overload are not applied
            // here.
            var list = this.GetOperationRights(null, operId, tradeType);
            // Collects the menu ids that any of the operator's roles marks with grant0 "1". The
            // same id can appear once per role; the Contains check below ignores such duplicates.
            List<string> menuIds = _rep.t_sys_customize_grant.Join(_rep.t_sys_oper_roles, a => a.role_id, b => b.role_id, (a, b) => new { a, b }).Where(h => h.b.oper_id == operId && h.a.grant0 == "1").Select(h => h.a.menu_id).ToList();
            // Keeps only menus that are both in the operator's rights and custom-granted, and
            // always drops Z001.
            list = list.Where(e => menuIds.Contains(e.menuId) && e.menuId != "Z001").ToList();
            var rights6000 = list.FindAll(u => u.moduleId == "6000");
            // Same rule as in the full menu list: without any 6000 entry, all 7000 entries are
            // dropped.
            if (rights6000 == null || rights6000.Count <= 0)
            {
                list.RemoveAll(u => u.moduleId == "7000");
            }
            return list;
        }
        /// <summary>
        /// 获取数据权限
        /// </summary>
        public List<DataRight> GetDataRights(string operId)
        {
            List<DataRight> list = new List<DataRight>();
            object obj = null;
            // Key holds the operator id, so each operator gets a separate cached list. A hit
            // returns the stored list without touching the database.
            string cacheKey = string.Format("GetDataRights_{0}", operId);
            obj = _cache.Get(cacheKey);
            if (obj != null)
            {
                list = obj as List<DataRight>;
                return list;
            }

            var tt = _rep.t_sys_operator.Where(i => i.oper_id == operId).Select(i => new { i.data_grant }).FirstOrDefault();
            // An operator id with no t_sys_operator row is treated as data_grant "0", meaning
            // restricted access.
            string data_grant = "0";
            if (tt != null)
            {
                data_grant = tt.data_grant;
            }

            // Operator "1001", or data_grant "1", gives one entry of type All with no type list.
            if ((operId == "1001") || (data_grant.Equals("1")))
            {
                DataRight dataRight = new DataRight();
                dataRight.dataRightType = DataRightType.All;
                list.Add(dataRight);
            }
            else
            {
                // Restricted operators get their allowed codes from t_sys_oper_data_grant. No rows
                // leaves the result empty, and that empty list is cached too.
                var rs1 = _rep.t_sys_oper_data_grant.Where(i => i.oper_id == operId).Select(i => new { i.data_no, i.data_type }).ToList();
                DataRight dataRight = null;
                if (rs1 != null && rs1.Count > 0)
                {
                    // All rows go into one DataRight: every trimmed data_no is added to typeList.
                    // dataRightType is overwritten on each pass, so the last row decides it. Rows
                    // of data_type "0" then "1" give JCData.
                    dataRight = new DataRight();
                    foreach (var data in rs1)
                    {
                        dataRight.typeList.Add(data.data_no.Trim());
                        dataRight.dataRightType = data.data_type == "0" ? DataRightType.JCType : DataRightType.JCData;
                    }
                    if (dataRight != null)
                    {
                        list.Add(dataRight);
                    }
                }
            }

            // Both the All result and the restricted result are cached, so later changes to the
            // grant tables are not seen until the entry leaves the cache.
            _cache.Add(cacheKey, list);
            return list;
        }
        public List<DataRight> GetServiceDataRights(string operId)
        {
            List<DataRight> list = new List<DataRight>();
            //运维商品分类查询权限是否启用
            var dataGrantEffect = _sysSetting.GetSysteItemByVarId("price_data_grant");
            // When price_data_grant is missing or "0", everyone gets All. This happens before the
            // cache is read, so switching the setting off takes effect at once.
            if (dataGrantEffect == null || dataGrantEffect.sys_var_value == "0")
            {
                DataRight dataRight = new DataRight();
                dataRight.dataRightType = DataRightType.All;
                list.Add(dataRight);
                return list;
            }
            // 从缓存读取
            object obj = null;
            // Separate key prefix from GetDataRights, so the two results for one operator never
            // overwrite each other.
            string cacheKey = string.Format("GetServiceDataRights_{0}", operId);
            obj = _cache.Get(cacheKey);
            if (obj != null)
            {
                list = obj as List<DataRight>;
                return list;
            }
            var limit_service_grant_operid = _rep.t_sys_operator.Where(i => i.oper_id == operId)
                .Select(i => new { i.service_grant }).FirstOrDefault();

            var serviceGrant = "0";
            if (limit_service_grant_operid != null)
            {
                // TryStr with default "0" makes a null service_grant, or a missing operator row,
                // count as unrestricted.
                serviceGrant = SIConverter.TryStr(limit_service_grant_operid.service_grant, "0");
            }
            // 从t_sys_operator表里取配置数据
            if (operId == "1001" || serviceGrant.Equals("0"))
            {
                DataRight dataRight = new DataRight();
                dataRight.dataRightType = DataRightType.All;
                list.Add(dataRight);
            }
            else
            {
                // Only rows with data_type "0" count, so the result is always of type JCType.
                var rs1 = _rep.t_sys_oper_service_grant.Where(i => i.oper_id == operId && i.data_type == "0").Select(i => new { i.data_no }).ToList();

                DataRight dataRight = new DataRight();
                dataRight.dataRightType = DataRightType.JCType;
                // With grant rows, the trimmed codes fill typeList. Without rows, the same JCType
                // entry is added with an empty type list. So a restricted operator with no grants
                // still gets one entry, unlike GetDataRights, which returns an empty list.
                if (rs1 != null && rs1.Count > 0)
                {
                    foreach (var data in rs1)
                    {
                        dataRight.typeList.Add(data.data_no.Trim());
                    }
                    if (dataRight != null)
                    {
                        list.Add(dataRight);
                    }
                }
                else
                {
                    list.Add(dataRight);
                }
            }

            _cache.Add(cacheKey, list);
            return list;
        }
        public List<PriceGrantType> GetPriceRights(string operId)
        {
            List<PriceGrantType> list = new List<PriceGrantType>();

            // Operator "1001" gets ALL before the setting and cache are checked, so nothing is
            // cached for it.
            if (operId == "1001")
            {
                list.Add(PriceGrantType.ALL);
                return list;
            }

            //运维商品分类取价权限是否启用
            var effect = _sysSetting.GetSysteItemByVarId("price_data_grant");
            // Same price_data_grant switch as GetServiceDataRights. When it is off, every operator
            // gets ALL and the cache is skipped.
            if (effect == null || effect.sys_var_value == "0")
            {
                list.Add(PriceGrantType.ALL);
                return list;
            }


            //从t_sys_operator表里取配置数据
            object obj = null;
            string cacheKey = string.Format("GetPriceRights_{0}", operId);
            obj = _cache.Get(cacheKey);
            if (obj != null)
            {
                list = obj as List<PriceGrantType>;
            }
            else
            {

                // price_grant is read as six positional flags. Substring needs at least six
                // characters for the per-position checks.
                var rr = _rep.t_sys_operator.Where(i => i.oper_id == operId).Select(i => new { price = i.price_grant }).FirstOrDefault();
                if (rr != null)
                {
                    // "111111" collapses to the single ALL value instead of the six separate
                    // grants.
                    if (rr.price.Equals("111111"))
                    {
                        list.Add(PriceGrantType.ALL);
                    }
                    else
                    {
                        // Positions 0 to 5 map to InPrice, CostPrice, SalePrice, WsPrice, VipPrice
                        // and DcPrice. Example: "101000" gives InPrice and SalePrice.
                        if (rr.price.Substring(0, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.InPrice);
                        }
                        if (rr.price.Substring(1, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.CostPrice);
                        }
                        if (rr.price.Substring(2, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.SalePrice);
                        }
                        if (rr.price.Substring(3, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.WsPrice);
                        }
                        if (rr.price.Substring(4, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.VipPrice);
                        }
                        if (rr.price.Substring(5, 1).Equals("1"))
                        {
                            list.Add(PriceGrantType.DcPrice);
                        }
                    }
                }

                // Only non-empty results are cached. An operator with flags "000000", or with no
                // operator row, is looked up again on every call.
                if (list.Count > 0)
                {
                    _cache.Add(cacheKey, list);
                }
            }

            return list;
        }
        public GrantBranch GetGrantBranch(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo)
        {
            GrantBranch gd = new GrantBranch();
            string strBranchNo = loginBranchNo;
            string strBranchAreaNo = branchAreaNo;
            gd.IsAllBranch = true;
            // Branches with trade type "5" or "6" are never in scope, not even for operator
            // "1001".
            string[] tradeTypeArr = new string[] { "5", "6" };

            // The query is only composed here and in the branches below. It runs once at the
            // ToList near the end, so each Where narrows the same SQL statement.
            IQueryable<t_bd_branch_info> list = _rep.t_bd_branch_info.Where(t => !tradeTypeArr.Contains(t.trade_type));
            // Operator "1001" sees every remaining branch, and IsAllBranch tells callers they may
            // skip per-branch checks.
            if (operId == "1001")
            {
                gd.IsAllBranch = true;
            }
            else
            {
                gd.IsAllBranch = false;
                // Area operators logged in at "0000" see branches whose branch_clsno starts with
                // the trimmed area number and whose branch_header is "0000". Logged in anywhere
                // else, they see only their own branch.
                if (isAreaOper && !string.IsNullOrEmpty(strBranchAreaNo))//启用分区域开票且操作员为营业区汇总人员
                {
                    if (strBranchNo == "0000")
                    {
                        list = list.Where(t => t.branch_clsno.StartsWith(strBranchAreaNo.Trim()) && t.branch_header == "0000");
                    }
                    else
                    {
                        list = list.Where(t => t.branch_no == strBranchNo);
                    }
                }
                else
                {
                    //非总公司操作员则权限为对应门店或者直营门店下的加盟门店
                    if (strBranchNo != "0000")
                    {
                        // The login branch's own trade type decides the scope. For "1" it is the
                        // branch plus every branch whose branch_header is the login branch; for
                        // any other type, or if the branch is not found, it is the branch alone.
                        t_bd_branch_info bs = _rep.t_bd_branch_info.FirstOrDefault(e => e.branch_no == strBranchNo);
                        if (bs != null && bs.trade_type == "1")
                        {
                            list = list.Where(k => k.branch_no == loginBranchNo || k.branch_header == loginBranchNo);//加盟时获取下门店
                        }
                        else
                        {
                            list = list.Where(k => k.branch_no == loginBranchNo);
                        }
                    }
                    else
                    {
                        // Non-area operators at "0000" see all branches headed by "0000", not
                        // every branch in the table.
                        list = list.Where(k => k.branch_header == "0000");
                    }
                }
            }

            gd.GrantBranchList = list.ToList();
            return gd;
        }
        /// <summary>
        /// 单据门店范围
        /// </summary>
        public GrantBranch GetGrantBranchForSheet(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo)
        {
            GrantBranch gd = new GrantBranch();
            string strBranchNo = loginBranchNo;
            string strBranchAreaNo = branchAreaNo;
            gd.IsAllBranch = true;
            // Only trade type "5" is excluded here, so trade type "6" branches can appear in sheet
            // scopes, unlike GetGrantBranch.
            string[] tradeTypeArr = new string[] { "5" };

            IQueryable<t_bd_branch_info> list = _rep.t_bd_branch_info.Where(t => !tradeTypeArr.Contains(t.trade_type));
            if (operId == "1001")
            {
                gd.IsAllBranch = true;
            }
            else
            {
                gd.IsAllBranch = false;
                if (isAreaOper && !string.IsNullOrEmpty(strBranchAreaNo))//启用分区域开票且操作员为营业区汇总人员
                {
                    if (strBranchNo == "0000")
                    {
                        // When rpt_AreaManagerReport is missing or "0", the area scope is every
                        // branch whose branch_clsno starts with the area number, with no
                        // branch_header filter.
                        var areaReport = _sysSetting.GetSysteItemByVarId("rpt_AreaManagerReport");
                        if (areaReport == null || areaReport.sys_var_value == "0")
                        {
                            list = list.Where(t => t.branch_clsno.StartsWith(strBranchAreaNo.Trim()));
                        }
                        else
                        {
                            // With the setting on, the union adds trade type "5" branches whose
                            // branch_no starts with "0000" and whose branch_clsno starts with the
                            // same area number. These are branches the base filter had excluded.
                            list = list.Where(t => t.branch_clsno.StartsWith(strBranchAreaNo.Trim()))
                                .Union(_rep.t_bd_branch_info.Where(t => tradeTypeArr.Contains(t.trade_type) && t.branch_no.StartsWith("0000") && t.branch_clsno.StartsWith(strBranchAreaNo.Trim())));
                        }
                    }
                    else
                    {
                        list = list.Where(t => t.branch_no == strBranchNo);
                    }
                }
                else
                {
                    // Outside the area case every restricted operator, including one logged in at
                    // "0000", is limited to the login branch.
                    list = list.Where(k => k.branch_no == loginBranchNo);
                }
            }

            gd.GrantBranchList = list.ToList();
            return gd;
        }
        /// <summary>
        /// 根据交易类型获取菜单顺序号
        /// </summary>
        private int GetTradeIndex(string tradeType)
        {
            // Maps trade types "99", "0", "2", "3", "8", "9" to 1 through 6. Any other value,
            // including "1" and null, falls through to the default 1.
            int idx = 1;
            switch (tradeType)
            {
                case "99":
                    idx = 1;
                    break;
                case "0":
                    idx = 2;
                    break;
                case "2":
                    idx = 3;
                    break;
                case "3":
                    idx = 4;
                    break;
                case "8":
                    idx = 5;
                    break;
                case "9":
                    idx = 6;
                    break;
            }
            return idx;
        }
        /// <summary>
        /// 校验库存权限
        /// </summary>
        public bool HasStockRight(string operId)
        {
            // Operator "1001" always has the right. Other operators need stock_flag exactly "1",
            // and an unknown operator id gets false.
            if (operId == "1001")
            {
                return true;
            }
            var oper = _rep.t_sys_operator.Where(i => i.oper_id == operId).FirstOrDefault();
            if (oper == null)
            {
                return false;
            }
            return oper.stock_flag == "1";
        }
        /// <summary>
        /// 校验库存权限
        /// </summary>
        public bool HasOtherStockRight(string operId)
        {
            // Same rule as HasStockRight but checks other_stock_flag.
            if (operId == "1001")
            {
                return true;
            }
            var oper = _rep.t_sys_operator.Where(i => i.oper_id == operId).FirstOrDefault();
            if (oper == null)
            {
                return false;
            }
            return oper.other_stock_flag == "1";
        }

        /// <summary>
        /// 单据门店范围 分店自营
        /// </summary>
        public GrantBranch GetGrantBranchForSheet1(string operId, string loginBranchNo, string loginTradeType, bool isAreaOper, string branchAreaNo, string type = "-1")
        {
            // Differs from GetGrantBranchForSheet in two ways: the caller supplies the login
            // branch's trade type, and type selects extra filters. The default "-1" adds none.
            GrantBranch gd = new GrantBranch();
            string strBranchNo = loginBranchNo;
            string strBranchAreaNo = branchAreaNo;
            gd.IsAllBranch = true;
            //连锁门店开票支持分店自营
            string[] tradeTypeArr = new string[] { "5" };

            IQueryable<t_bd_branch_info> list = _rep.t_bd_branch_info.Where(t => !tradeTypeArr.Contains(t.trade_type));
            if (operId == "1001")
            {
                gd.IsAllBranch = true;
            }
            else
            {
                gd.IsAllBranch = false;
                if (isAreaOper && !string.IsNullOrEmpty(strBranchAreaNo))//启用分区域开票且操作员为营业区汇总人员
                {
                    if (strBranchNo == "0000")
                    {
                        // Area operators at "0000" first get every branch in the area prefix, then
                        // type narrows that set.
                        list = list.Where(t => t.branch_clsno.StartsWith(strBranchAreaNo.Trim()));
                        switch (type)
                        {
                            //总部直属门店 不显示连锁门店
                            case "0":
                                // Type "0" keeps only branches directly under "0000" and drops
                                // those whose own trade type is "1".
                                list = list.Where(t => t.branch_header == "0000" && t.trade_type != "1");
                                break;
                            case "1"://不显示连锁门店的下门店
                                // Type "1" loads every trade type "1" branch number into memory
                                // first. The next Where sends that list as a set of constants and
                                // drops branches headed by any of them.
                                List<string> chainStoreBranch = _rep.t_bd_branch_info.Where(e => e.trade_type == "1").Select(e => e.branch_no).ToList();
                                list = list.Where(t => !chainStoreBranch.Contains(t.branch_header));
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        list = list.Where(t => t.branch_no == strBranchNo);
                    }
                }
                else
                {
                    if (strBranchNo != "0000")
                    {
                        // loginTradeType comes from the caller; no lookup is done here. "1" adds
                        // branches headed by the login branch, and any other value limits the
                        // scope to the login branch.
                        if (loginTradeType == "1")
                        {
                            //当前登录连锁门店 可查询(下门店单据)
                            list = list.Where(k => (k.branch_header != "0000" && k.branch_header == loginBranchNo) || k.branch_no == loginBranchNo);
                        }
                        else
                        {
                            //非连锁门店
                            list = list.Where(k => k.branch_no == loginBranchNo);
                        }
                    }
                    else//总公司
                    {
                        // Head-office operators get the same type switch as the area case, but
                        // without the area prefix. The default leaves every branch except trade
                        // type "5".
                        switch (type)
                        {
                            //总部直属门店 不显示连锁门店
                            case "0":
                                list = list.Where(t => t.branch_header == "0000" && t.trade_type != "1");
                                break;
                            case "1"://不显示连锁门店的下门店
                                List<string> chainStoreBranch = _rep.t_bd_branch_info.Where(e => e.trade_type == "1").Select(e => e.branch_no).ToList();
                                list = list.Where(t => !chainStoreBranch.Contains(t.branch_header));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            gd.GrantBranchList = list.ToList();
            return gd;
        }

        /// <summary>
        /// 账户权限门店范围
        /// </summary>
        public GrantBranch GetGrantBranch1(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo, string type = "-1")
        {
            // Combines GetGrantBranch's rules with the type switch of GetGrantBranchForSheet1.
            // Trade types "5" and "6" are excluded, and the login branch's trade type is looked
            // up, not passed in.
            GrantBranch gd = new GrantBranch();
            string strBranchNo = loginBranchNo;
            string strBranchAreaNo = branchAreaNo;
            gd.IsAllBranch = true;
            string[] tradeTypeArr = new string[] { "5", "6" };

            IQueryable<t_bd_branch_info> list = _rep.t_bd_branch_info.Where(t => !tradeTypeArr.Contains(t.trade_type));
            if (operId == "1001")
            {
                gd.IsAllBranch = true;
            }
            else
            {
                gd.IsAllBranch = false;
                if (isAreaOper && !string.IsNullOrEmpty(strBranchAreaNo))//启用分区域开票且操作员为营业区汇总人员
                {
                    if (strBranchNo == "0000")
                    {
                        // In this area path branch_header is only restricted when type is "0".
                        // GetGrantBranch always requires header "0000" here.
                        list = list.Where(t => t.branch_clsno.StartsWith(strBranchAreaNo.Trim()));
                        switch (type)
                        {
                            //总部直属门店 不显示连锁门店
                            case "0":
                                list = list.Where(t => t.branch_header == "0000" && t.trade_type != "1");
                                break;
                            case "1"://不显示连锁门店的下门店
                                List<string> chainStoreBranch = _rep.t_bd_branch_info.Where(e => e.trade_type == "1").Select(e => e.branch_no).ToList();
                                list = list.Where(t => !chainStoreBranch.Contains(t.branch_header));
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        list = list.Where(t => t.branch_no == strBranchNo);
                    }
                }
                else
                {
                    //非总公司操作员则权限为对应门店或者连锁门店下的门店
                    if (strBranchNo != "0000")
                    {
                        // Trade type "1" login branches also see branches they head; an unknown
                        // branch number gets only itself.
                        t_bd_branch_info bs = _rep.t_bd_branch_info.FirstOrDefault(e => e.branch_no == strBranchNo);
                        if (bs != null && bs.trade_type == "1")
                        {
                            list = list.Where(k => (k.branch_header != "0000" && k.branch_header == loginBranchNo) || k.branch_no == loginBranchNo);//连锁时获取下门店
                        }
                        else
                        {
                            list = list.Where(k => k.branch_no == loginBranchNo);
                        }
                    }
                    else
                    {
                        // At "0000" without an area, the default type returns every branch except
                        // types "5" and "6". GetGrantBranch limits this case to header "0000".
                        switch (type)
                        {
                            //总部直属门店 不显示连锁门店
                            case "0":
                                list = list.Where(t => t.branch_header == "0000" && t.trade_type != "1");
                                break;
                            case "1"://不显示连锁门店的下门店
                                List<string> chainStoreBranch = _rep.t_bd_branch_info.Where(e => e.trade_type == "1").Select(e => e.branch_no).ToList();
                                list = list.Where(t => !chainStoreBranch.Contains(t.branch_header));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            gd.GrantBranchList = list.ToList();
            return gd;
        }
        /// <summary>
        /// 指定门店仓库
        /// </summary>
        public GrantBranch GetBranchWarehouse(List<string> branchnos = null)
        {
            // Returns null, not an empty GrantBranch, when no branch numbers are given, so callers
            // must check for null.
            if (branchnos == null || branchnos.Count <= 0)
            {
                return null;
            }
            GrantBranch gd = new GrantBranch();
            // A branch matches if its branch_up is in the list or its first four branch_no
            // characters are. Example: with "0101" given, a branch "010102" matches by prefix even
            // when its branch_up is not "0101".
            gd.GrantBranchList = _rep.t_bd_branch_info.Where(t => branchnos.Contains(t.branch_up) || branchnos.Contains(t.branch_no.Substring(0, 4))).ToList();
            return gd;
        }
        /// <summary>
        /// 根据增值服务权限过滤菜单
        /// </summary>
        public void FilterMenuByValueAdded(ref List<OperationRights> list)
        {
            // Demo mode leaves every grant untouched, so the access check below never runs.
            if(GlobalContext.Gvar.IsDemo)
            {
                return;
            }
            bool isAccess = false;
            AccessAuthorization accessInterface = new AccessAuthorization();
            isAccess = accessInterface.IsAccessible();
            // When access is denied, module 7000 entries stay in the list but lose every action
            // grant except openGrant. The menus still open, but their actions are disabled;
            // stopSheet and isNewMenu are unchanged.
            if (!isAccess)
            {
                var rights7000 = list.FindAll(u => u.moduleId == "7000");//七大口财务菜单
                if (rights7000 != null && rights7000.Any())
                {
                    foreach (var o in rights7000)
                    {
                        // Only entries whose funcId starts with "7" get the red markup. The text
                        // is wrapped each time the method runs on the same object.
                        o.funcName = o.funcId.StartsWith("7") ? string.Format("<color style='color:red'>{0}</color>",o.funcName):o.funcName;
                        o.editGrant = false;//新增
                        o.deleteGrant = false;//删除
                        o.approveGrant = false;//审核
                        o.settingGrant = false;//弃审                    
                        o.printGrant = false;//打印
                        o.exportGrant = false;//导出
                        o.changePriceGrant = false;//调价
                        o.printSetGrant = false;//设置打印模板
                    }
                }
            }
        }
        /// <summary>
        /// 根据产品版本过滤菜单
        /// </summary>
        public void FilterMenuBasedOnProductVersion(ref List<OperationRights> list)
        {
            var tradeVersion = _sysSetting.GetSystemValByVarId("TradeVersions");
        }
        /// <summary>
        /// 微星店菜单处理
        /// </summary>
        private void FilterMenu(List<OperationRights> list)
        {
            //微星店云版3.0 移除微星店菜单
            if (IsWx3())
            {
                list.RemoveAll(u => u.moduleId == "W000" || u.menuId == "6213");
            }
            //根据令牌造出url菜单  3208=微信企业平台统计   6213=商家中心-单据填制
            var mList = list.FindAll(u => u.moduleId == "W000" || u.menuId == "3208" || u.menuId == "6213");
            if (mList != null && mList.Any())
            {
                string wxd_token = string.Empty;
                // The token is fetched once per call and shared by all rewritten entries. Each
                // read of IsWxdEnabled reads the shop-id setting again.
                if (IsWxdEnabled)
                {
                    wxd_token = GetWxdToken();
                }
                string wxdMenuDomain = GetWxdMenuDomain();
                foreach (var o in mList)
                {                   
                    // Flag "3" links never carry a token and are rewritten whether or not the shop
                    // is enabled.
                    if (o.net_flag == "3")   // 3为独立网络地址
                    {
                        o.menuUrl = wxdMenuDomain + o.net_open_parameter;
                    }
                    else if (IsWxdEnabled)
                    {
                        if (o.net_flag == "2" && !string.IsNullOrEmpty(o.net_open_parameter))
                        {
                            // The token is appended with "&" when the parameter already has a
                            // query string and with "?" otherwise. Example: parameter "/a?x=1"
                            // with token T becomes domain + "/a?x=1&token=T". An empty parameter
                            // leaves menuUrl as the procedure returned it.
                            o.menuUrl = wxdMenuDomain + o.net_open_parameter + (o.net_open_parameter.Contains("?") ? "&" : "?") + "token=" + wxd_token;
                        }
                    }
                    else if (o.net_flag == "2")
                    {
                        // For flag "2" menus without an enabled shop, the link points to a fixed
                        // offline page and carries the lock key and operator id from
                        // GlobalContext.Gvar. The values are inserted without URL encoding.
                        o.menuUrl = $"{wxdMenuDomain}/wxdbuyofflines?product=eShop考拉母婴6.5&dogo={GlobalContext.Gvar.LockKey}&member=1&name={GlobalContext.Gvar.OperId}";
                    }
                }
            }
        }

        /// <summary>
        /// 库存超市权限
        /// </summary>
        public bool SuperGrant_flag(string operId)
        {
            // Operator "1001" passes before the global switch is read, so it is granted even when
            // super_grant_flag is off.
            if (operId == "1001")
            {
                return true;
            }
            // The global switch must be exactly "1". A missing setting counts as "0", and everyone
            // else then gets false without a database lookup.
            var s = _sysSetting.GetSystemValByVarId("super_grant_flag", "0");
            if (s != "1")//超市权限未开启就不走下面的业务了
            {
                return false;
            }
            var oper = _rep.t_sys_operator.Where(i => i.oper_id == operId).FirstOrDefault();
            if (oper == null)
            {
                return false;
            }
            return oper.super_grant_flag == "1";
        }
        /// <summary>
        /// 菜单状态
        /// </summary>
        public ExecuteResult Execute(MenuStatusCommand command)
        {

            try
            {
                // Every menu is written as "000000" except menu 3102 when enabled, which gets
                // "010000". Disabling 3102 or enabling any other menu writes all zeros.
                string menu_status = "000000";
                if (command.IsEnabled && command.MenuId == "3102")
                {
                    menu_status = "010000";
                }
                // A null MenuId is sent as DBNull. Since "menu_id = NULL" matches no row, nothing
                // is updated and the result is failure.
                var r = _rep.Database.ExecuteSqlCommand("update t_sys_menu set branch_flag=@branch_flag where menu_id=@menu_id",
                    new SqlParameter("@branch_flag", menu_status),
                    new SqlParameter("@menu_id", (object)command.MenuId ?? DBNull.Value));
                // Success means at least one row was updated, so an unknown menu id reports
                // failure, not an error.
                return ExecuteResult.Excute(r > 0);
            }
            catch (Exception ex)
            {
                // Database errors are not thrown; the full exception text is returned inside the
                // failure result.
                return ExecuteResult.Excute(false, ex.ToString());
            }
        }
        /// <summary>
        /// 是否微星店云版3.0
        /// </summary>
        public bool IsWx3()
        {
            // Reads wx_shopid, which is a different key from the wxd_shopid used by GetWxdShopId.
            // A missing value defaults to empty and does not start with "5".
            var s = _sysSetting.GetSystemValByVarId("wx_shopid", string.Empty, false);
            //WX_shopID 5开头为微星店云版3.0
            return s.StartsWith("5");
        }
        /// <summary>
        /// 是否微星店测试
        /// </summary>
        public bool IsTest()
        {
            // Only the lowercase text "true" turns on test mode; "True" or "1" does not.
            return "true".Equals(_sysSetting.GetSystemValByVarId("member_code_test", "false"));
        }
        /// <summary>
        /// 微商店菜单域名
        /// </summary>
        public string GetWxdMenuDomain()
        {
            string menuDomain = null;
            // Test mode always uses the fixed test address and ignores wxd_menu_domain. Callers
            // append menu parameters directly after the returned value.
            if (IsTest())
            {
                menuDomain = "https://wxd-test.example/webapp";
            }
            else
            {
                // An empty or missing wxd_menu_domain falls back to the built-in production
                // address.
                menuDomain = _sysSetting.GetSystemValByVarId("wxd_menu_domain");
                if (string.IsNullOrEmpty(menuDomain))
                {
                    menuDomain ="https://wxd-shop.example/webapp";
                }
            }
            return menuDomain;
        }
        /// <summary>
        /// 微商店api域名
        /// </summary>
        public string GetWxdApiDomain()
        {
            string apiDomain = null;
            // Same test and fallback rule as GetWxdMenuDomain, using wxd_api_domain. The token and
            // encryption calls are built from this value.
            if (IsTest())
            {
                apiDomain = "https://wxd-test.example/mall";
            }
            else
            {
                apiDomain = _sysSetting.GetSystemValByVarId("wxd_api_domain");
                if (string.IsNullOrEmpty(apiDomain))
                {
                    apiDomain = "https://wxd-shop.example/mall";
                }
            }
            return apiDomain;
        }
        public string GetWxdShopId()
        {
            string wxd_shopId = _sysSetting.GetSystemValByVarId("wxd_shopid", string.Empty, false);
            //WX_shopID 88开头为微星店
            if (!string.IsNullOrEmpty(wxd_shopId) && wxd_shopId.Trim().StartsWith("88"))
            {
                return wxd_shopId;
            }
            return string.Empty;
        }
        public string GetWxdToken(bool reset = false, GlobalVar gvar = null)
        {
            // Without an explicit GlobalVar the current context's one is used, so the token is
            // cached per GlobalVar object.
            if (gvar == null)
            {
                gvar = GlobalContext.Gvar;
            }
            // The stored token is reused unless reset is set or it has expired. Example: created
            // at 10:00 with 7200 seconds is reused until 12:00, after which a new one is
            // requested.
            if (!reset && gvar != null && !string.IsNullOrEmpty(gvar.WxdToken) && gvar.WxdTokenCreated != null && gvar.WxdTokenCreated.Value.AddSeconds(gvar.WxdTokenExpireInSeconds) > DateTime.Now)
            {
                return gvar.WxdToken;
            }
            var wxShopId = GetWxdShopId();
            // Without a valid shop id no request is made and an empty token is returned, so the
            // token appended in FilterMenu is empty.
            if (!string.IsNullOrEmpty(wxShopId))
            {
                try
                {
                    var url_api = GetWxdApiDomain();
                    // Both the operator id and the shop id go through GetEecryptStr first. That is
                    // two extra remote calls per token request, and their replies are put into the
                    // query string without encoding.
                    string userName = gvar == null ? string.Empty : GetEecryptStr(gvar.OperId);
                    var url = string.Format("{0}/api/tokenauth/GetShopToken?ShopId={1}&UserName={2}", url_api, GetEecryptStr(wxShopId), userName);

                    // The POST has an empty body, because all inputs travel in the query string.
                    var result = HttpHelper.PostJson(url, string.Empty, 30000);
                    if (!string.IsNullOrEmpty(result))
                    {
                        var token_rsl = JsonConvert.DeserializeObject<WxdApiTokenDTO>(result);
                        // A reply that parses but has no result object falls through to the final
                        // empty return and leaves the stored token unchanged.
                        if (token_rsl != null && token_rsl.result != null)
                        {
                            if (gvar != null)
                            {
                                // The token, its lifetime and the current time are stored
                                // together, so the reuse check above can work out the expiry.
                                gvar.WxdToken = token_rsl.result.accessToken;
                                gvar.WxdTokenExpireInSeconds = token_rsl.result.expireInSeconds;
                                gvar.WxdTokenCreated = DateTime.Now;
                            }
                            return token_rsl.result.accessToken;
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }
        public bool GetWxdQrCodeName(string qrcode_type, out string qrCodeFile, ref string msg)
        {
            qrCodeFile = string.Empty;
            try
            {
                // MapPath goes through HttpContext.Current, so this only works while a web request
                // is in progress; otherwise the exception lands in the catch below. The folder is
                // created on first use.
                string qrCodePath = HttpContext.Current.Server.MapPath("~/Photo/wxdQrCode");
                if (!Directory.Exists(qrCodePath))
                {
                    Directory.CreateDirectory(qrCodePath);
                }
                // Each known type maps to a fixed file name, so a newer image overwrites the old
                // file.
                switch (qrcode_type)
                {
                    //0-连锁微商城二维码
                    case "0":
                        qrCodeFile = Path.Combine(qrCodePath, "SysWxdQrCodeFile.jpg");
                        break;
                    //1-店内会员二维码
                    case "1":
                        qrCodeFile = Path.Combine(qrCodePath, "SysWxdVipQrCodeFile.jpg");
                        break;
                    //2-扫码添收款平台二维码
                    case "2":
                        qrCodeFile = Path.Combine(qrCodePath, "SysWxdSaveAddQrCodeFile.jpg");
                        break;
                    //3-按订单购商品二维码
                    case "3":
                        qrCodeFile = Path.Combine(qrCodePath, "SysWxdCloudQrCodeFile.jpg");
                        break;
                    // Unknown types leave qrCodeFile empty and explain themselves in msg; they do
                    // not throw.
                    default:
                        msg = string.Format("不支持的 {0}", qrcode_type);
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// 微信店的几个二维码(t_wxd_qrcode_image)保存到服务器文件
        /// </summary>
        public bool SaveWxdQrCode(ref string msg)
        {
            try
            {
                // A new repository is created here only to borrow its connection string. The rows
                // are then read with plain ADO.NET.
                EvmetorRepository  rep = new EvmetorRepository ();
                using (SqlConnection connection = new SqlConnection(rep.Database.Connection.ConnectionString))
                {
                    connection.Open();
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;

                    command.CommandText = "select pic_data, qrcode_type, oper_date from t_wxd_qrcode_image";
                    // Reads every stored image row. The using block closes the connection when it
                    // ends, including on an early return.
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        DateTime? dt = EVMETOR.Common.SIString.TryDateTime(reader["oper_date"]);
                        string qrCode_type = EVMETOR.Common.SIString.TryStr(reader["qrcode_type"]).Trim();
                        //标记服务器上的文件名
                        string qrcodeFileName = string.Empty;
                        msg = string.Empty;
                        // An unknown qrcode_type stops the whole save and returns false. Files
                        // written for earlier rows stay, and later rows are skipped.
                        if (!GetWxdQrCodeName(qrCode_type, out qrcodeFileName, ref msg))
                        {
                            return false;
                        }
                        // A file is rewritten only if it is missing, the row has no oper_date, or
                        // the file's last write time is before oper_date. Example: file written at
                        // 09:00 and row dated 08:00 is skipped.
                        if (dt != null && File.Exists(qrcodeFileName))
                        {
                            FileInfo f = new FileInfo(qrcodeFileName);
                            if (f.LastWriteTime >= dt)
                            {
                                continue;
                            }
                        }
                        //保存
                        byte[] b = new byte[0];
                        b = (byte[])reader["pic_data"];
                        b.GetUpperBound(0);
                        // The bytes replace the whole file. Because its write time becomes now,
                        // the next run skips this row until oper_date moves later.
                        File.WriteAllBytes(qrcodeFileName, b);
                    }
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and also returned in msg, so callers can show them without
                // reading the log.
                Common.Logger.Error(ex);
                msg = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Sends the string to the shop API as an "operation" request and returns the raw reply, or
        /// whatever HttpHelper.Get returns on failure. The input is placed in the query unencoded,
        /// and the 30 is passed as given.
        /// </summary>
        private string GetEecryptStr(string str)
        {
            var url_api = GetWxdApiDomain();
            var url = $"{url_api}/OperAtion/C";
            var param = $"operation=GetEecryptStr&str={str}";
            var rsl = Common.HttpHelper.Get(url, param, 30);
            return rsl;
        }
        /// <summary>
        /// Computed on every access from wxd_shopid, so it is true exactly when that setting, after
        /// trimming, starts with "88". No result is cached.
        /// </summary>
        public bool IsWxdEnabled
        {
            get
            {
                return !string.IsNullOrEmpty(GetWxdShopId());
            }
        }
    }
}
