/*
 * Reads and writes supplier and customer records in t_bd_supcust_info, told apart by supcust_flag,
 * together with a supplier's item rows and a customer's member card. Lookups for a league branch
 * append the SQL condition from BranchGrant, which adds its own parameters to the list the caller
 * has already started. Writes are built as (SQL, parameters) pairs: InsertStatement and
 * UpdateStatement derive their column text from the one Columns string and share Params, and
 * ItemStatements yields a delete-then-insert sequence for the item grid. Callers chain these pairs
 * and hand them to ExecuteSqlTran in a single call. The remaining members answer checks before a
 * record changes: duplicate names or shop cards, sheets that use the number, and items and stock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 供应商/客户档案 (t_bd_supcust_info, supcust_flag S 供应商 / C 客户) and the items a supplier supplies
    /// (t_bd_supcust_item). A league branch (加盟店) sees the suppliers granted to it (branch_grant, empty: all)
    /// and its own ones (settle_branch).
    /// </summary>
    public class BDSupcustInfoBll
    {
        private const string Columns = "supcust_no, supcust_flag, sup_name, region_no, sup_type, sup_man, sup_addr, zip, sup_email, sup_tel, sup_fax,"
            + " sup_acct_back, sup_acct_no, sup_tax_no, display_flag, check_out_flag, check_out_date, check_out_day, credit_amt, pay_flag, order_flag,"
            + " purchase_day, po_cycle, acc_level, oper_id, sale_way, shopcard, settle_branch, mobile, discount, vip_card_id, memo, supcust_clsno,"
            + " other1, other2, other3, backup_amt, branch_grant, vip_bind_type, shop_card_picture, sup_accno_picture, modify_date";

        /// <summary>
        /// These are the optional t_bd_supcust_item columns. ItemStatements writes only the ones
        /// the grid's table actually contains.
        /// </summary>
        private static readonly string[] ItemColumns =
        {
            "appointed_price", "top_price", "bottom_price", "last_price", "sale_way", "contract_date", "memo", "other1", "other2", "other3",
            "num1", "num2", "num3", "direct_flag", "default_flag",
        };

        public bool Exists(string supcustNo, string supcustFlag)
        {
            // The number is trimmed but the flag is bound as given.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = @flag",
                P("@no", (supcustNo ?? "").Trim()), P("@flag", supcustFlag))) > 0;
        }

        /// <summary>The data-grant condition of a login (keys LoginBranchNo, IsBranchLeague, BranchHeader ...).</summary>
        private static string BranchGrant(IDictionary conditions, List<SqlParameter> ps)
        {
            // A null dictionary means no login data and falls through to the unrestricted
            // condition below.
            string branchNo = conditions == null ? "" : Str(conditions["LoginBranchNo"]);
            // Only the text "true", in any letter case, marks a league branch.
            bool league = conditions != null && Str(conditions["IsBranchLeague"]).Equals("true", StringComparison.OrdinalIgnoreCase);
            // Non-league logins, logins without a branch number, and branch "0000" get the
            // always-true condition and add no parameters.
            if (!league || branchNo.Length == 0 || branchNo == "0000") return "1 = 1";
            ps.Add(P("@grant_branch", branchNo));
            // branch_grant is searched as text for the branch number anywhere inside it. Example:
            // login 0102 matches a branch_grant of '0101,0102'.
            ps.Add(P("@grant_like", "%" + branchNo + "%"));
            // A row qualifies in three ways: it has no grant list at all, its list names the
            // branch, or it is settled to this branch.
            return "(ISNULL(branch_grant, '') = '' OR branch_grant LIKE @grant_like OR settle_branch = @grant_branch)";
        }

        /// <summary>True when the supplier exists and the login's branch may use it.</summary>
        public bool ExistsByBranch(string supcustNo, string supcustFlag, Dictionary<string, string> conditions)
        {
            // @no and @flag go into the list first, then BranchGrant adds its two parameters, so
            // one array serves the whole query.
            var ps = new List<SqlParameter> { P("@no", (supcustNo ?? "").Trim()), P("@flag", supcustFlag) };
            // The Dictionary is passed as a non-generic IDictionary. A missing key reads as null
            // through that indexer instead of throwing KeyNotFoundException.
            string grant = BranchGrant(conditions, ps);
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = @flag AND " + grant, ps.ToArray())) > 0;
        }

        /// <summary>The suppliers the login may use whose number starts with the text (all for "").</summary>
        public DataTable SelectSupByBranch(string supcustNo, Dictionary<string, string> conditions)
        {
            // The trailing % makes this a prefix match. "" lists every supplier the login may use,
            // and "01" lists those whose number starts with 01.
            var ps = new List<SqlParameter> { P("@no", (supcustNo ?? "").Trim() + "%") };
            string grant = BranchGrant(conditions, ps);
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_supcust_info WHERE supcust_flag = 'S' AND supcust_no LIKE @no AND " + grant
                + " ORDER BY supcust_no", ps.ToArray());
        }

        /// <summary>The suppliers the login may use whose number or name is like the pattern ("%text%").</summary>
        public DataTable SelectMoreSupcust(string pattern, IDictionary conditions)
        {
            // The pattern is bound as given, so the caller supplies its % signs. Null or ""
            // becomes "%" and matches all suppliers.
            var ps = new List<SqlParameter> { P("@text", string.IsNullOrEmpty(pattern) ? "%" : pattern) };
            string grant = BranchGrant(conditions, ps);
            return DBHelper.GetData("SELECT supcust_no, sup_name, supcust_flag, sup_man, sup_tel, region_no FROM t_bd_supcust_info"
                + " WHERE supcust_flag = 'S' AND (supcust_no LIKE @text OR sup_name LIKE @text) AND " + grant + " ORDER BY supcust_no", ps.ToArray());
        }

        /// <summary>The supplier/customer of the number; for "" every supplier (the trees of ItemPrintSettings).</summary>
        public DataTable SelectSup(string supcustNo)
        {
            // With a number, the query returns that number's row under either flag. With "" the
            // @no = '' branch lists every supplier (flag S) instead. A null number is trimmed to
            // "" and so behaves as "".
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_supcust_info WHERE supcust_no = @no OR (@no = '' AND supcust_flag = 'S') ORDER BY supcust_no",
                P("@no", (supcustNo ?? "").Trim()));
        }

        public DataTable SelectCust(string supcustNo)
        {
            // Customers go through the same query, so "" here lists suppliers, not customers.
            return SelectSup(supcustNo);
        }

        public string GetSupName(string supcustNo)
        {
            // The scalar is null when no flag-S row has the number, and Str turns whatever comes
            // back into the returned text.
            return Str(DBHelper.GetSingle("SELECT sup_name FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = 'S'", P("@no", (supcustNo ?? "").Trim())));
        }

        public string GetCustomerName(string supcustNo)
        {
            return Str(DBHelper.GetSingle("SELECT sup_name FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = 'C'", P("@no", (supcustNo ?? "").Trim())));
        }

        public int CustomerCount(string supcustNo)
        {
            // Only customers (flag C) with the number are counted.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_no = @no AND supcust_flag = 'C'", P("@no", (supcustNo ?? "").Trim())));
        }

        public DataTable GetSupNameByNos(string[] supcustNos)
        {
            var ps = new List<SqlParameter>();
            // Same In pattern as the other list lookups, with prefix "s"; the SQL text is built
            // before ps.ToArray() is evaluated.
            return DBHelper.GetData("SELECT supcust_no, sup_name FROM t_bd_supcust_info WHERE supcust_no IN (" + In("s", supcustNos ?? new string[0], ps) + ")", ps.ToArray());
        }

        /// <summary>True when another supplier/customer of the flag already has the name.</summary>
        public bool SelectSupName(string supName, string supcustNo, string supcustFlag)
        {
            // Excluding the record's own number lets an edit keep its unchanged name without
            // counting itself as a duplicate.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE sup_name = @name AND supcust_flag = @flag AND supcust_no <> @no",
                P("@name", (supName ?? "").Trim()), P("@flag", supcustFlag), P("@no", (supcustNo ?? "").Trim()))) > 0;
        }

        /// <summary>The numbers of the suppliers/customers of the flag that carry the shop card (营业执照号).</summary>
        public List<string> GetExistShopCard(string shopCard, string supcustFlag)
        {
            // Every matching number is returned, which may include the record being edited; an
            // empty list means the card is unused under that flag.
            return DBHelper.GetData("SELECT supcust_no FROM t_bd_supcust_info WHERE shopcard = @card AND supcust_flag = @flag",
                P("@card", (shopCard ?? "").Trim()), P("@flag", supcustFlag)).Rows.Cast<DataRow>().Select(r => Str(r["supcust_no"])).ToList();
        }

        /// <summary>True when the branch of a customer's settle branch exists.</summary>
        public bool ExistBranch(string branchNo)
        {
            // The check is delegated to BDBranchInfoBll.Exists.
            return new BDBranchInfoBll().Exists(branchNo);
        }

        /// <summary>True when the member card is on file (t_rm_vip_info).</summary>
        public bool ExistVip(string cardId)
        {
            // The card is looked up by card_id in the member table, not in t_bd_supcust_info.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_rm_vip_info WHERE card_id = @card_id", P("@card_id", (cardId ?? "").Trim()))) > 0;
        }

        /// <summary>True when the number is stored more than once (the change of such a number could change several parties).</summary>
        public bool Is_Sup_no_Repeat(string supcustNo)
        {
            // The test is "more than one", not "any", because one stored row is the normal case.
            // Example: the same number stored once as S and once as C counts 2.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_no = @no", P("@no", (supcustNo ?? "").Trim()))) > 1;
        }

        /// <summary>The business of a supplier/customer: its sheets (columns sheet_no, trans_no).</summary>
        public DataTable CheckBusiness(string supcustNo)
        {
            // UNION ALL keeps every row, so the result holds the sheets of both master tables, one
            // row each.
            return DBHelper.GetData("SELECT sheet_no, trans_no FROM t_pm_sheet_master WHERE supcust_no = @no"
                + " UNION ALL SELECT sheet_no, trans_no FROM t_im_sheet_master WHERE supcust_no = @no", P("@no", (supcustNo ?? "").Trim()));
        }

        /// <summary>The count of sheets of the supplier/customer.</summary>
        public int ExistBuss(string supcustNo)
        {
            // The full sheet list is read and its rows counted; zero means the number has no
            // sheets.
            return CheckBusiness(supcustNo).Rows.Count;
        }

        /// <summary>"1" when the supplier supplies some item (t_bd_supcust_item or main supplier), else "0".</summary>
        public string IsExsitItem(string supcustNo)
        {
            // Both counts come back as one scalar: rows in the supplier-item list plus items that
            // name the supplier as main supplier. An item found both ways adds 2, which does not
            // change the > 0 test.
            int n = Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_bd_supcust_item WHERE supcust_no = @no) + (SELECT COUNT(1) FROM t_bd_item_info WHERE main_supcust = @no)",
                P("@no", (supcustNo ?? "").Trim())));
            return n > 0 ? "1" : "0";
        }

        /// <summary>"1" when some item of the supplier has stock, else "0".</summary>
        public string IsStockItem(string supcustNo)
        {
            // The result is reduced to the same "1"/"0" text convention as IsExsitItem.
            return GetNotZeroStockItemsTotal(supcustNo) > 0 ? "1" : "0";
        }

        /// <summary>The count of the supplier's items (main supplier) that have stock somewhere.</summary>
        public int GetNotZeroStockItemsTotal(string supcustNo)
        {
            // DISTINCT counts an item once even when it has stock at several branches. Negative
            // stock counts too, since the test is <> 0.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(DISTINCT s.item_no) FROM t_im_branch_stock s, t_bd_item_info i"
                + " WHERE s.item_no = i.item_no AND i.main_supcust = @no AND s.stock_qty <> 0", P("@no", (supcustNo ?? "").Trim())));
        }

        /// <summary>
        /// The next number: the region's number and a running number of the set width ("bi_auto_sup_set": the
        /// digits, 4 when the setting only says "on").
        /// </summary>
        public string AutoSupNo(string autoSet, string regionNo, string supcustFlag)
        {
            // Example: autoSet "on" fails to parse and gives width 4. With region "01" and stored
            // numbers 010001, 010007 and 01ABC, next becomes 8 and the result is "010008".
            int width;
            // Widths below 2 also fall back to 4.
            if (!int.TryParse((autoSet ?? "").Trim(), out width) || width < 2) width = 4;
            string prefix = (regionNo ?? "").Trim();
            int next = 1;
            // Every stored number starting with the region is scanned regardless of flag, so
            // suppliers and customers draw from one running sequence per region.
            foreach (DataRow r in DBHelper.GetData("SELECT supcust_no FROM t_bd_supcust_info WHERE supcust_no LIKE @prefix", P("@prefix", prefix + "%")).Rows)
            {
                // The part after the region prefix is the candidate running number.
                string tail = Str(r["supcust_no"]).Substring(prefix.Length);
                int n;
                // Tails of another width or containing non-digits are ignored. The highest one
                // seen plus one wins, so gaps are never refilled.
                if (tail.Length == width && int.TryParse(tail, out n) && n >= next) next = n + 1;
            }
            // The custom format of width zeros pads with leading zeros, so 8 with width 4 gives
            // "0008". A value past the width, such as 10000, prints in full as "10000".
            return prefix + next.ToString(new string('0', width));
        }

        /// <summary>
        /// The supplier's sale way, taken over by the items it supplies (item_sup_flag); for 联营 (C) and 租赁 (D) the items'
        /// stock rows go, as the log the supplier form writes says.
        /// </summary>
        public int UpdateSaleWay(string supcustNo, string saleWay)
        {
            // The trimmed number keys every statement of the batch.
            string no = (supcustNo ?? "").Trim();
            // The supplier's sale way and the item_sup_flag of every item naming it as main
            // supplier are set to the same value in one batch.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_supcust_info SET sale_way = @sale_way, modify_date = GETDATE() WHERE supcust_no = @no",
                    new[] { P("@sale_way", saleWay), P("@no", no) }),
                new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_item_info SET item_sup_flag = @sale_way WHERE main_supcust = @no",
                    new[] { P("@sale_way", saleWay), P("@no", no) }),
            };
            // Only sale ways C and D add the third statement, which removes those items' stock
            // rows at every branch.
            if (saleWay == "C" || saleWay == "D")
            {
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "DELETE FROM t_im_branch_stock WHERE item_no IN (SELECT item_no FROM t_bd_item_info WHERE main_supcust = @no)", new[] { P("@no", no) }));
            }
            // ExecuteSqlTran's result for the two or three statements is returned as is.
            return DBHelper.ExecuteSqlTran(statements);
        }

        private static KeyValuePair<string, SqlParameter[]> InsertStatement(t_bd_supcust_info m)
        {
            // The VALUES list is built from the same Columns string, so "a, b" becomes "@a, @b".
            // Placeholder order thus matches column order, and Params supplies each name.
            return new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_supcust_info (" + Columns + ") VALUES ("
                + string.Join(", ", Columns.Split(',').Select(c => "@" + c.Trim())) + ")", Params(m));
        }

        private static KeyValuePair<string, SqlParameter[]> UpdateStatement(t_bd_supcust_info m)
        {
            // supcust_no is left out of SET because it is the key in WHERE; its parameter from
            // Params binds there.
            string set = string.Join(", ", Columns.Split(',').Select(c => c.Trim()).Where(c => c != "supcust_no").Select(c => c + " = @" + c));
            return new KeyValuePair<string, SqlParameter[]>("UPDATE t_bd_supcust_info SET " + set + " WHERE supcust_no = @supcust_no", Params(m));
        }

        private static SqlParameter[] Params(t_bd_supcust_info m)
        {
            // display_flag defaults to "1" and discount to 1 when null, and modify_date is always
            // now. All other values, including nulls, are bound as given, and only the number is
            // trimmed.
            return new[]
            {
                P("@supcust_no", (m.supcust_no ?? "").Trim()), P("@supcust_flag", m.supcust_flag), P("@sup_name", m.sup_name), P("@region_no", m.region_no),
                P("@sup_type", m.sup_type), P("@sup_man", m.sup_man), P("@sup_addr", m.sup_addr), P("@zip", m.zip), P("@sup_email", m.sup_email),
                P("@sup_tel", m.sup_tel), P("@sup_fax", m.sup_fax), P("@sup_acct_back", m.sup_acct_back), P("@sup_acct_no", m.sup_acct_no),
                P("@sup_tax_no", m.sup_tax_no), P("@display_flag", m.display_flag ?? "1"), P("@check_out_flag", m.check_out_flag),
                P("@check_out_date", m.check_out_date), P("@check_out_day", m.check_out_day), P("@credit_amt", m.credit_amt), P("@pay_flag", m.pay_flag),
                P("@order_flag", m.order_flag), P("@purchase_day", m.purchase_day), P("@po_cycle", m.po_cycle), P("@acc_level", m.acc_level),
                P("@oper_id", m.oper_id), P("@sale_way", m.sale_way), P("@shopcard", m.shopcard), P("@settle_branch", m.settle_branch),
                P("@mobile", m.mobile), P("@discount", m.discount ?? 1m), P("@vip_card_id", m.vip_card_id), P("@memo", m.memo),
                P("@supcust_clsno", m.supcust_clsno), P("@other1", m.other1), P("@other2", m.other2), P("@other3", m.other3),
                P("@backup_amt", m.backup_amt), P("@branch_grant", m.branch_grant), P("@vip_bind_type", m.vip_bind_type),
                P("@shop_card_picture", m.shop_card_picture), P("@sup_accno_picture", m.sup_accno_picture), P("@modify_date", DateTime.Now),
            };
        }

        /// <summary>The supplier's item rows, replaced by the grid's rows (column item_no and those of t_bd_supcust_item).</summary>
        private static IEnumerable<KeyValuePair<string, SqlParameter[]>> ItemStatements(t_bd_supcust_info m, DataTable items)
        {
            // The supplier's trimmed number keys the delete and every inserted row.
            string no = (m.supcust_no ?? "").Trim();
            // The DELETE is always yielded first, so a null table leaves the supplier with no item
            // rows at all.
            yield return new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_supcust_item WHERE supcust_no = @no", new[] { P("@no", no) });
            if (items == null) yield break;
            // Item columns the grid lacks are left out of both the column list and the value list.
            string[] columns = ItemColumns.Where(c => items.Columns.Contains(c)).ToArray();
            foreach (DataRow r in items.Rows)
            {
                // Rows marked deleted are skipped before item_no is read, since reading a deleted
                // DataRow's values throws. Rows without an item number are skipped as well.
                if (r.RowState == DataRowState.Deleted || Str(r["item_no"]).Length == 0) continue;
                var ps = new List<SqlParameter> { P("@no", no), P("@item_no", Str(r["item_no"])), P("@flag", m.supcust_flag) };
                // Blank or all-space strings are bound as null, and every other value passes
                // through unchanged.
                ps.AddRange(columns.Select(c => P("@" + c, r[c] is string && ((string)r[c]).Trim().Length == 0 ? null : r[c])));
                // The column list and the placeholder list are built from the same array, so they
                // stay in step.
                yield return new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_supcust_item (supcust_no, item_no, supcust_flag"
                    + string.Concat(columns.Select(c => ", " + c)) + ") VALUES (@no, @item_no, @flag" + string.Concat(columns.Select(c => ", @" + c)) + ")", ps.ToArray());
            }
        }

        public int Insert(t_bd_supcust_info model)
        {
            // A single statement still goes through the batch path, ExecuteSqlTran.
            return DBHelper.ExecuteSqlTran(new[] { InsertStatement(model) });
        }

        /// <summary>Saves a customer with the member card made for it (卡号 = 客户编码), both or neither.</summary>
        public bool Insert(t_bd_supcust_info model, t_rm_vip_info vip)
        {
            // The customer row is always the first statement of the batch.
            var statements = new List<KeyValuePair<string, SqlParameter[]>> { InsertStatement(model) };
            // Without a card, only the customer is inserted.
            if (vip != null)
            {
                statements.Add(new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_rm_vip_info (card_id, card_no, card_type, card_status, vip_name, vip_zjm, vip_tel, mobile,"
                    + " vip_email, branch_no, oper_id, oper_date, vip_start_date, vip_end_date, sav_start_date, sav_end_date, modify_date, modify_oper, sale_id, use_num)"
                    + " VALUES (@card_id, @card_no, @card_type, @card_status, @vip_name, @vip_zjm, @vip_tel, @mobile, @vip_email, @branch_no, @oper_id, @oper_date,"
                    + " @vip_start_date, @vip_end_date, @sav_start_date, @sav_end_date, @modify_date, @modify_oper, @sale_id, @use_num)", new[]
                    {
                        P("@card_id", vip.card_id), P("@card_no", vip.card_no), P("@card_type", vip.card_type), P("@card_status", vip.card_status),
                        P("@vip_name", vip.vip_name), P("@vip_zjm", vip.vip_zjm), P("@vip_tel", vip.vip_tel), P("@mobile", vip.mobile),
                        P("@vip_email", vip.vip_email), P("@branch_no", vip.branch_no), P("@oper_id", vip.oper_id), P("@oper_date", vip.oper_date),
                        P("@vip_start_date", vip.vip_start_date), P("@vip_end_date", vip.vip_end_date), P("@sav_start_date", vip.sav_start_date),
                        P("@sav_end_date", vip.sav_end_date), P("@modify_date", vip.modify_date), P("@modify_oper", vip.modify_oper),
                        P("@sale_id", vip.sale_id), P("@use_num", vip.use_num),
                    }));
            }
            // The method returns true when the batch reports a result above zero.
            return DBHelper.ExecuteSqlTran(statements) > 0;
        }

        public int Update(t_bd_supcust_info model)
        {
            // The method updates only the t_bd_supcust_info row and leaves the item rows
            // untouched.
            return DBHelper.ExecuteSqlTran(new[] { UpdateStatement(model) });
        }

        /// <summary>Saves the supplier and replaces its item rows with the grid's.</summary>
        public int Update(t_bd_supcust_info model, DataTable items)
        {
            // The head update comes first, followed by the item delete and inserts. ItemStatements
            // is an iterator and only runs when ToList enumerates it.
            return DBHelper.ExecuteSqlTran(new[] { UpdateStatement(model) }.Concat(ItemStatements(model, items)).ToList());
        }

        /// <summary>As Update(model, items), and the customer's member card follows its bind type and contact data.</summary>
        public int UpdateAndVipBindType(t_bd_supcust_info model, DataTable items)
        {
            // The list is materialised so the card update can be appended after the item
            // statements.
            var statements = new[] { UpdateStatement(model) }.Concat(ItemStatements(model, items)).ToList();
            // The card is found by vip_card_id, or by the customer number when none is set, and
            // receives the contact person, phone and mobile. When no such card exists, the UPDATE
            // matches nothing.
            statements.Add(new KeyValuePair<string, SqlParameter[]>("UPDATE t_rm_vip_info SET vip_name = @vip_name, vip_tel = @vip_tel, mobile = @mobile, modify_date = GETDATE()"
                + " WHERE card_id = @card_id", new[]
                {
                    P("@vip_name", model.sup_man), P("@vip_tel", model.sup_tel), P("@mobile", model.mobile),
                    P("@card_id", string.IsNullOrEmpty(model.vip_card_id) ? (model.supcust_no ?? "").Trim() : model.vip_card_id.Trim()),
                }));
            return DBHelper.ExecuteSqlTran(statements);
        }
    }
}
