/*
 * Builds the back office's report queries and the sale and distribution reads used by the
 * commission and rebate runs. Each public method turns a page's condition dictionary into SQL text
 * through the private helpers Get, Cond, EndCond, GrantCond and ReachCond. Each helper appends an
 * " AND ..." fragment and adds the matching parameter to one shared list. The finished text and
 * its parameters go to PagingHelper.Fill for paged grids, or to DBHelper for tables, single values
 * and updates. Parameter names are taken from the list's current count, so all fragments of one
 * query must be built against the same list. The branch sale rank is written by one build step and
 * read back by the rank queries, and a distribution line drops out of the rebate query once
 * InsertRebateFlow records it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 报表查询: promotion, gift certificate, member, stock, branch sales rank, operator log and on-line reports, and the
    /// sale / distribution flows the commission (提成) and rebate (返利) runs read. Conditions come as the pages'
    /// dictionaries; every value goes in as a parameter.
    /// </summary>
    public class RptQueryBll
    {
        #region 条件

        /// <summary>
        /// Reads one condition by key and trims it. A null dictionary, a missing key or a null
        /// value all give "", which every helper below treats as "not set".
        /// </summary>
        private static string Get(Dictionary<string, string> conditions, string key)
        {
            string value;
            return conditions != null && conditions.TryGetValue(key, out value) && value != null ? value.Trim() : "";
        }

        /// <summary>Adds "AND column op @name" when the condition is set.</summary>
        private static string Cond(Dictionary<string, string> conditions, string key, string column, string op, List<SqlParameter> ps, string format = "{0}")
        {
            string value = Get(conditions, key);
            // An empty or whitespace-only value adds neither SQL nor a parameter, so an unset
            // condition never narrows the query.
            if (value == "") return "";
            // Naming by the list's count keeps names unique within one query. The first condition
            // that is set becomes @c0 and the next @c1, because skipped conditions add nothing to
            // the list.
            string name = "@c" + ps.Count;
            // format shapes the value before binding. "{0}%" turns "01" into "01%" for a prefix
            // LIKE, "%{0}%" makes a contains match, and the default binds the value as typed.
            ps.Add(BdSql.P(name, string.Format(format, value)));
            return " AND " + column + " " + op + " " + name;
        }

        /// <summary>An end date without a time covers its whole day.</summary>
        private static string EndCond(Dictionary<string, string> conditions, string key, string column, List<SqlParameter> ps)
        {
            string value = Get(conditions, key);
            if (value == "") return "";
            string name = "@c" + ps.Count;
            DateTime d;
            // Only a bare date is widened: at most 10 characters, parsing to midnight. A
            // yyyy-MM-dd value for day D becomes "column < D+1", so rows at any time on D are
            // kept. A value with a time part, or one that does not parse, is bound as typed with
            // "<=".
            if (DateTime.TryParse(value, out d) && d.TimeOfDay == TimeSpan.Zero && value.Length <= 10)
            {
                ps.Add(BdSql.P(name, d.AddDays(1)));
                return " AND " + column + " < " + name;
            }
            ps.Add(BdSql.P(name, value));
            return " AND " + column + " <= " + name;
        }

        /// <summary>The login's branch grant (DataGrantBranch, a quoted list) on the column.</summary>
        private static string GrantCond(Dictionary<string, string> conditions, string column, List<SqlParameter> ps)
        {
            // An empty grant adds no limit. Otherwise the grant is split by BdSql.Split and handed
            // to BdSql.In with the prefix "g" plus the current count and the shared list, and the
            // result is placed inside IN (...).
            string grant = Get(conditions, "DataGrantBranch");
            if (grant == "") return "";
            return " AND " + column + " IN (" + BdSql.In("g" + ps.Count + "_", BdSql.Split(grant), ps) + ")";
        }

        /// <summary>
        /// The branches a login reaches: head office all; a chain head (trade type 1) the branches under it; any other
        /// branch itself. <paramref name="branchNo"/>, when set, narrows further (a prefix).
        /// </summary>
        private static string ReachCond(Dictionary<string, string> conditions, string column, List<SqlParameter> ps)
        {
            // The optional branch_no condition is a prefix match (value + "%"). It is added before
            // the login rule, so both must hold together.
            string where = Cond(conditions, "branch_no", column, "LIKE", ps, "{0}%");
            string login = Get(conditions, "loginBranchNo");
            // An empty login or head office "0000" reaches every branch, so no further condition
            // is added.
            if (login != "" && login != "0000")
            {
                string name = "@c" + ps.Count;
                // In the chain-head case one parameter is used twice: the row's branch is the
                // login itself, or any branch whose branch_header is the login.
                ps.Add(BdSql.P(name, login));
                where += Get(conditions, "tradeType") == "1"
                    ? " AND (" + column + " = " + name + " OR " + column + " IN (SELECT branch_no FROM t_bd_branch_info WHERE branch_header = " + name + "))"
                    : " AND " + column + " = " + name;
            }
            return where;
        }

        #endregion

        #region 促销报表

        /// <summary>
        /// Shared FROM and WHERE of the promotion reports. Only sale lines carrying a non-empty
        /// plan_no count. The LEFT JOIN keeps a line whose plan row is missing, with a null plan
        /// name and rule.
        /// </summary>
        private const string PromoteFrom =
            " FROM t_rm_saleflow f JOIN t_bd_item_info i ON i.item_no = f.item_no LEFT JOIN t_rm_plan_master p ON p.plan_no = f.plan_no" +
            " WHERE ISNULL(f.plan_no, '') <> ''";

        private static string PromoteWhere(Dictionary<string, string> c, List<SqlParameter> ps)
        {
            // Branch and class are prefix matches. Plan, item, brand and main supplier are exact.
            return Cond(c, "beginDate", "f.oper_date", ">=", ps) + Cond(c, "endDate", "f.oper_date", "<=", ps)
                   + Cond(c, "planNo", "f.plan_no", "=", ps) + Cond(c, "branchNo", "f.branch_no", "LIKE", ps, "{0}%")
                   + Cond(c, "itemNo", "f.item_no", "=", ps) + Cond(c, "itemclsNo", "i.item_clsno", "LIKE", ps, "{0}%")
                   + Cond(c, "itemBrand", "i.item_brand", "=", ps) + Cond(c, "supcustNo", "i.main_supcust", "=", ps);
        }

        /// <summary>
        /// Returns (sell_way 'B') count negatively in every sum. Example: 2 sold with source_price
        /// 10 for sale_money 16 gives source_amt 20 and pref_amt 4. A null source_price falls back
        /// to sale_price. A null cost_price counts as 0, so profit then equals the sale money.
        /// </summary>
        private const string PromoteSums =
            "SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END) AS sale_qnty, " +
            "SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END) AS sale_amt, " +
            "SUM(CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END * f.sale_qnty * ISNULL(f.source_price, f.sale_price)) AS source_amt, " +
            "SUM(CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END * (f.sale_qnty * ISNULL(f.source_price, f.sale_price) - f.sale_money)) AS pref_amt, " +
            "SUM(CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END * (f.sale_money - f.sale_qnty * ISNULL(f.cost_price, 0))) AS profit_amt";

        /// <summary>
        /// groupBy is both selected and grouped, and only plan_no and groupBy are grouped, so plan
        /// fields come through MAX. extraColumns must start with a comma and hold only aggregates.
        /// order names output columns, without the f. or i. prefixes.
        /// </summary>
        private static void Promote(PagingBase page, Dictionary<string, string> c, string groupBy, string extraColumns, string order)
        {
            var ps = new List<SqlParameter>();
            // The parameter list is filled while PromoteWhere runs inside this expression, before
            // ps.ToArray is called.
            string sql = "SELECT f.plan_no, MAX(p.plan_name) AS plan_name, MAX(p.rule_no) AS rule_no, " + groupBy + extraColumns + ", " + PromoteSums +
                         PromoteFrom + PromoteWhere(c, ps) + " GROUP BY f.plan_no, " + groupBy;
            PagingHelper.Fill(page, sql, order, ps.ToArray());
        }

        /// <summary>促销销售 by plan and item.</summary>
        public void GetItemPromoteInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            // Item fields use MAX because they come from the item row joined on item_no, which is
            // itself grouped.
            Promote(page, conditions, "f.item_no", ", MAX(i.item_subno) AS item_subno, MAX(i.item_name) AS item_name, MAX(i.unit_no) AS unit_no, MAX(i.item_size) AS item_size", "plan_no, item_no");
        }

        /// <summary>促销销售 by plan and class.</summary>
        public void GetClsPromoteInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            Promote(page, conditions, "i.item_clsno", "", "plan_no, item_clsno");
        }

        /// <summary>促销销售 by plan and brand.</summary>
        public void GetBrandPromoteInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            Promote(page, conditions, "i.item_brand", "", "plan_no, item_brand");
        }

        /// <summary>促销销售 by plan and class and brand.</summary>
        public void GetClsBrandPromoteInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            // Grouping by two columns gives one row per plan, class and brand.
            Promote(page, conditions, "i.item_clsno, i.item_brand", "", "plan_no, item_clsno, item_brand");
        }

        /// <summary>促销销售 by plan.</summary>
        public void GetAllPromoteInfo(PagingBase page, Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // Grouped by plan_no only, with the plan's own begin and end dates added through MAX.
            string sql = "SELECT f.plan_no, MAX(p.plan_name) AS plan_name, MAX(p.rule_no) AS rule_no, MAX(p.begin_date) AS begin_date, " +
                         "MAX(p.end_date) AS end_date, " + PromoteSums + PromoteFrom + PromoteWhere(conditions, ps) + " GROUP BY f.plan_no";
            PagingHelper.Fill(page, sql, "plan_no", ps.ToArray());
        }

        /// <summary>促销销售明细: each promoted sale line.</summary>
        public void GetItemPromoteDetail(PagingBase page, Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // Not aggregated: one row per promoted sale line. pref_amt uses the same formula as
            // PromoteSums but without the return sign.
            string sql = "SELECT f.flow_no, f.flow_id, f.branch_no, f.plan_no, p.plan_name, f.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, " +
                         "i.item_clsno, i.item_brand, i.main_supcust, f.sell_way, f.source_price, f.sale_price, f.sale_qnty, f.sale_money, " +
                         "f.sale_qnty * ISNULL(f.source_price, f.sale_price) - f.sale_money AS pref_amt, f.card_no, f.oper_id, f.oper_date" +
                         PromoteFrom + PromoteWhere(conditions, ps);
            PagingHelper.Fill(page, sql, "oper_date", ps.ToArray());
        }

        /// <summary>
        /// 促销方案查询: the plans with their lines (row_IDNO), active in the period, by plan, rule, range, item, class or brand.
        /// </summary>
        public void GetPromotePlanQuery(PagingBase page, Dictionary<string, string> c)
        {
            var ps = new List<SqlParameter>();
            // A plan is kept when its span overlaps the period: it begins by the period's end and
            // ends on or after its start. Every detail line is a row, so a plan appears once per
            // line. A null stop_flag reads as '0'.
            string sql = "SELECT m.plan_no, m.plan_name, m.plan_memo, m.rule_no, r.rule_describe, m.range_flag, m.begin_date, m.end_date, m.week, " +
                         "m.vip_type, m.approve_flag, m.oper_man, m.oper_date, m.confirm_man, m.confirm_date, m.stop_date, m.stop_man, " +
                         "d.row_id AS row_IDNO, d.rule_para, d.rule_val, ISNULL(d.stop_flag, '0') AS stop_flag " +
                         "FROM t_rm_plan_master m JOIN t_rm_plan_detail d ON d.plan_no = m.plan_no " +
                         "LEFT JOIN t_rm_plan_rule r ON r.rule_no = m.rule_no AND r.range_flag = m.range_flag WHERE 1 = 1" +
                         Cond(c, "oper_date_end", "m.begin_date", "<=", ps) + Cond(c, "oper_date_start", "m.end_date", ">=", ps) +
                         Cond(c, "planNo", "m.plan_no", "=", ps) + Cond(c, "rule_no", "m.rule_no", "=", ps) + Cond(c, "range_flag", "m.range_flag", "=", ps);
            foreach (string key in new[] { "item_no", "cls_no", "brand_no" })
            {
                // Item and brand match rule_para with LIKE and no added wildcard, so they are
                // exact unless the value holds wildcards. Class is a prefix match.
                sql += Cond(c, key, "d.rule_para", "LIKE", ps, key == "cls_no" ? "{0}%" : "{0}");
            }
            PagingHelper.Fill(page, sql, "plan_no, row_IDNO", ps.ToArray());
        }

        /// <summary>Stops one line of a promotion plan.</summary>
        public int UpdatePromoteStop(string planNo, string rowId)
        {
            // Marks one detail line only; the master's stop fields are set by
            // UpdatePromoteStopMaster. SelectPromoteCount reports whether any line is still
            // running. Returns the rows changed, 0 when plan and row do not match.
            return DBHelper.ExecuteSql("UPDATE t_rm_plan_detail SET stop_flag = '1' WHERE plan_no = @plan_no AND row_id = @row_id",
                BdSql.P("@plan_no", planNo), BdSql.P("@row_id", rowId));
        }

        /// <summary>Lines of the plan still running.</summary>
        public int SelectPromoteCount(string planNo)
        {
            // A null stop_flag counts as running. Gives 0 when the plan has no lines or all of
            // them are stopped.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_rm_plan_detail WHERE plan_no = @plan_no AND ISNULL(stop_flag, '0') <> '1'",
                BdSql.P("@plan_no", planNo)));
        }

        /// <summary>Stops the whole plan now, by the operator.</summary>
        public int UpdatePromoteStopMaster(string planNo, string operId)
        {
            // Stamps stop_date with the local current time and the operator. The detail lines'
            // stop_flag is left as it is.
            return DBHelper.ExecuteSql("UPDATE t_rm_plan_master SET stop_date = @now, stop_man = @oper_id WHERE plan_no = @plan_no",
                BdSql.P("@now", DateTime.Now), BdSql.P("@oper_id", operId), BdSql.P("@plan_no", planNo));
        }

        /// <summary>礼券汇总: certificates made in the period by type and status, with count and money.</summary>
        public void GetGiftSum(PagingBase page, Dictionary<string, string> c)
        {
            var ps = new List<SqlParameter>();
            // One row per type, status and operator. giftcert_no_from and giftcert_no_to are the
            // lowest and highest numbers in the group, which need not form an unbroken run.
            string sql = "SELECT g.gift_type, g.status, g.oper_id, COUNT(*) AS gift_count, SUM(g.gift_money) AS gift_money, " +
                         "MIN(g.giftcert_no) AS giftcert_no_from, MAX(g.giftcert_no) AS giftcert_no_to FROM t_rm_gift_certificate g WHERE 1 = 1" +
                         Cond(c, "oper_date_start", "g.oper_date", ">=", ps) + EndCond(c, "oper_date_end", "g.oper_date", ps) +
                         Cond(c, "status", "g.status", "=", ps) + Cond(c, "oper_id", "g.oper_id", "=", ps) +
                         Cond(c, "giftcert_no", "g.giftcert_no", "LIKE", ps, "{0}%") + " GROUP BY g.gift_type, g.status, g.oper_id";
            PagingHelper.Fill(page, sql, "gift_type, status", ps.ToArray());
        }

        #endregion

        #region 会员、库存

        /// <summary>会员积分收支 (6521): each member's points earned (db_flag other than -1) and spent (-1) in the period, and what is left.</summary>
        public void GetVipScoreInOut(PagingBase page, Dictionary<string, string> c)
        {
            var ps = new List<SqlParameter>();
            // in_acc adds every entry whose db_flag is not -1, including null flags, since the
            // CASE tests only -1. remain_acc is the member's current balance (acc_num less
            // dec_num), not limited to the period; that is why both columns are in the GROUP BY.
            // Only members with at least one entry in the period appear.
            string sql = "SELECT v.card_id, v.card_no, v.vip_name, t.type_name AS card_type_name, v.branch_no, b.branch_name, "
                + "SUM(CASE WHEN a.db_flag = -1 THEN 0 ELSE a.acc_num END) AS in_acc, SUM(CASE WHEN a.db_flag = -1 THEN a.acc_num ELSE 0 END) AS out_acc, "
                + "ISNULL(v.acc_num, 0) - ISNULL(v.dec_num, 0) AS remain_acc FROM t_rm_vip_acclist a JOIN t_rm_vip_info v ON v.card_id = a.card_id "
                + "LEFT JOIN t_rm_vip_type t ON t.type_id = v.card_type LEFT JOIN t_bd_branch_info b ON b.branch_no = v.branch_no WHERE 1 = 1"
                + Cond(c, "branch_no", "v.branch_no", "LIKE", ps, "{0}%") + Cond(c, "beginDate", "a.ope_date", ">=", ps) + EndCond(c, "endDate", "a.ope_date", ps)
                + Cond(c, "card_id", "v.card_id", "LIKE", ps, "%{0}%") + Cond(c, "card_type", "v.card_type", "=", ps)
                + " GROUP BY v.card_id, v.card_no, v.vip_name, t.type_name, v.branch_no, b.branch_name, v.acc_num, v.dec_num";
            PagingHelper.Fill(page, sql, "card_id", ps.ToArray());
        }

        /// <summary>会员忠诚度分析 (6518): each member's visits (till sales), amount (returns less) and first and last visit in the period.</summary>
        public void GetVipLoyaltyAnalysis(PagingBase page, Dictionary<string, string> c)
        {
            var ps = new List<SqlParameter>();
            // consum_count counts distinct bills (flow_no), so a bill with several lines counts
            // once, and a return bill also counts as a visit. Only sale lines whose card_id
            // matches a member appear.
            string sql = "SELECT v.card_id, v.card_no, v.vip_name, t.type_name AS card_type_name, v.branch_no, b.branch_name, "
                + "COUNT(DISTINCT s.flow_no) AS consum_count, SUM(CASE WHEN s.sell_way = 'B' THEN -s.sale_money ELSE s.sale_money END) AS consum_amt, "
                + "MIN(s.oper_date) AS first_date, MAX(s.oper_date) AS last_date FROM t_rm_saleflow s JOIN t_rm_vip_info v ON v.card_id = s.card_id "
                + "LEFT JOIN t_rm_vip_type t ON t.type_id = v.card_type LEFT JOIN t_bd_branch_info b ON b.branch_no = v.branch_no WHERE 1 = 1"
                + Cond(c, "branch_no", "s.branch_no", "LIKE", ps, "{0}%") + Cond(c, "beginDate", "s.oper_date", ">=", ps) + EndCond(c, "endDate", "s.oper_date", ps)
                + Cond(c, "card_id", "v.card_id", "LIKE", ps, "%{0}%") + Cond(c, "card_type", "v.card_type", "=", ps)
                + " GROUP BY v.card_id, v.card_no, v.vip_name, t.type_name, v.branch_no, b.branch_name";
            // Most frequent visitors come first.
            PagingHelper.Fill(page, sql, "consum_count DESC", ps.ToArray());
        }

        /// <summary>
        /// 会员资料查询. Members are limited to the login's branch unless it is head office; with member management by area
        /// ("1") an area operator sees the members of the branches of its area.
        /// </summary>
        public void GetVipInfoQuery(PagingBase page, Dictionary<string, string> c, string loginBranchNo, string vipManageByArea, bool isAreaOper, string branchAreaNo)
        {
            var ps = new List<SqlParameter>();
            string sql = "SELECT v.card_id, v.card_no, v.card_type, t.type_name AS card_type_name, v.vip_name, v.vip_sex, v.vip_tel, v.mobile, v.birthday, " +
                         "v.vip_start_date, v.vip_end_date, v.card_status, v.acc_num, dbo.fn_get_residual_amt(v.residual_amt) AS residual_amt, v.consum_amt, v.consum_count, v.branch_no, " +
                         "b.branch_name, v.oper_id, v.oper_date, v.memo FROM t_rm_vip_info v LEFT JOIN t_rm_vip_type t ON t.type_id = v.card_type " +
                         "LEFT JOIN t_bd_branch_info b ON b.branch_no = v.branch_no WHERE 1 = 1" +
                         Cond(c, "branch_no", "v.branch_no", "LIKE", ps, "{0}%") + Cond(c, "beginDate", "v.oper_date", ">=", ps) +
                         EndCond(c, "endDate", "v.oper_date", ps) + Cond(c, "card_id", "v.card_id", "LIKE", ps, "%{0}%") +
                         Cond(c, "card_type", "v.card_type", "=", ps) + Cond(c, "card_no", "v.card_no", "LIKE", ps, "%{0}%") +
                         Cond(c, "mobile", "v.mobile", "LIKE", ps, "%{0}%");
            // An empty login or head office "0000" sees all members.
            if (!string.IsNullOrEmpty(loginBranchNo) && loginBranchNo != "0000")
            {
                // The area rule needs all three: the setting "1", an area operator and a non-empty
                // area. Otherwise the login sees only its own branch's members.
                if (vipManageByArea == "1" && isAreaOper && !string.IsNullOrEmpty(branchAreaNo))
                {
                    sql += " AND v.branch_no IN (SELECT branch_no FROM t_bd_branch_info WHERE branch_clsno LIKE @area)";
                    // The area number is a prefix of the branch's branch_clsno.
                    ps.Add(BdSql.P("@area", branchAreaNo + "%"));
                }
                else
                {
                    sql += " AND v.branch_no = @login";
                    ps.Add(BdSql.P("@login", loginBranchNo));
                }
            }
            PagingHelper.Fill(page, sql, "card_id", ps.ToArray());
        }

        private static string StockItemWhere(Dictionary<string, string> c, List<SqlParameter> ps)
        {
            string where = Cond(c, "branch_no", "s.branch_no", "LIKE", ps, "{0}%") + Cond(c, "item_no", "i.item_no", "=", ps)
                           + Cond(c, "item_clsno", "i.item_clsno", "LIKE", ps, "{0}%") + Cond(c, "item_subno", "i.item_subno", "LIKE", ps, "%{0}%")
                           + Cond(c, "item_brand", "i.item_brand", "=", ps) + Cond(c, "sup_no", "i.main_supcust", "=", ps)
                           + Cond(c, "branch_area", "b.branch_clsno", "LIKE", ps, "{0}%");
            string login = Get(c, "login_branch_no");
            // Uses the keys login_branch_no and trade_type, not ReachCond's. A chain head
            // (trade_type "1") sees its own stock and that of branches whose branch_header is
            // itself; any other login sees only its own branch.
            if (login != "" && login != "0000")
            {
                ps.Add(BdSql.P("@login", login));
                where += Get(c, "trade_type") == "1"
                    ? " AND (s.branch_no = @login OR b.branch_header = @login)"
                    : " AND s.branch_no = @login";
            }
            return where;
        }

        /// <summary>门店库存分布: one line per item and branch with its stock (库存数量), 进价 and 零售价.</summary>
        public DataTable GetBranchStock(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // The Chinese aliases become the column names of the returned table.
            string sql = "SELECT i.item_no AS 货号, i.item_subno AS 自编码, i.item_name AS 品名, i.item_size AS 规格, i.unit_no AS 单位, " +
                         "i.price AS 进价, i.sale_price AS 零售价, s.branch_no AS 门店编码, b.branch_name AS 门店名称, s.stock_qty AS 库存数量 " +
                         "FROM t_im_branch_stock s JOIN t_bd_item_info i ON i.item_no = s.item_no " +
                         "LEFT JOIN t_bd_branch_info b ON b.branch_no = s.branch_no WHERE 1 = 1" + StockItemWhere(conditions, ps) +
                         " ORDER BY i.item_no, s.branch_no";
            // Not paged: every matching item and branch pair, ordered by item then branch.
            return DBHelper.GetData(sql, ps.ToArray());
        }

        /// <summary>商品分布库存 (含销售): the stock per item and branch with the quantity sold between start_time and end_time.</summary>
        public DataTable GetBranchStockSale(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // The sale period is built first, so its parameters get the lower numbers. The stock
            // filters then continue on the same list, and each fragment appears once in the text.
            string saleWhere = Cond(conditions, "start_time", "oper_date", ">=", ps) + EndCond(conditions, "end_time", "oper_date", ps);
            // The subquery nets returns per branch and item. The LEFT JOIN and ISNULL give 0 for
            // stock with no sale in the period. Sales of an item with no stock row do not show.
            // 含税进价 reads purchase_tax as a percentage.
            string sql = "SELECT i.item_no AS 货号, i.item_subno AS 自编码, i.item_name AS 品名, i.item_size AS 规格, i.unit_no AS 单位, " +
                         "i.price * (1 + ISNULL(i.purchase_tax, 0) / 100) AS 含税进价, i.sale_price AS 零售价, s.branch_no AS 门店编码, " +
                         "b.branch_name AS 门店名称, s.stock_qty AS 库存数量, ISNULL(f.sale_qnty, 0) AS 销售数量 " +
                         "FROM t_im_branch_stock s JOIN t_bd_item_info i ON i.item_no = s.item_no " +
                         "LEFT JOIN t_bd_branch_info b ON b.branch_no = s.branch_no " +
                         "LEFT JOIN (SELECT branch_no, item_no, SUM(CASE WHEN sell_way = 'B' THEN -sale_qnty ELSE sale_qnty END) AS sale_qnty " +
                         "FROM t_rm_saleflow WHERE 1 = 1" + saleWhere + " GROUP BY branch_no, item_no) f ON f.branch_no = s.branch_no AND f.item_no = s.item_no " +
                         "WHERE 1 = 1" + StockItemWhere(conditions, ps) + " ORDER BY i.item_no, s.branch_no";
            return DBHelper.GetData(sql, ps.ToArray());
        }

        #endregion

        #region 门店销售排名

        /// <summary>
        /// Builds the month's (yyyy-MM) 门店销售排名 from the sale flows: per branch quantity, amount, gross profit, bills,
        /// average bill, sale per area, and the change against the month before (环比) and the same month a year before (同比).
        /// Replaces an earlier build of that month; returns the branches written.
        /// </summary>
        public int CreateBranchSaleRank(string month)
        {
            // month must be exactly yyyy-MM after trimming. Otherwise ParseExact throws before
            // anything is read or deleted.
            DateTime from = DateTime.ParseExact(month.Trim(), "yyyy-MM", null);
            DataTable now = MonthSales(from);
            // The month before and the same month a year before become branch-to-amount maps. A
            // branch missing from either gets a rate of 0 through Rate.
            Dictionary<string, decimal> before = MonthSales(from.AddMonths(-1)).Rows.Cast<DataRow>()
                .ToDictionary(r => r["branch_no"].ToString().Trim(), r => Convert.ToDecimal(r["sale_amt"]));
            Dictionary<string, decimal> lastYear = MonthSales(from.AddYears(-1)).Rows.Cast<DataRow>()
                .ToDictionary(r => r["branch_no"].ToString().Trim(), r => Convert.ToDecimal(r["sale_amt"]));
            // Days in the month feed day_qty. Example: 40 bills in a 30-day month give 1.33.
            int days = DateTime.DaysInMonth(from.Year, from.Month);
            // The DELETE goes first in the list, so a rebuild replaces the month's rows instead of
            // adding a second set.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_rpt_branch_sale_rank WHERE query_month = @m", new[] { BdSql.P("@m", month.Trim()) })
            };
            // One timestamp is shared by every row of the build; GetBranchSaleRankDate reads it
            // back.
            DateTime created = DateTime.Now;
            foreach (DataRow r in now.Rows)
            {
                string branch = r["branch_no"].ToString().Trim();
                decimal qty = Convert.ToDecimal(r["sale_qty"]), amt = Convert.ToDecimal(r["sale_amt"]), profit = Convert.ToDecimal(r["profit_amt"]);
                // A branch with no area (null) gets 0, which makes sale_area_amt 0 instead of
                // dividing by it.
                decimal bills = Convert.ToDecimal(r["bill_count"]), area = r["area"] == DBNull.Value ? 0 : Convert.ToDecimal(r["area"]);
                // Example: amount 1200, profit 300, 40 bills, quantity 600, area 100. That gives
                // avg_rate 0.25, ao_amt 30, avg_sale_price 2 and sale_area_amt 12. The profit is
                // written to both avg_profit_amt and profitamt.
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_rpt_branch_sale_rank (query_month, branch_no, sale_qty, sale_amt, avg_profit_amt, profitamt, avg_rate, bill_count, ao_amt, " +
                    "day_qty, avg_sale_price, sale_area_amt, thismonth_rat, samemonth_rat, create_date) VALUES (@m, @branch_no, @sale_qty, @sale_amt, @profit, " +
                    "@profit, @avg_rate, @bills, @ao_amt, @day_qty, @avg_price, @area_amt, @this_rat, @same_rat, @created)",
                    new[]
                    {
                        BdSql.P("@m", month.Trim()), BdSql.P("@branch_no", branch), BdSql.P("@sale_qty", qty), BdSql.P("@sale_amt", amt),
                        BdSql.P("@profit", profit), BdSql.P("@avg_rate", amt == 0 ? 0 : Math.Round(profit / amt, 4)), BdSql.P("@bills", bills),
                        BdSql.P("@ao_amt", bills == 0 ? 0 : Math.Round(amt / bills, 2)), BdSql.P("@day_qty", Math.Round(bills / days, 2)),
                        BdSql.P("@avg_price", qty == 0 ? 0 : Math.Round(amt / qty, 2)), BdSql.P("@area_amt", area == 0 ? 0 : Math.Round(amt / area, 2)),
                        BdSql.P("@this_rat", Rate(amt, before, branch)), BdSql.P("@same_rat", Rate(amt, lastYear, branch)), BdSql.P("@created", created)
                    }));
            }
            // The DELETE and all INSERTs go to ExecuteSqlTran in one call. A month with no sales
            // runs only the DELETE.
            DBHelper.ExecuteSqlTran(statements);
            // Returns the number of branches with sales in the month, 0 when there are none.
            return now.Rows.Count;
        }

        /// <summary>
        /// Change against another month's amount. Example: 1200 against 1000 gives 0.2. A branch
        /// that is absent, or had 0 there, gives 0 rather than a division by zero.
        /// </summary>
        private static decimal Rate(decimal amt, Dictionary<string, decimal> other, string branch)
        {
            decimal was;
            return other.TryGetValue(branch, out was) && was != 0 ? Math.Round((amt - was) / was, 4) : 0;
        }

        /// <summary>
        /// Covers the half-open month from the first day up to the first day of the next month.
        /// Amounts are net of returns, and profit counts a null cost as 0, as in PromoteSums.
        /// </summary>
        private static DataTable MonthSales(DateTime from)
        {
            return DBHelper.GetData(
                "SELECT f.branch_no, MAX(b.area) AS area, SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END) AS sale_qty, " +
                "SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END) AS sale_amt, " +
                "SUM(CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END * (f.sale_money - f.sale_qnty * ISNULL(f.cost_price, 0))) AS profit_amt, " +
                "COUNT(DISTINCT f.flow_no) AS bill_count FROM t_rm_saleflow f LEFT JOIN t_bd_branch_info b ON b.branch_no = f.branch_no " +
                "WHERE f.oper_date >= @from AND f.oper_date < @to GROUP BY f.branch_no",
                BdSql.P("@from", from), BdSql.P("@to", from.AddMonths(1)));
        }

        private static string RankWhere(Dictionary<string, string> c, List<SqlParameter> ps)
        {
            // Month and sub_branch_no are exact. branch_no and branch area (branch_clsno) are
            // prefix matches, and the login's grant is added last.
            return Cond(c, "operdate", "r.query_month", "=", ps) + Cond(c, "branch_no", "r.branch_no", "LIKE", ps, "{0}%")
                   + Cond(c, "sub_branch_no", "r.branch_no", "=", ps) + Cond(c, "branch_area", "b.branch_clsno", "LIKE", ps, "{0}%")
                   + GrantCond(c, "r.branch_no", ps);
        }

        /// <summary>When the rank of the asked month was last built ("" when never).</summary>
        public string GetBranchSaleRankDate(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // Only the month condition is applied. The result is the latest create_date among that
            // month's rows.
            object value = DBHelper.GetSingle("SELECT MAX(r.create_date) FROM t_rpt_branch_sale_rank r LEFT JOIN t_bd_branch_info b ON b.branch_no = r.branch_no " +
                                              "WHERE 1 = 1" + Cond(conditions, "operdate", "r.query_month", "=", ps), ps.ToArray());
            // Formatted down to seconds. A null from GetSingle gives "".
            return value == null ? "" : Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>The month's branches ranked by sale amount (rank_no).</summary>
        public void RptBranchSaleRank(PagingBase page, Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // rank_no is 1 plus the number of branches in the same month with a strictly higher
            // sale_amt. With two above, a branch ranks 3. Tied branches share a rank and the next
            // rank is skipped. The count runs over all branches of the month, not only the
            // filtered ones.
            string sql = "SELECT r.query_month, r.branch_no, b.branch_name, r.sale_qty, r.sale_amt, r.avg_profit_amt, r.avg_rate, r.bill_count, r.ao_amt, " +
                         "r.day_qty, r.avg_sale_price, r.sale_area_amt, r.thismonth_rat, r.samemonth_rat, " +
                         "(SELECT COUNT(*) FROM t_rpt_branch_sale_rank x WHERE x.query_month = r.query_month AND x.sale_amt > r.sale_amt) + 1 AS rank_no " +
                         "FROM t_rpt_branch_sale_rank r LEFT JOIN t_bd_branch_info b ON b.branch_no = r.branch_no WHERE 1 = 1" + RankWhere(conditions, ps);
            PagingHelper.Fill(page, sql, "rank_no", ps.ToArray());
        }

        /// <summary>
        /// One branch's month: table 0 its figures, table 1 its rank among all branches in each figure (rank_type,
        /// rownum) for the radar chart.
        /// </summary>
        public DataSet RptBranchSaleRank_Sub(string branchNo, string month)
        {
            var ds = new DataSet();
            // The first row found is the one ranked below.
            DataTable info = DBHelper.GetData(
                "SELECT r.*, b.branch_name FROM t_rpt_branch_sale_rank r LEFT JOIN t_bd_branch_info b ON b.branch_no = r.branch_no " +
                "WHERE r.query_month = @m AND r.branch_no = @b", BdSql.P("@m", month), BdSql.P("@b", branchNo));
            info.TableName = "info";
            ds.Tables.Add(info);
            var ranks = new DataTable("rank");
            ranks.Columns.Add("rank_type", typeof(string));
            ranks.Columns.Add("rownum", typeof(int));
            // When the branch has no row for the month, the rank table is returned empty.
            if (info.Rows.Count > 0)
            {
                // Maps each column to its chart label. A column name enters the SQL text only from
                // this fixed list; the compared value is a parameter.
                var figures = new[]
                {
                    new[] { "sale_amt", "销售额" }, new[] { "avg_profit_amt", "毛利额" }, new[] { "ao_amt", "客单价" },
                    new[] { "day_qty", "日均客流" }, new[] { "sale_area_amt", "坪效" }, new[] { "thismonth_rat", "环比" }
                };
                foreach (string[] f in figures)
                {
                    // Uses the same rule as rank_no: 1 plus the branches above. When the branch's
                    // value is null the comparison matches no row, so its rank is 1.
                    object n = DBHelper.GetSingle("SELECT COUNT(*) FROM t_rpt_branch_sale_rank WHERE query_month = @m AND " + f[0] + " > @v",
                        BdSql.P("@m", month), BdSql.P("@v", info.Rows[0][f[0]]));
                    ranks.Rows.Add(f[1], Convert.ToInt32(n) + 1);
                }
            }
            ds.Tables.Add(ranks);
            return ds;
        }

        /// <summary>The branch's 10 best items of the month: by sale amount ("1") or by gross profit ("2").</summary>
        public void RptItemSaleRankTop10(PagingBase page, string rankType, Dictionary<string, string> c)
        {
            var ps = new List<SqlParameter>();
            DateTime from;
            // A missing operdate, or one not exactly yyyy-MM, falls back to the first day of the
            // current month.
            if (!DateTime.TryParseExact(Get(c, "operdate"), "yyyy-MM", null, System.Globalization.DateTimeStyles.None, out from))
            {
                from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            // @from and @to are added before Cond, so the branch condition is named @c2.
            ps.Add(BdSql.P("@from", from));
            ps.Add(BdSql.P("@to", from.AddMonths(1)));
            // rankType "2" ranks by gross profit; any other value ranks by amount.
            string order = rankType == "2" ? "avg_profit_amt DESC" : "sale_amt DESC";
            // OFFSET/FETCH needs the ORDER BY. It cuts the list to 10 items inside the query,
            // before paging.
            string sql = "SELECT f.item_no, MAX(i.item_name) AS item_name, MAX(i.item_subno) AS item_subno, " +
                         "SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_qnty ELSE f.sale_qnty END) AS sale_qty, " +
                         "SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END) AS sale_amt, " +
                         "SUM(CASE WHEN f.sell_way = 'B' THEN -1 ELSE 1 END * (f.sale_money - f.sale_qnty * ISNULL(f.cost_price, 0))) AS avg_profit_amt " +
                         "FROM t_rm_saleflow f JOIN t_bd_item_info i ON i.item_no = f.item_no " +
                         "WHERE f.oper_date >= @from AND f.oper_date < @to" + Cond(c, "sub_branch_no", "f.branch_no", "=", ps) +
                         " GROUP BY f.item_no ORDER BY " + order + " OFFSET 0 ROWS FETCH NEXT 10 ROWS ONLY";
            // The top-10 query is wrapped as a derived table so PagingHelper.Fill pages over those
            // rows with the same order. order uses output column names, which exist outside the
            // wrapper.
            PagingHelper.Fill(page, "SELECT * FROM (" + sql + ") top10", order, ps.ToArray());
        }

        #endregion

        #region 操作员

        /// <summary>操作日志, limited to the login's granted branches.</summary>
        public PagingBase GetOperLog(RptQuery model, PagingBase page, Dictionary<string, string> conditions)
        {
            // A null model field becomes "%", which matches every row, including rows whose column
            // is null (ISNULL makes it ''). A set value is the LIKE pattern as given, so it
            // matches exactly unless it contains wildcards.
            var ps = new List<SqlParameter>
            {
                BdSql.P("@oper_id", model.OperId ?? "%"), BdSql.P("@branch_no", model.BranchNo ?? "%"),
                BdSql.P("@trans_no", model.TranNo ?? "%"), BdSql.P("@description", model.Description ?? "%")
            };
            string sql = "SELECT l.flow_id, l.oper_date, l.oper_id, o.oper_name, l.computer_name, l.trans_no, l.branch_no, b.branch_name, " +
                         "l.description, l.memo, l.modify_type, l.modify_values, l.table_name FROM t_sys_operator_log l " +
                         "LEFT JOIN t_sys_operator o ON o.oper_id = l.oper_id LEFT JOIN t_bd_branch_info b ON b.branch_no = l.branch_no " +
                         "WHERE ISNULL(l.oper_id, '') LIKE @oper_id AND ISNULL(l.branch_no, '') LIKE @branch_no " +
                         "AND ISNULL(l.trans_no, '') LIKE @trans_no AND ISNULL(l.description, '') LIKE @description";
            // Both bounds are inclusive and taken as given, without EndCond's whole-day widening.
            if (model.BeginDate.HasValue)
            {
                sql += " AND l.oper_date >= @begin";
                ps.Add(BdSql.P("@begin", model.BeginDate.Value));
            }
            if (model.EndDate.HasValue)
            {
                sql += " AND l.oper_date <= @end";
                ps.Add(BdSql.P("@end", model.EndDate.Value));
            }
            // The grant's parameters are appended after the fixed ones in the same list.
            sql += GrantCond(conditions, "l.branch_no", ps);
            PagingHelper.Fill(page, sql, "flow_id", ps.ToArray());
            // Returns the same page object that was filled.
            return page;
        }

        /// <summary>
        /// The operators logged in (t_sys_connection) whose last activity lies before <paramref name="to"/>; conn_key is the
        /// "oper_guid TAB branch_no TAB oper_id" the page hands back to <see cref="ForceLogout"/>.
        /// </summary>
        public PagingBase GetOperOnLine(t_sys_connection model, PagingBase page, DateTime from, DateTime to)
        {
            // An empty IP becomes "%" and matches all connections.
            var ps = new List<SqlParameter> { BdSql.P("@ip", string.IsNullOrEmpty(model.IpAddr) ? "%" : model.IpAddr), BdSql.P("@to", to) };
            // conn_key joins guid, branch and operator with tab characters (CHAR(9)); ForceLogout
            // splits on that tab. A connection with a null login_time is taken as @to, so it
            // passes the time filter.
            string sql = "SELECT c.flow_id, c.oper_guid, c.oper_id, o.oper_name, c.branch_no, b.branch_name, c.ip_addr, c.login_time, c.last_time, " +
                         "c.oper_guid + CHAR(9) + c.branch_no + CHAR(9) + c.oper_id AS conn_key FROM t_sys_connection c " +
                         "LEFT JOIN t_sys_operator o ON o.oper_id = c.oper_id LEFT JOIN t_bd_branch_info b ON b.branch_no = c.branch_no " +
                         "WHERE ISNULL(c.ip_addr, '') LIKE @ip AND ISNULL(c.login_time, @to) <= @to";
            if (!string.IsNullOrEmpty(model.OperId))
            {
                sql += " AND c.oper_id = @oper_id";
                ps.Add(BdSql.P("@oper_id", model.OperId));
            }
            PagingHelper.Fill(page, sql, "login_time", ps.ToArray());
            return page;
        }

        /// <summary>
        /// 踢出: ends the login <paramref name="forceInfo"/> ("oper_guid TAB branch_no TAB oper_id"); an operator cannot end
        /// its own login (<paramref name="operGuid"/>).
        /// </summary>
        public bool ForceLogout(string operGuid, string forceInfo, ref string message)
        {
            // Only the guid part of the key is used. A null or empty forceInfo gives "" and the
            // first message.
            string guid = (forceInfo ?? "").Split((char)9)[0].Trim();
            if (guid == "")
            {
                message = "请选择要踢出的账号";
                return false;
            }
            // Both guids are trimmed before the comparison that blocks ending one's own login.
            if (guid == (operGuid ?? "").Trim())
            {
                message = "不能踢出当前账号";
                return false;
            }
            // No row deleted means the login had already ended.
            if (DBHelper.ExecuteSql("DELETE FROM t_sys_connection WHERE oper_guid = @guid", BdSql.P("@guid", guid)) == 0)
            {
                message = "该账号已不在线";
                return false;
            }
            // On success the message is cleared and true is returned.
            message = "";
            return true;
        }

        #endregion

        #region 提成与返利

        private static string FlowWhere(Dictionary<string, string> c, string alias, List<SqlParameter> ps)
        {
            // alias is the table alias of the flow being read: date bounds on its oper_date, then
            // ReachCond on its branch_no.
            return Cond(c, "oper_date_start", alias + ".oper_date", ">=", ps) + EndCond(c, "oper_date_end", alias + ".oper_date", ps)
                   + ReachCond(c, alias + ".branch_no", ps);
        }

        /// <summary>The branches with sale flows in the period (提成计算).</summary>
        public DataTable GetSaleFlowBranch(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // One row per branch that has at least one sale line in reach and period, in branch
            // order.
            return DBHelper.GetData("SELECT DISTINCT f.branch_no FROM t_rm_saleflow f WHERE 1 = 1" + FlowWhere(conditions, "f", ps) + " ORDER BY f.branch_no", ps.ToArray());
        }

        /// <summary>Sale flow lines in the period.</summary>
        public int GetSaleFlowCount(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // Counts lines, not bills, with the same filter as GetSaleFlowBranch.
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_rm_saleflow f WHERE 1 = 1" + FlowWhere(conditions, "f", ps), ps.ToArray()));
        }

        /// <summary>
        /// Only approved (approve_flag '1') DO sheets count. A line already in t_fm_rebate_flow
        /// under the same sheet_no, with flow_id equal to its row_id, is left out, so each line is
        /// rebated once.
        /// </summary>
        private const string DcmFrom =
            " FROM t_im_sheet_master m JOIN t_im_sheet_detail d ON d.sheet_no = m.sheet_no JOIN t_bd_item_info i ON i.item_no = d.item_no" +
            " WHERE m.trans_no = 'DO' AND m.approve_flag = '1'" +
            " AND NOT EXISTS (SELECT 1 FROM t_fm_rebate_flow r WHERE r.sheet_no = d.sheet_no AND r.flow_id = d.row_id)";

        private static string DcmWhere(Dictionary<string, string> c, List<SqlParameter> ps)
        {
            // branch_no matches the receiving branch (d_branch_no) exactly. The end date uses
            // EndCond's whole-day rule.
            return Cond(c, "oper_date_start", "m.oper_date", ">=", ps) + EndCond(c, "oper_date_end", "m.oper_date", ps)
                   + Cond(c, "branch_no", "m.d_branch_no", "=", ps);
        }

        /// <summary>
        /// 配送返利: the approved 配送出库 (DO) lines to the branch in the period not yet rebated (flow_id = the line's row_id),
        /// with the item's brand and class.
        /// </summary>
        public DataTable GetDcmFlowBranch(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            // sheet_amt is the whole sheet's amount, repeated on every line; sub_amt is the line's
            // own amount.
            return DBHelper.GetData("SELECT d.row_id AS flow_id, d.sheet_no, d.item_no, i.item_brand, i.item_clsno, m.sheet_amt, d.sub_amt, m.oper_date" +
                                    DcmFrom + DcmWhere(conditions, ps) + " ORDER BY d.sheet_no, d.row_id", ps.ToArray());
        }

        /// <summary>
        /// Counts the lines GetDcmFlowBranch would return, through the same FROM and WHERE.
        /// </summary>
        public int GetDcmFlowCount(Dictionary<string, string> conditions)
        {
            var ps = new List<SqlParameter>();
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*)" + DcmFrom + DcmWhere(conditions, ps), ps.ToArray()));
        }

        /// <summary>
        /// The rebate rates of the branch's approved, current 返利方案 (t_fm_rebate_master/detail): type_no 1 item, 2 class, 3 brand.
        /// </summary>
        public DataTable GetRebateDetail(string branchNo)
        {
            // A sheet is current when begin_date is null or not after now, and end_date is null or
            // not before today's midnight, so a sheet ending today applies all day. Rows are
            // sorted by sheet, then type_no.
            return DBHelper.GetData(
                "SELECT d.sheet_no, d.type_no, d.item_no, d.rebate_rate FROM t_fm_rebate_master m JOIN t_fm_rebate_detail d ON d.sheet_no = m.sheet_no " +
                "WHERE m.branch_no = @branch_no AND m.approve_flag = '1' AND (m.begin_date IS NULL OR m.begin_date <= @now) " +
                "AND (m.end_date IS NULL OR m.end_date >= @today) ORDER BY d.sheet_no, d.type_no",
                BdSql.P("@branch_no", branchNo), BdSql.P("@now", DateTime.Now), BdSql.P("@today", DateTime.Today));
        }

        /// <summary>Records one rebated distribution line.</summary>
        public int InsertRebateFlow(string branchNo, decimal flowId, string sheetNo, string itemNo, decimal sheetAmt, int rebateRate,
            decimal rebateAmt, string rebateSheetNo, string typeNo, string operDate)
        {
            // The sheet_no and flow_id written here are what DcmFrom's NOT EXISTS tests, so once
            // inserted the line drops out of GetDcmFlowBranch and GetDcmFlowCount. An empty
            // operDate is passed as null, and create_date is the local current time.
            return DBHelper.ExecuteSql(
                "INSERT INTO t_fm_rebate_flow (branch_no, flow_id, sheet_no, item_no, sheet_amt, rebate_rate, rebate_amt, rebate_sheet_no, type_no, oper_date, create_date) " +
                "VALUES (@branch_no, @flow_id, @sheet_no, @item_no, @sheet_amt, @rate, @amt, @rebate_sheet_no, @type_no, @oper_date, @now)",
                BdSql.P("@branch_no", branchNo), BdSql.P("@flow_id", flowId), BdSql.P("@sheet_no", sheetNo), BdSql.P("@item_no", itemNo),
                BdSql.P("@sheet_amt", sheetAmt), BdSql.P("@rate", rebateRate), BdSql.P("@amt", rebateAmt), BdSql.P("@rebate_sheet_no", rebateSheetNo),
                BdSql.P("@type_no", typeNo), BdSql.P("@oper_date", string.IsNullOrEmpty(operDate) ? (object)null : operDate), BdSql.P("@now", DateTime.Now));
        }

        #endregion
    }
}
