/*
 * Item lookups for purchase sheets. These cover item search with operator data rights, stock and
 * price reference for one item, resolving codes or barcodes to item codes, supplier range checks
 * and combined-item mapping. Every method reads through its own repository instance. GetItems
 * depends on CheckItemDataRight, which reads the operator's grants through OperGrantService, to
 * drop the items the operator may not see before it counts and pages the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Pur.Implement
{
    /// <summary>
    /// 采购商品服务: 商品档案、库存与价格查询 (the IItemService the web site registers)
    /// </summary>
    public class POItemService : IItemService
    {
        /// <summary>
        /// Created with the service and used by every query, so all lookups of one instance share a
        /// context.
        /// </summary>
        private readonly EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Source of the operator's data-right list used by CheckItemDataRight.
        /// </summary>
        private readonly IOperGrantService _grantSrv = new OperGrantService();

        /// <summary>
        /// 商品选择: items whose code, barcode or name holds itemNo; for a supplier sheet (type "S",
        /// id = supplier) only the supplier's items. Each row carries the item's prices.
        /// </summary>
        public List<JObject> GetItems(string type, string id, Dictionary<string, object> dicQueryParams, string operId, string itemNo, int? pageIndex, int? pageSize, out int total)
        {
            // Filters build up on one query and run together when ToList executes.
            var query = _rep.t_bd_item_info.AsQueryable();
            if (!string.IsNullOrEmpty(itemNo))
            {
                string key = itemNo.Trim();
                // A substring match on code, barcode or name: key "12" finds item_no "0120" and
                // any name that contains "12".
                query = query.Where(i => i.item_no.Contains(key) || i.item_subno.Contains(key) || i.item_name.Contains(key));
            }
            if (type == "S" && !string.IsNullOrEmpty(id))
            {
                string supplyNo = id.Trim();
                // A supplier sheet narrows to items whose main supplier is the trimmed id; other
                // types ignore id.
                query = query.Where(i => i.main_supcust == supplyNo);
            }
            if (dicQueryParams != null && dicQueryParams.ContainsKey("item_clsno") && dicQueryParams["item_clsno"] != null)
            {
                string clsNo = dicQueryParams["item_clsno"].ToString();
                // A prefix match on the class, so "01" also takes subclasses such as "0102".
                query = query.Where(i => i.item_clsno.StartsWith(clsNo));
            }
            // Every match is loaded before the permission check, and the rows are ordered by code
            // so that paging is stable.
            List<t_bd_item_info> items = query.OrderBy(i => i.item_no).ToList();
            string errorMsg = string.Empty;
            List<string> denied = CheckItemDataRight(items.Select(i => i.item_no).ToList(), operId, ref errorMsg);
            // The filtering happens before total is set, so total and the pages count only the
            // items the operator may see.
            items = items.Where(i => !denied.Contains(i.item_no)).ToList();
            total = items.Count;
            if (pageIndex.HasValue && pageSize.HasValue)
            {
                // pageIndex is 1-based: page 2 of size 20 skips 20 rows and takes 20. Without both
                // values the full list is returned.
                items = items.Skip((pageIndex.Value - 1) * pageSize.Value).Take(pageSize.Value).ToList();
            }
            return items.Select(i => JObject.FromObject(i)).ToList();
        }

        /// <summary>
        /// 商品参照信息: the item with its prices and its stock at the branch; other branches' stock
        /// when asked.
        /// </summary>
        public ReferenceInfoDTO GetItemStockPrice(string itemNo, string branchNo, bool isOtherStock)
        {
            // An unknown item code gives null rather than an empty DTO.
            t_bd_item_info item = _rep.t_bd_item_info.FirstOrDefault(i => i.item_no == itemNo);
            if (item == null)
            {
                return null;
            }
            // All stock rows of the item across branches, loaded once and split in memory below.
            var stocks = _rep.t_im_branch_stock.Where(s => s.item_no == itemNo).ToList();
            // sup_no repeats main_supcust. A branch with no stock row yields 0 for stock and
            // in-transit quantities.
            var dto = new ReferenceInfoDTO
            {
                item_no = item.item_no,
                item_subno = item.item_subno,
                item_name = item.item_name,
                item_brand = item.item_brand,
                item_rem = item.item_rem,
                po_cycle = item.po_cycle,
                branch_no = branchNo,
                main_supcust = item.main_supcust,
                sup_no = item.main_supcust,
                price = item.price,
                base_price = item.base_price,
                sale_price = item.sale_price,
                sale_min_price = item.sale_min_price,
                vip_price = item.vip_price,
                scheme_price = item.scheme_price,
                item_picture = item.item_picture,
                isItemPicture = !string.IsNullOrEmpty(item.item_picture),
                stock_qty = stocks.Where(s => s.branch_no == branchNo).Sum(s => s.stock_qty) ?? 0,
                on_the_way_stock = stocks.Where(s => s.branch_no == branchNo).Sum(s => s.route_qty) ?? 0
            };
            // Cost and last purchase price come from the first stock row of the branch; with no
            // row both stay unset.
            var own = stocks.FirstOrDefault(s => s.branch_no == branchNo);
            if (own != null)
            {
                dto.cost_price = own.avg_cost;
                dto.last_price = own.last_inprice;
            }
            if (isOtherStock)
            {
                // Other stock is the sum over every other branch. StoreStock lists those branches
                // one row each, for example branches with 5 and 3 give 8.
                dto.other_stock = stocks.Where(s => s.branch_no != branchNo).Sum(s => s.stock_qty) ?? 0;
                dto.StoreStock = stocks.Where(s => s.branch_no != branchNo)
                    .Select(s => new BranchStock { branch_no = s.branch_no, stock_qty = s.stock_qty }).ToList();
            }
            return dto;
        }

        /// <summary>
        /// 验证商品编码是否存在: the item code for a code or barcode, empty when neither is found.
        /// </summary>
        public string CheckItemNoExist(string itemNo)
        {
            // Null input becomes an empty key, and surrounding spaces are dropped before matching.
            string key = (itemNo ?? string.Empty).Trim();
            // The key matches either the code or the barcode, and the first hit's code is
            // returned; no hit gives an empty string.
            return _rep.t_bd_item_info.Where(i => i.item_no == key || i.item_subno == key)
                .Select(i => i.item_no).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// 检查编码是否存在: each given code or barcode that exists, with its item code.
        /// </summary>
        public Dictionary<string, string> CheckItemNosExits(List<string> itemNos)
        {
            // Keys are trimmed and de-duplicated, so " A1" and "A1" yield one entry.
            var keys = itemNos.Select(i => i.Trim()).Distinct().ToList();
            // One query fetches the matches by code or barcode for all keys at once.
            var found = _rep.t_bd_item_info.Where(i => keys.Contains(i.item_no) || keys.Contains(i.item_subno))
                .Select(i => new { i.item_no, i.item_subno }).ToList();
            var result = new Dictionary<string, string>();
            foreach (string key in keys)
            {
                // A code match wins over a barcode match: if "123" is item A's code and item B's
                // barcode, the result maps "123" to A.
                var item = found.FirstOrDefault(i => i.item_no == key) ?? found.FirstOrDefault(i => i.item_subno == key);
                if (item != null)
                {
                    // Keys with no match are left out of the dictionary rather than mapped to
                    // empty.
                    result[key] = item.item_no;
                }
            }
            return result;
        }

        /// <summary>
        /// Exact code match with no trimming; unknown codes are simply absent from the list.
        /// </summary>
        public List<t_bd_item_info> GetItemsByItemNo(List<string> itenos)
        {
            return _rep.t_bd_item_info.Where(i => itenos.Contains(i.item_no)).ToList();
        }

        /// <summary>
        /// 商品档案数据权限: the items outside the operator's class (JCType) or item (JCData) grants.
        /// </summary>
        public List<string> CheckItemDataRight(List<string> itemNo, string operId, ref string errorMsg)
        {
            var denied = new List<string>();
            List<DataRight> rights = _grantSrv.GetDataRights(operId);
            // An empty list, or any grant of type All, denies nothing and leaves errorMsg
            // untouched.
            if (itemNo.Count == 0 || rights.Any(r => r.dataRightType == DataRightType.All))
            {
                return denied;
            }
            // Only codes that exist in the item table are checked, so unknown codes never show up
            // in denied.
            var items = _rep.t_bd_item_info.Where(i => itemNo.Contains(i.item_no)).Select(i => new { i.item_no, i.item_clsno }).ToList();
            foreach (var item in items)
            {
                // JCData grants match exact item codes; every other grant type is tried as class
                // prefixes. Class "0102" passes with a grant of "01", and a null class matches
                // only an empty prefix.
                bool granted = rights.Any(r => r.dataRightType == DataRightType.JCData
                    ? r.typeList.Contains(item.item_no)
                    : r.typeList.Any(c => (item.item_clsno ?? string.Empty).StartsWith(c)));
                if (!granted)
                {
                    denied.Add(item.item_no);
                }
            }
            if (denied.Count > 0)
            {
                // All denied codes are joined into one message, such as "A1,B2".
                errorMsg = string.Format("没有商品[{0}]的数据权限", string.Join(",", denied));
            }
            return denied;
        }

        /// <summary>
        /// 检查商品是否都在供应商供货范围: main supplier or a supplier-item row of the supplier.
        /// </summary>
        public bool CheckItemIsInRightSupply(List<string> itemNo, string supplyNo, ref string errorMsg)
        {
            // An item is in range if its main supplier is supplyNo.
            var mains = _rep.t_bd_item_info.Where(i => itemNo.Contains(i.item_no) && i.main_supcust == supplyNo).Select(i => i.item_no).ToList();
            // Or if a supplier-item row links it to supplyNo.
            var supplied = _rep.t_bd_supcust_item.Where(i => itemNo.Contains(i.item_no) && i.supcust_no == supplyNo).Select(i => i.item_no).ToList();
            // Codes found in neither list are outside, including codes that are not in the item
            // table at all.
            var outside = itemNo.Where(i => !mains.Contains(i) && !supplied.Contains(i)).ToList();
            if (outside.Count > 0)
            {
                // errorMsg lists every outside code, not just the first one.
                errorMsg = string.Format("商品[{0}]不在供应商[{1}]的供货范围", string.Join(",", outside), supplyNo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 组合方式四: the combined item an item is split from (t_bd_item_combsplit), else itself.
        /// </summary>
        public string GetItemNoForComb4(string itemNo)
        {
            // With several split rows the first one returned wins; with none, the code maps to
            // itself.
            return _rep.t_bd_item_combsplit.Where(c => c.item_no == itemNo).Select(c => c.comb_item_no).FirstOrDefault() ?? itemNo;
        }
    }
}
