/*
 * Lists items for retirement and changes their sale_flag. The list methods join the item archive
 * with class, brand and supplier names through Select, add conditions built by Filters as named
 * parameters, and hand the text to PagingHelper.Fill with item_no. OutItem and ItemRecover go
 * through SetSaleFlag, which writes the flag to t_bd_item_info and t_pc_branch_price in one
 * transaction. Items come either from an explicit list or from the same filters, and a NULL
 * sale_flag counts as '0' everywhere.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 商品淘汰: lists the items that may be retired (no sale for some months, t_rm_saleflow) or are retired, and
    /// retires (sale_flag 2) or brings back (0) items, in the item archive and at every branch.
    /// </summary>
    public class ItemOutDisDal
    {
        /// <summary>
        /// Ends with "WHERE ", so every caller appends a first condition that does not start with
        /// AND.
        /// </summary>
        private const string Select = "SELECT i.item_no, i.item_subno, i.item_name, i.item_clsno, c.item_clsname, i.item_brand, b.item_brandname, i.main_supcust,"
            + " s.sup_name, i.pro_code8, i.pro_code9, i.unit_no, i.item_size, i.price, i.sale_price, i.build_date, ISNULL(i.sale_flag, '0') AS sale_flag"
            + " FROM t_bd_item_info i LEFT JOIN t_bd_item_cls c ON c.item_clsno = i.item_clsno LEFT JOIN t_bd_item_brand b ON b.item_brand = i.item_brand"
            + " LEFT JOIN t_bd_supcust_info s ON s.supcust_no = i.main_supcust WHERE ";

        /// <summary>The tree (prefix) and grid (contains) filters.</summary>
        private static string Filters(string treeSup, string treeBrand, string treeCls, string treeYear, string treeSeason,
            string gridSup, string gridItem, string gridBrand, string gridCls, string gridYear, string gridSeason, List<SqlParameter> ps)
        {
            string where = "";
            // Blank values add nothing; each fragment that is added starts with " AND " and gets
            // its own named parameter.
            Action<string, string, string, bool> add = (column, value, name, prefix) =>
            {
                if (string.IsNullOrWhiteSpace(value)) return;
                where += " AND " + column + " LIKE @" + name;
                // Tree values match from the start of the column and grid values match anywhere.
                // For example, class "01" from the tree finds 0101, while "01" from the grid also
                // finds 1001.
                ps.Add(P("@" + name, (prefix ? "" : "%") + value.Trim() + "%"));
            };
            add("i.main_supcust", treeSup, "tsup", true);
            add("i.item_brand", treeBrand, "tbrand", true);
            add("i.item_clsno", treeCls, "tcls", true);
            add("i.pro_code8", treeYear, "tyear", true);
            add("i.pro_code9", treeSeason, "tseason", true);
            // Tree and grid parameter names differ (tsup, gsup), so both can filter the same
            // column at once.
            add("i.main_supcust", gridSup, "gsup", false);
            add("i.item_no", gridItem, "gitem", false);
            add("i.item_brand", gridBrand, "gbrand", false);
            add("i.item_clsno", gridCls, "gcls", false);
            add("i.pro_code8", gridYear, "gyear", false);
            add("i.pro_code9", gridSeason, "gseason", false);
            return where;
        }

        /// <summary>
        /// Items that may be retired: not retired, built before the date (when given) and without sale in the last
        /// months (when given).
        /// </summary>
        public void GetAll(PagingBase page, string treeSup, string treeBrand, string treeCls, string treeYear, string treeSeason,
            string gridSup, string gridItem, string gridBrand, string gridCls, string gridYear, string gridSeason, int month, string buildDate)
        {
            var ps = new List<SqlParameter>();
            // Items already retired (flag '2') are never offered again.
            string where = "ISNULL(i.sale_flag, '0') <> '2'" + Filters(treeSup, treeBrand, treeCls, treeYear, treeSeason, gridSup, gridItem, gridBrand, gridCls, gridYear, gridSeason, ps);
            DateTime built;
            if (DateTime.TryParse(buildDate, out built))
            {
                where += " AND i.build_date < @built";
                // Uses the day after the build date, so with "<" items built on that date are
                // included; text that does not parse drops the condition.
                ps.Add(P("@built", built.Date.AddDays(1)));
            }
            if (month > 0)
            {
                where += " AND NOT EXISTS (SELECT 1 FROM t_rm_saleflow f WHERE f.item_no = i.item_no AND f.oper_date >= @since)";
                // A month count of 3 keeps only items with no sale flow since today minus three
                // months; 0 or less skips this check.
                ps.Add(P("@since", DateTime.Today.AddMonths(-month)));
            }
            PagingHelper.Fill(page, Select + where, "item_no", ps.ToArray());
        }

        /// <summary>The retired items.</summary>
        public void GetItemsByState(PagingBase page, string treeSup, string treeBrand, string treeCls, string treeYear, string treeSeason,
            string gridSup, string gridItem, string gridBrand, string gridCls, string gridYear, string gridSeason)
        {
            var ps = new List<SqlParameter>();
            PagingHelper.Fill(page, Select + "ISNULL(i.sale_flag, '0') = '2'"
                + Filters(treeSup, treeBrand, treeCls, treeYear, treeSeason, gridSup, gridItem, gridBrand, gridCls, gridYear, gridSeason, ps), "item_no", ps.ToArray());
        }

        /// <summary>The imported items "'a','b'": the retired ones, or those not retired.</summary>
        public PagingBase GetItemsByImportNo(PagingBase page, string quotedItemNos, bool retired)
        {
            var ps = new List<SqlParameter>();
            // With retired true, only items with sale_flag '2' are listed, otherwise only the
            // rest; the IN list comes from In over the split numbers.
            PagingHelper.Fill(page, Select + "i.item_no IN (" + In("n", Split(quotedItemNos), ps) + ") AND ISNULL(i.sale_flag, '0') " + (retired ? "=" : "<>") + " '2'",
                "item_no", ps.ToArray());
            return page;
        }

        /// <summary>The condition of the request's items: the list, else every item its filters select.</summary>
        private static string RequestWhere(ItemOutRequest r, List<SqlParameter> ps)
        {
            // Slashes or commas separate numbers and empty pieces are dropped; for example,
            // "A/B,,C" gives A, B and C.
            string[] nos = (r.ItemNos ?? "").Split(new[] { '/', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (nos.Length > 0) return "item_no IN (" + In("n", nos, ps) + ")";
            // Without a list the filters decide, and when none of them is set this selects every
            // item in the archive.
            return "item_no IN (SELECT i.item_no FROM t_bd_item_info i WHERE 1 = 1" + Filters(r.TreeSupNo, r.TreeBrand, r.TreeClsNo, r.TreeYearNo, r.TreeSeasonId,
                r.GridSupNo, r.GridItemNo, r.GridBrand, r.GridClsNo, r.GridYearNo, r.GridSeasonId, ps) + ")";
        }

        private static int SetSaleFlag(ItemOutRequest request, string flag)
        {
            // Each statement gets its own parameter list, because a SqlParameter can belong to
            // only one command, so RequestWhere is called once per list.
            var ps1 = new List<SqlParameter> { P("@flag", flag) };
            var ps2 = new List<SqlParameter> { P("@flag", flag) };
            // Either both tables change or neither does. The archive also gets a new modify_date,
            // while branch price rows keep theirs.
            return DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET sale_flag = @flag, modify_date = GETDATE() WHERE " + RequestWhere(request, ps1), ps1.ToArray()),
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_pc_branch_price SET sale_flag = @flag WHERE " + RequestWhere(request, ps2), ps2.ToArray()),
            });
        }

        /// <summary>Retires the items (sale_flag 2).</summary>
        public bool OutItem(ItemOutRequest request)
        {
            // True when any row in either table was updated.
            return SetSaleFlag(request, "2") > 0;
        }

        /// <summary>Brings retired items back to normal (sale_flag 0); false with the reason when none was retired.</summary>
        public bool ItemRecover(ItemOutRequest request, ref string error)
        {
            // The count includes every matched row whatever its previous flag, so false comes only
            // when the request matched no row in either table.
            if (SetSaleFlag(request, "0") > 0) return true;
            error = "没有可恢复的商品";
            return false;
        }
    }
}
