/*
 * Applies batch item changes described by one Itemupdate. Where turns the selection fields into a
 * condition over t_bd_item_info, and BranchWhere turns branch_no into a branch filter. Sets
 * collects one SET clause for each ticked is_* flag. UpdItems chains the sale-state statements,
 * the attribute update, the branch price follow-up and the stock-keeping update into one
 * ExecuteSqlTran batch. Each statement gets its own parameter list, because every Where call adds
 * the same @w_ names. The listing methods use the same Where, so the list shows the items an
 * update will select.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Bas;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品批量修改: finds the items an Itemupdate selects and sets on them every attribute whose is_* flag is set
    /// (t_bd_item_info), the sale state at the branches (t_pc_branch_price) and the member points.
    /// </summary>
    public class ItemUpDateBll
    {
        /// <summary>
        /// Only these names may appear as price_ValName, price_MulValName or PriceField, because
        /// those values are spliced into the SQL text.
        /// </summary>
        private static readonly string[] PriceColumns =
        {
            "price", "sale_price", "vip_price", "base_price", "scheme_price", "sale_min_price", "vip_price2", "vip_price3", "vip_price4", "vip_price5",
            "base_price1", "base_price2", "base_price3", "base_price4", "base_price5", "base_price6", "base_price7", "base_price8",
        };

        /// <summary>
        /// The columns are pro_code1 to pro_code9, and Where ignores ProCodes keys outside this
        /// list.
        /// </summary>
        private static readonly string[] ProCodeColumns = Enumerable.Range(1, 9).Select(i => "pro_code" + i).ToArray();

        /// <summary>The item condition of the model (column names of t_bd_item_info, prefixed by the alias).</summary>
        private static string Where(Itemupdate m, List<SqlParameter> ps, string alias)
        {
            // The alias becomes a prefix such as "i.", or nothing for the unaliased statements of
            // UpdItems.
            string a = string.IsNullOrEmpty(alias) ? "" : alias + ".";
            string where = "1 = 1";
            string[] nos = Split(m.item_no);
            // A list given with no item in it ('' when nothing is ticked) selects no item (IN (NULL)), not every item.
            if (nos.Length > 0 || !string.IsNullOrWhiteSpace(m.item_no)) where += " AND " + a + "item_no IN (" + In("w", nos, ps) + ")";
            // Class matches as a prefix, so "01" selects 01, 0101, 0102 and so on.
            if (!string.IsNullOrEmpty(m.item_clsno))
            {
                where += " AND " + a + "item_clsno LIKE @w_cls";
                ps.Add(P("@w_cls", m.item_clsno.Trim() + "%"));
            }
            // Brand is also a prefix match.
            if (!string.IsNullOrEmpty(m.item_brand))
            {
                where += " AND " + a + "item_brand LIKE @w_brand";
                ps.Add(P("@w_brand", m.item_brand.Trim() + "%"));
            }
            // Main supplier must match exactly.
            if (!string.IsNullOrEmpty(m.main_supcust))
            {
                where += " AND " + a + "main_supcust = @w_sup";
                ps.Add(P("@w_sup", m.main_supcust.Trim()));
            }
            // i numbers the pro-code parameters @w_pc0, @w_pc1 and so on, in the order ProCodes
            // yields its pairs.
            int i = 0;
            foreach (var pair in m.ProCodes.Where(p => ProCodeColumns.Contains(p.Key)))
            {
                where += " AND " + a + pair.Key + " = @w_pc" + i;
                // The postfix i++ binds the current index and then advances it for the next pair.
                ps.Add(P("@w_pc" + i++, pair.Value));
            }
            return where;
        }

        /// <summary>The branches of the model: "" or ALL for every branch, else the comma list.</summary>
        private static string BranchWhere(Itemupdate m, List<SqlParameter> ps, string alias)
        {
            // A | in the list counts as a comma.
            string[] branches = Split((m.branch_no ?? "").Replace("|", ","));
            // An empty list, or one containing ALL, adds no filter, so the statement covers every
            // branch.
            if (branches.Length == 0 || branches.Contains("ALL")) return "";
            return " AND " + alias + ".branch_no IN (" + In("b", branches, ps) + ")";
        }

        /// <summary>
        /// sale_flag is read as '0' when null.
        /// </summary>
        private const string ListSelect = "SELECT i.item_no, i.item_subno, i.item_name, i.item_clsno, i.item_brand, i.main_supcust, i.unit_no, i.item_size,"
            + " i.price, i.sale_price, i.vip_price, i.base_price, ISNULL(i.sale_flag, '0') AS sale_flag FROM t_bd_item_info i WHERE ";

        /// <summary>The items the model selects.</summary>
        public DataTable GetItemInfoForSafeLen(Itemupdate model)
        {
            var ps = new List<SqlParameter>();
            // The rows are sorted by item number.
            return DBHelper.GetData(ListSelect + Where(model, ps, "i") + " ORDER BY i.item_no", ps.ToArray());
        }

        /// <summary>The items the model selects, one page.</summary>
        public PagingBase GetItemInfoForSafeLen(Itemupdate model, PagingBase page)
        {
            var ps = new List<SqlParameter>();
            // "item_no" is passed to PagingHelper.Fill together with the query.
            PagingHelper.Fill(page, ListSelect + Where(model, ps, "i"), "item_no", ps.ToArray());
            return page;
        }

        /// <summary>Keeps a copy of the items "'a','b'" as they are before a batch change (t_bd_item_info_bak).</summary>
        public int CopyItem(string quotedItemNos)
        {
            // All rows copied by one call share the same bak_date.
            var ps = new List<SqlParameter> { P("@bak_date", DateTime.Now) };
            // The quoted text is split into numbers, which In binds as parameters rather than
            // pasting into the SQL.
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_info_bak (bak_date, item_no, item_name, item_clsno, item_brand, main_supcust, price, sale_price, vip_price, base_price, sale_flag)"
                + " SELECT @bak_date, item_no, item_name, item_clsno, item_brand, main_supcust, price, sale_price, vip_price, base_price, sale_flag FROM t_bd_item_info"
                + " WHERE item_no IN (" + In("n", Split(quotedItemNos), ps) + ")", ps.ToArray());
        }

        /// <summary>True when some selected item has stock (not zero) at the model's branch: its stock keeping may not change.</summary>
        public bool CheckItemStockForElimination(Itemupdate model)
        {
            var ps = new List<SqlParameter>();
            // Stock rows with a null quantity count as zero.
            string sql = "SELECT COUNT(1) FROM t_im_branch_stock s, t_bd_item_info i WHERE s.item_no = i.item_no AND ISNULL(s.stock_qty, 0) <> 0 AND " + Where(model, ps, "i");
            string branch = (model.branch_no ?? "").Trim();
            // Only a single branch narrows the count, as a prefix LIKE. An empty value, ALL or a
            // comma list counts stock at every branch.
            if (branch.Length > 0 && branch != "ALL" && branch.IndexOf(',') < 0)
            {
                sql += " AND s.branch_no LIKE @branch";
                ps.Add(P("@branch", branch + "%"));
            }
            return Convert.ToInt32(DBHelper.GetSingle(sql, ps.ToArray())) > 0;
        }

        public bool CheckItemStockForEliminationOther(Itemupdate model)
        {
            // This delegates to CheckItemStockForElimination with the same model.
            return CheckItemStockForElimination(model);
        }

        /// <summary>The combinations (comb_item_no, item_no) that hold a selected item: retiring it would break them.</summary>
        public DataTable GetCombineByItemNos(Itemupdate model)
        {
            var ps = new List<SqlParameter>();
            // Every combination row holding a selected item comes back, one row per pair.
            return DBHelper.GetData("SELECT c.comb_item_no, c.item_no FROM t_bd_item_combsplit c, t_bd_item_info i WHERE c.item_no = i.item_no AND " + Where(model, ps, "i"),
                ps.ToArray());
        }

        /// <summary>The SET list of the attributes the model changes.</summary>
        private static List<string> Sets(Itemupdate m, List<SqlParameter> ps)
        {
            var sets = new List<string>();
            // Each call adds "column = @s_column" only when its flag is set. The @s_ prefix keeps
            // these names apart from Where's @w_ parameters in the same list.
            Action<bool, string, object> set = (flag, column, value) =>
            {
                if (!flag) return;
                sets.Add(column + " = @s_" + column);
                ps.Add(P("@s_" + column, value));
            };
            set(m.is_branch_price, "branch_price", m.branch_price.ToString());
            set(m.is_pos_change_price, "change_price", m.pos_change_price.ToString());
            set(m.is_en_dis, "en_dis", m.en_dis.ToString());
            set(m.is_en_gift, "en_gift", m.en_gift.ToString());
            set(m.is_vip_acc_flag, "vip_acc_flag", m.vip_acc_flag.ToString());
            set(m.is_day_clear, "item_day_clear", m.item_day_clear.ToString());
            set(m.is_measure_flag, "measure_flag", m.measure_flag);
            set(m.is_new_item_clsno, "item_clsno", m.new_item_clsno);
            set(m.is_new_item_brand, "item_brand", m.new_item_brand);
            set(m.is_new_main_supcust, "main_supcust", m.new_main_supcust);
            set(m.is_new_purchase_tax, "purchase_tax", m.new_purchase_tax);
            set(m.is_new_sale_tax, "sale_tax", m.new_sale_tax);
            set(m.is_pro_code1, "pro_code1", m.pro_code1);
            set(m.is_pro_code2, "pro_code2", m.pro_code2);
            set(m.is_pro_code3, "pro_code3", m.pro_code3);
            set(m.is_pro_code4, "pro_code4", m.pro_code4);
            set(m.is_pro_code5, "pro_code5", m.pro_code5);
            set(m.is_pro_code6, "pro_code6", m.pro_code6);
            set(m.is_pro_code7, "pro_code7", m.pro_code7);
            set(m.is_pro_code8Year, "pro_code8", m.pro_code8Year);
            set(m.is_pro_code9Season, "pro_code9", m.pro_code9Season);
            set(m.is_promote_flag, "promote_flag", m.promote_flag);
            set(m.is_purchase_spec, "purchase_spec", m.purchase_spec);
            set(m.is_return_typerate, "dpfm_type", m.dpfm_type);
            set(m.is_return_typerate, "return_rate", m.return_rate);
            set(m.is_supcust_rate, "sup_rate", m.supcust_rate);
            set(m.is_supcomb_rate, "comb_rate", m.supcomb_rate);
            set(m.is_remind_flag, "first_remind", m.first_remind);
            set(m.is_remind_flag, "second_remind", m.second_remind);
            set(m.is_remind_flag, "third_remind", m.third_remind);
            set(m.is_focus_updated, "is_focus", m.is_focus);
            set(m.is_vip_tc_flag, "vip_mark_percentage", m.vip_mark_percentage);
            // return_rate takes the class's rate; when the class has no row, the ISNULL keeps the
            // item's own value.
            if (m.is_change_clsrate)
            {
                sets.Add("return_rate = ISNULL((SELECT c.return_rate FROM t_bd_item_cls c WHERE c.item_clsno = t_bd_item_info.item_clsno), return_rate)");
            }
            // The brand rate works the same way, looked up by the item's brand.
            if (m.is_change_brandrate)
            {
                sets.Add("return_rate = ISNULL((SELECT b.return_rate FROM t_bd_item_brand b WHERE b.item_brand = t_bd_item_info.item_brand), return_rate)");
            }
            // Both column names must be in PriceColumns, because they go into the SQL text
            // directly.
            if (m.is_change_price && PriceColumns.Contains(m.price_ValName) && PriceColumns.Contains(m.price_MulValName))
            {
                int digits;
                // priceupdate_round wins when it parses. Otherwise price_point is used when
                // positive, and 2 decimals when it is not.
                if (!int.TryParse(m.priceupdate_round, out digits)) digits = m.price_point > 0 ? m.price_point : 2;
                // Digits are clamped to 0..4. Example: target sale_price, source price, discount
                // 0.9 and 2 digits turn a price of 12.34 into ROUND(11.106, 2) = 11.11.
                sets.Add(m.price_ValName + " = ROUND(ISNULL(" + m.price_MulValName + ", 0) * @s_discount, " + Math.Min(Math.Max(digits, 0), 4) + ")");
                ps.Add(P("@s_discount", m.price_discount));
            }
            // An empty list means no plain attribute is set by this change.
            return sets;
        }

        /// <summary>Sets the chosen attributes on the selected items; returns the count of items changed.</summary>
        public int UpdItems(Itemupdate model)
        {
            var ps = new List<SqlParameter>();
            List<string> sets = Sets(model, ps);
            // When nothing is ticked, no statement is built and 0 is returned without touching the
            // database.
            if (sets.Count == 0 && !model.is_item_stock && !model.is_sale_falg) return 0;
            // When is_sale_falg is set, the sale-state statements lead the batch.
            var statements = model.is_sale_falg ? SaleFlagStatements(model) : new List<KeyValuePair<string, SqlParameter[]>>();
            if (sets.Count > 0)
            {
                // Where runs after Sets, so its @w_ parameters join the same list. modify_date is
                // stamped on every changed item.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET " + string.Join(", ", sets) + ", modify_date = GETDATE() WHERE " + Where(model, ps, ""), ps.ToArray()));
            }
            // The branch price follow-up is skipped when is_branch_price is set.
            if (model.is_change_price && PriceColumns.Contains(model.price_ValName) && PriceColumns.Contains(model.price_MulValName) && model.is_branch_price == false)
            {
                // branch prices follow the item's new price where the branch keeps no own price
                var bp = new List<SqlParameter>();
                // The subquery reads the item price already changed by the attribute UPDATE
                // earlier in the same batch, so this statement must stay after that one.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_pc_branch_price SET " + model.price_ValName + " = (SELECT i." + model.price_ValName
                    + " FROM t_bd_item_info i WHERE i.item_no = t_pc_branch_price.item_no) WHERE item_no IN (SELECT item_no FROM t_bd_item_info WHERE " + Where(model, bp, "") + ")"
                    + BranchWhere(model, bp, "t_pc_branch_price"), bp.ToArray()));
            }
            if (model.is_item_stock)
            {
                // 联营 items (main supplier's sale way C) and the components of auto-convert items keep their stock
                // keeping; stock keeping is not given up while an item still has stock.
                var sp = new List<SqlParameter> { P("@item_stock", model.item_stock.ToString()) };
                // item_stock is bound as text, and the stock-quantity exclusion is added only when
                // it is being set to 0.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET item_stock = @item_stock WHERE " + Where(model, sp, "")
                    + " AND NOT EXISTS (SELECT 1 FROM t_bd_supcust_info s WHERE s.supcust_no = t_bd_item_info.main_supcust AND s.sale_way = 'C')"
                    + " AND NOT EXISTS (SELECT 1 FROM t_bd_item_combsplit c, t_bd_item_info a WHERE c.comb_item_no = a.item_no AND a.combine_sta = '4' AND c.item_no = t_bd_item_info.item_no)"
                    + (model.item_stock == 0 ? " AND NOT EXISTS (SELECT 1 FROM t_im_branch_stock b WHERE b.item_no = t_bd_item_info.item_no AND ISNULL(b.stock_qty, 0) <> 0)" : ""),
                    sp.ToArray()));
            }
            // The batch's own result is not used.
            DBHelper.ExecuteSqlTran(statements);
            // The returned count is of items the selection matches after the batch. Example:
            // setting a new class while selecting by class returns how many items still match the
            // old class.
            return GetItemInfoForSafeLen(model).Rows.Count;
        }

        public int UpdItemsOther(Itemupdate model)
        {
            // This delegates to UpdItems with the same model.
            return UpdItems(model);
        }

        /// <summary>
        /// Sets the sale state (0 正常, 1 停售, 2 淘汰, 3 停购) of the selected items at the model's branches; for every
        /// branch ("ALL") also the item's own state. Returns the count of rows changed.
        /// </summary>
        public int UpdateItemSaleFlag(Itemupdate model)
        {
            // Only the sale-state statements run here, without the other attributes.
            return DBHelper.ExecuteSqlTran(SaleFlagStatements(model));
        }

        private static List<KeyValuePair<string, SqlParameter[]>> SaleFlagStatements(Itemupdate model)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            // sale_flag is bound as text.
            var ps = new List<SqlParameter> { P("@flag", model.sale_flag.ToString()) };
            // This updates the branch price rows of the selected items at the chosen branches.
            statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_pc_branch_price SET sale_flag = @flag WHERE item_no IN (SELECT item_no FROM t_bd_item_info WHERE "
                + Where(model, ps, "") + ")" + BranchWhere(model, ps, "t_pc_branch_price"), ps.ToArray()));
            string[] branches = Split((model.branch_no ?? "").Replace("|", ","));
            // The item's own sale_flag changes only for all branches: an empty list, ALL, or a
            // list containing "0000". A plain branch list touches only t_pc_branch_price.
            if (branches.Length == 0 || branches.Contains("ALL") || branches.Contains("0000"))
            {
                // A fresh list is needed, because ps already holds the first statement's @w_
                // parameters under the same names.
                var ip = new List<SqlParameter> { P("@flag", model.sale_flag.ToString()) };
                statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET sale_flag = @flag, modify_date = GETDATE() WHERE " + Where(model, ip, ""), ip.ToArray()));
            }
            return statements;
        }

        public int UpdateItemSaleFlagOther(Itemupdate model)
        {
            return UpdateItemSaleFlag(model);
        }

        /// <summary>Member points of the items of the class or brand: vip_acc_num = price column ÷ Rate, rounded to Point decimals.</summary>
        public int UpdateItemsVipAccNum(Itemupdate model)
        {
            ItemUpdateVipAccNum acc = model.ItemUpdateVipAccNum;
            // Nothing is changed without the flag, with a price column outside the list, or with a
            // null or zero rate; the zero check also keeps the division below off zero.
            if (acc == null || !acc.IsUpdateVipAccNum || !PriceColumns.Contains(acc.PriceField) || (acc.Rate ?? 0) == 0) return 0;
            // Empty class and brand filters are bound as '' and switch their condition off in SQL.
            var ps = new List<SqlParameter> { P("@rate", acc.Rate.Value), P("@cls", (acc.FilterCls ?? "").Trim()), P("@brand", (acc.FilterBrand ?? "").Trim()) };
            // Example: PriceField sale_price, Rate 10 and Point 1 turn a price of 25.60 into
            // ROUND(2.56, 1) = 2.6 points. vip_acc_flag is turned on for every item updated.
            return DBHelper.ExecuteSql("UPDATE t_bd_item_info SET vip_acc_flag = '1', vip_acc_num = ROUND(ISNULL(" + acc.PriceField + ", 0) / @rate, " + Math.Min(Math.Max(acc.Point, 0), 4) + ")"
                + " WHERE (@cls = '' OR item_clsno LIKE @cls + '%') AND (@brand = '' OR item_brand LIKE @brand + '%')", ps.ToArray());
        }
    }
}
