/*
 * Answers the lookups of the combination/split sheet pages: store, area and sheet pickers, item
 * and batch barcode entry, import of a combined item's components, and item prices. Most methods
 * build parameterised SQL, run it through SqlRows, count the full result and then return one page,
 * so totals cover all matches. The area and batch stock lookups read through the repository
 * instead. CompletePriceInfo and ItemPrice are shared, and component import fills each line's
 * price and amount through them. Request values come from queryParams through Param.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Stm
{
    public partial class ItemBarcodeDTO
    {
        public string item_no { get; set; }
        public string item_barcode { get; set; }
    }

    public partial class BranchAreaDTO
    {
        /// <summary>
        /// id and name come from the area code and name; pid is the parent code, null or empty at
        /// the top level.
        /// </summary>
        public string id { get; set; }
        public string name { get; set; }
        public string pid { get; set; }
    }

    public partial class CSAppService
    {
        /// <summary>
        /// Reads one request value as text: null when the dictionary is missing, lacks the key or
        /// holds null, else ToString. So 5 gives "5", and an empty string stays empty rather than
        /// null.
        /// </summary>
        private static string Param(Dictionary<string, object> dic, string key)
        {
            object value;
            return dic != null && dic.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        /// <summary>查询天数范围 (t_sys_system Query_Day)</summary>
        public int QueryDayRange
        {
            // Nothing is cached: every read builds a new SysSettingService and asks it again.
            get { return new SysSettingService().SheetQueryDayRange(); }
        }

        /// <summary>钉销账插件 (t_sys_system dx_flag = 1)</summary>
        public bool DxFlag
        {
            // As with QueryDayRange, each read builds a new SysSettingService.
            get { return new SysSettingService().IsDxFunctionOn(); }
        }

        public List<BranchDTO> QueryBranches(bool isArea, string areaNo, Dictionary<string, object> queryParams, int? page, int? rows, out int total)
        {
            // Only clsNo, tradeType, filterTradeType and query from queryParams reach the branch
            // query, with null as its first argument.
            return QueryBranchDTOs(null, Param(queryParams, "clsNo"), Param(queryParams, "tradeType"), Param(queryParams, "filterTradeType"),
                Param(queryParams, "query"), page, rows, out total);
        }

        public List<BranchDTO> QueryBranchById(string id, bool isArea, string areaNo, Dictionary<string, object> queryParams)
        {
            int total;
            // Calls QueryBranches with null page and rows and keeps the rows whose id equals the
            // given one; an unknown id yields an empty list.
            return QueryBranches(isArea, areaNo, queryParams, null, null, out total).Where(b => b.id == id).ToList();
        }

        /// <summary>
        /// 门店区域树: the areas (t_bd_branch_area) under queryParams["pid"] (top level when empty).
        /// </summary>
        public List<BranchAreaDTO> QueryBranchAreas(bool isArea, string areaNo, Dictionary<string, object> queryParams, int? page, int? rows, ref int count)
        {
            // No pid, or a null one, means the top level.
            string pid = Param(queryParams, "pid") ?? "";
            using (var repository = CreateRepository())
            {
                // Reads every area row, then filters in memory: a null parent counts as empty, so
                // the top level is the areas whose parent is null or empty.
                List<BranchAreaDTO> list = repository.t_bd_branch_area.AsNoTracking().ToList()
                    .Where(a => (a.branch_cls_parent ?? "") == pid)
                    .OrderBy(a => a.branch_clsno)
                    .Select(a => new BranchAreaDTO { id = a.branch_clsno, name = a.branch_clsname, pid = a.branch_cls_parent }).ToList();
                // Counted before paging, so count is the number of child areas, not the page size.
                count = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 批次库存 of an item (t_im_barcode_stock)
        /// </summary>
        public IEnumerable<t_im_barcode_stock> LoadBarcodeStock(string itemNo, Dictionary<string, object> queryParams, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                // Rows of the item at every store are read; total counts them all before one page
                // is cut.
                List<t_im_barcode_stock> list = repository.Set<t_im_barcode_stock>().AsNoTracking().Where(s => s.item_no == itemNo).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 单号选择: the approved combination/split sheets of the store (branchNo and the stores
        /// under it) whose number or item holds query; mode is the cs_flag of the sheets listed
        /// (empty or ALL lists every kind). Newest first, one page.
        /// </summary>
        public List<object> QuerySheetNoList(string mode, string tradeType, string branchNo, string query, string operId, int? page, int? rows, out int total)
        {
            // Store prefix: 01 becomes 01% and takes 01 and the stores under it; no branchNo gives
            // % and so every store.
            var ps = new List<SqlParameter> { new SqlParameter("@branchNo", (branchNo ?? "") + "%") };
            string sql = "select m.sheet_no, m.oper_date, m.branch_no, m.item_no, i.item_name, m.qty, m.cs_flag, m.approve_flag"
                + " from t_im_comb_split_master m left join t_bd_item_info i on i.item_no = m.item_no"
                + " where m.approve_flag = '1' and m.branch_no like @branchNo";
            // A mode of ALL, empty or null leaves out the cs_flag condition.
            if (!string.IsNullOrEmpty(mode) && mode != "ALL")
            {
                sql += " and m.cs_flag = @mode";
                ps.Add(new SqlParameter("@mode", mode));
            }
            if (!string.IsNullOrEmpty(query))
            {
                sql += " and (m.sheet_no like @query or m.item_no like @query or i.item_name like @query)";
                // The query is trimmed and wrapped for a contains match: " 12 " becomes %12% and
                // is tried against sheet number, item code or item name. A sheet whose item has no
                // name can still match on the other two.
                ps.Add(new SqlParameter("@query", "%" + query.Trim() + "%"));
            }
            // Newest first, ties broken by the higher sheet number; total counts every match
            // before the page is cut.
            List<CSSheetNoDTO> list = SqlRows<CSSheetNoDTO>(sql + " order by m.oper_date desc, m.sheet_no desc", ps);
            total = list.Count;
            return Page(list, page, rows).Cast<object>().ToList();
        }

        /// <summary>
        /// 价格信息: each line's cost price at the store (its average stock cost, else the item's
        /// purchase price) and the amount of its quantity.
        /// </summary>
        public void CompletePriceInfo(List<CSDetailDTO> details, string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo)
        {
            foreach (CSDetailDTO detail in details)
            {
                ItemPriceRow row = ItemPrice(detail.item_no, branchNo);
                if (row == null)
                {
                    // An item code not found in t_bd_item_info leaves the line's price and amount
                    // as they were.
                    continue;
                }
                // Store cost first, item price second: with no stock row at the store cost_price
                // is null and the item price is used; both null leaves price null.
                detail.price = row.cost_price ?? row.price;
                if (detail.qty.HasValue)
                {
                    // Lines without a quantity keep their amount. Otherwise qty 3 at price 5 gives
                    // 15, while qty 3 with a null price gives null.
                    detail.sub_amt = detail.qty * detail.price;
                }
            }
        }

        /// <summary>
        /// 商品录入: the items whose code, self code, barcode or name matches itemNo (or query);
        /// the one item when exactly one matches, the reason when none does.
        /// </summary>
        public int GetItems(string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo, ref CSItemDTO item, ref string msg)
        {
            // itemNo wins over query. Param only falls back on null, so an empty itemNo stops the
            // fallback and the method asks for a code even when query is set.
            string key = (Param(queryParams, "itemNo") ?? Param(queryParams, "query") ?? "").Trim();
            if (key == "")
            {
                msg = "请输入商品编码";
                return 0;
            }
            // One parameter list serves both searches: @key for exact matches, @like for the
            // contains search, @branchNo for the stock subqueries.
            var ps = new List<SqlParameter> { new SqlParameter("@key", key), new SqlParameter("@like", "%" + key + "%"), new SqlParameter("@branchNo", branchNo ?? "") };
            string stock = "from t_im_branch_stock s where s.item_no = i.item_no and s.branch_no = @branchNo";
            // Exact pass: the item code, the self code or any of its barcodes equals the key.
            // Price is the highest average cost among the item's stock rows at the store, else the
            // item price; stock is their summed quantity, 0 when none.
            List<CSItemDTO> items = SqlRows<CSItemDTO>("select i.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.combine_sta,"
                + " isnull((select max(s.avg_cost) " + stock + "), i.price) price, isnull((select sum(s.stock_qty) " + stock + "), 0) stock_qty"
                + " from t_bd_item_info i where i.item_no = @key or i.item_subno = @key"
                + " or i.item_no in (select b.item_no from t_bd_item_barcode b where b.item_barcode = @key)", ps);
            // The contains search on code or name runs only when nothing matches exactly, so an
            // exact hit hides items whose names merely contain the key.
            if (items.Count == 0)
            {
                items = SqlRows<CSItemDTO>("select i.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.combine_sta,"
                    + " isnull((select max(s.avg_cost) " + stock + "), i.price) price, isnull((select sum(s.stock_qty) " + stock + "), 0) stock_qty"
                    + " from t_bd_item_info i where i.item_no like @like or i.item_name like @like order by i.item_no", ps);
            }
            // The return value is the match count. item is set only on exactly one match and msg
            // only on none, so with several matches both keep what the caller passed.
            if (items.Count == 0)
            {
                msg = string.Format("商品[{0}]不存在", key);
            }
            else if (items.Count == 1)
            {
                item = items[0];
            }
            return items.Count;
        }

        /// <summary>
        /// 批次条码录入: the item's batch barcodes in stock at the store (t_im_barcode_stock) that
        /// hold query; the one barcode when exactly one matches, the reason when none does.
        /// </summary>
        public int GetBarcodes(string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo, ref ItemBarcodeDTO item, ref string msg)
        {
            string itemNo = Param(queryParams, "itemNo") ?? "";
            string query = (Param(queryParams, "query") ?? "").Trim();
            // Rows are chosen by store, item and barcode alone; an empty query gives %% and lists
            // every batch barcode of the item at the store, whatever its stock_qty.
            List<ItemBarcodeDTO> list = SqlRows<ItemBarcodeDTO>("select item_no, item_barcode, stock_qty, produce_date, valid_date"
                + " from t_im_barcode_stock where branch_no = @branchNo and item_no = @itemNo and item_barcode like @query order by item_barcode",
                new[] { new SqlParameter("@branchNo", branchNo ?? ""), new SqlParameter("@itemNo", itemNo), new SqlParameter("@query", "%" + query + "%") });
            // As in GetItems: the count is returned, item is set only on one match, and msg only
            // on none.
            if (list.Count == 0)
            {
                msg = string.Format("商品[{0}]没有批次[{1}]的库存", itemNo, query);
            }
            else if (list.Count == 1)
            {
                item = list[0];
            }
            return list.Count;
        }

        /// <summary>
        /// 导入成分: the component lines of a combined item (t_bd_item_combsplit), one per
        /// component with its quantity per combined item and its cost price at the store.
        /// </summary>
        public List<CSDetailDTO> ImportVoucherOrderDetails(string itemNo, string branchNo, string operId, string curBranchNo, int? page, int? rows, out int total)
        {
            // Each component row gives its quantity per combined item as both qty and real_qty; a
            // null itemNo becomes empty.
            List<CSDetailDTO> list = SqlRows<CSDetailDTO>("select c.item_no, c.item_qty qty, c.item_qty real_qty, c.memo"
                + " from t_bd_item_combsplit c where c.comb_item_no = @itemNo order by c.item_no",
                new[] { new SqlParameter("@itemNo", itemNo ?? "") });
            // Row ids run 1, 2, 3 in item code order over the whole list before paging, so they
            // stay unique across pages.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].row_id = i + 1;
            }
            // Fills price and amount per line: component qty 2 at store cost 3.5 gives sub_amt 7,
            // the cost for one combined item.
            CompletePriceInfo(list, branchNo, null, operId, curBranchNo);
            total = list.Count;
            return Page(list, page, rows);
        }

        /// <summary>
        /// 商品参照信息: the item with its prices and its stock at the store.
        /// </summary>
        public ReferenceInfoDTO LoadReferenceInfo(string itemNo, string branchNo, string stockNo, string operId, Dictionary<string, object> queryParams)
        {
            // Stock and prices are read at branchNo, or at stockNo when branchNo is null or empty.
            ReferenceInfoDTO info = new POItemService().GetItemStockPrice(itemNo, string.IsNullOrEmpty(branchNo) ? stockNo : branchNo, false);
            if (info == null)
            {
                // A missing item fails the call rather than returning null.
                throw new Exception(string.Format("商品[{0}]不存在", itemNo));
            }
            return info;
        }

        /// <summary>
        /// Carries the two prices ItemPrice reads; the property names match its column aliases.
        /// </summary>
        private class ItemPriceRow
        {
            public decimal? price { get; set; }
            public decimal? cost_price { get; set; }
        }

        private ItemPriceRow ItemPrice(string itemNo, string branchNo)
        {
            // cost_price is the highest average cost among the item's stock rows at the store,
            // null without one. FirstOrDefault gives null for an unknown item, which
            // CompletePriceInfo skips.
            return SqlRows<ItemPriceRow>("select i.price, (select max(s.avg_cost) from t_im_branch_stock s where s.item_no = i.item_no and s.branch_no = @branchNo) cost_price"
                + " from t_bd_item_info i where i.item_no = @itemNo",
                new[] { new SqlParameter("@itemNo", itemNo ?? ""), new SqlParameter("@branchNo", branchNo ?? "") }).FirstOrDefault();
        }
    }

    /// <summary>
    /// 单号选择行
    /// </summary>
    public class CSSheetNoDTO
    {
        /// <summary>
        /// The properties carry the names of the columns QuerySheetNoList selects.
        /// </summary>
        public string sheet_no { get; set; }
        public DateTime? oper_date { get; set; }
        public string branch_no { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public decimal? qty { get; set; }
        public string cs_flag { get; set; }
        public string approve_flag { get; set; }
    }

    public partial class CSItemDTO
    {
        /// <summary>
        /// Filled by GetItems; price and stock_qty belong to the store it was asked for.
        /// </summary>
        public string item_subno { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public string item_size { get; set; }
        public string combine_sta { get; set; }
        /// <summary>
        /// Store average cost when stocked, else the item price.
        /// </summary>
        public decimal? price { get; set; }
        public decimal? stock_qty { get; set; }
    }

    public partial class ItemBarcodeDTO
    {
        /// <summary>
        /// Filled by GetBarcodes with the batch's quantity and dates at the store.
        /// </summary>
        public decimal? stock_qty { get; set; }
        public DateTime? produce_date { get; set; }
        public DateTime? valid_date { get; set; }
    }
}
