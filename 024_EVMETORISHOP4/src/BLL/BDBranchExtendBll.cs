using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 门店商品限价/限量 (t_pc_branch_price_extend): per branch and item, the lowest and highest sale price
    /// (kind 1: sale_min_price, sale_max_price, price_memo) and the smallest and largest quantity a line may carry
    /// (kind 2: dm_min_vol, dm_max_vol, dm_memo). One row holds both; a row with neither left is removed.
    /// </summary>
    public class BDBranchExtendBll
    {
        private const string Columns = "branch_no, item_no, IsNotCalcCommission, memo, dm_max_vol, dm_min_vol, dm_memo, sale_max_price, sale_min_price, price_memo";

        public t_pc_branch_price_extend GetExtendSet(string branchNo, string itemNo)
        {
            DataRow r = First(DBHelper.GetData("SELECT " + Columns + " FROM t_pc_branch_price_extend WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim())));
            if (r == null) return null;
            return new t_pc_branch_price_extend
            {
                branch_no = Str(r["branch_no"]),
                item_no = Str(r["item_no"]),
                IsNotCalcCommission = Str(r["IsNotCalcCommission"]),
                memo = Str(r["memo"]),
                dm_max_vol = Dec(r["dm_max_vol"]),
                dm_min_vol = Dec(r["dm_min_vol"]),
                dm_memo = Str(r["dm_memo"]),
                sale_max_price = Dec(r["sale_max_price"]),
                sale_min_price = Dec(r["sale_min_price"]),
                price_memo = Str(r["price_memo"]),
            };
        }

        private static decimal? Dec(object v)
        {
            return v == null || v == DBNull.Value ? (decimal?)null : Convert.ToDecimal(v);
        }

        /// <summary>Inserts the row of branch and item when there is none yet.</summary>
        private static void EnsureRow(t_pc_branch_price_extend m)
        {
            DBHelper.ExecuteSql("INSERT INTO t_pc_branch_price_extend (branch_no, item_no) SELECT @branch_no, @item_no"
                + " WHERE NOT EXISTS (SELECT 1 FROM t_pc_branch_price_extend WHERE branch_no = @branch_no AND item_no = @item_no)",
                P("@branch_no", (m.branch_no ?? "").Trim()), P("@item_no", (m.item_no ?? "").Trim()));
        }

        /// <summary>Sets the sale price limits of the item at the branch.</summary>
        public int AddPriceSet(t_pc_branch_price_extend model)
        {
            EnsureRow(model);
            return DBHelper.ExecuteSql("UPDATE t_pc_branch_price_extend SET sale_min_price = @min, sale_max_price = @max, price_memo = @memo WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@min", model.sale_min_price), P("@max", model.sale_max_price), P("@memo", model.price_memo),
                P("@branch_no", (model.branch_no ?? "").Trim()), P("@item_no", (model.item_no ?? "").Trim()));
        }

        /// <summary>Sets the line quantity limits of the item at the branch.</summary>
        public int AddDMSet(t_pc_branch_price_extend model)
        {
            EnsureRow(model);
            return DBHelper.ExecuteSql("UPDATE t_pc_branch_price_extend SET dm_min_vol = @min, dm_max_vol = @max, dm_memo = @memo WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@min", model.dm_min_vol), P("@max", model.dm_max_vol), P("@memo", model.dm_memo),
                P("@branch_no", (model.branch_no ?? "").Trim()), P("@item_no", (model.item_no ?? "").Trim()));
        }

        public int DelPriceSet(string branchNo, string itemNo)
        {
            int n = DBHelper.ExecuteSql("UPDATE t_pc_branch_price_extend SET sale_min_price = NULL, sale_max_price = NULL, price_memo = NULL WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()));
            RemoveEmpty(branchNo, itemNo);
            return n;
        }

        public int DelDMSet(string branchNo, string itemNo)
        {
            int n = DBHelper.ExecuteSql("UPDATE t_pc_branch_price_extend SET dm_min_vol = NULL, dm_max_vol = NULL, dm_memo = NULL WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()));
            RemoveEmpty(branchNo, itemNo);
            return n;
        }

        private static void RemoveEmpty(string branchNo, string itemNo)
        {
            DBHelper.ExecuteSql("DELETE FROM t_pc_branch_price_extend WHERE branch_no = @branch_no AND item_no = @item_no AND sale_min_price IS NULL AND sale_max_price IS NULL"
                + " AND dm_min_vol IS NULL AND dm_max_vol IS NULL", P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>
        /// The limits of a kind (1 price, 2 quantity) with item and branch names, one page: of one branch, or of
        /// every branch for the head office (0000), else of the login branch; text matches item number or name.
        /// </summary>
        public void SelectExtendAll(PagingBase page, string text, string kind, string branchNo, string tradeType, string loginBranchNo)
        {
            string filled = kind == "2" ? "(e.dm_min_vol IS NOT NULL OR e.dm_max_vol IS NOT NULL)" : "(e.sale_min_price IS NOT NULL OR e.sale_max_price IS NOT NULL)";
            string branch = string.IsNullOrEmpty(branchNo) ? ((loginBranchNo ?? "").Trim() == "0000" ? "" : (loginBranchNo ?? "").Trim()) : branchNo.Trim();
            PagingHelper.Fill(page, "SELECT e.branch_no, b.branch_name, e.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size, i.sale_price,"
                + " e.sale_min_price, e.sale_max_price, e.price_memo, e.dm_min_vol, e.dm_max_vol, e.dm_memo, e.memo"
                + " FROM t_pc_branch_price_extend e LEFT JOIN t_bd_item_info i ON i.item_no = e.item_no LEFT JOIN t_bd_branch_info b ON b.branch_no = e.branch_no"
                + " WHERE " + filled + " AND e.branch_no LIKE @branch AND (e.item_no LIKE @text OR i.item_name LIKE @text)",
                "branch_no, item_no", P("@branch", branch + "%"), P("@text", "%" + (text ?? "").Trim() + "%"));
        }
    }
}
