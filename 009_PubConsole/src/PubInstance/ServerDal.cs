/*
 * Online data access against the head-office database. Every branch-scoped query adds
 * BranchFilter, which limits plans to those listed for @branch_no in the plan-branch table.
 * Besides the shared plan lookups, it counts a member's past purchases from the sales flow for
 * purchase limits, lists and decrements a member's coupon-plan balances, reads special-price
 * settings and checks gift-bag items. The coupon decrement has two forms: one returns the
 * statement for the caller to commit with the sale, and the other runs it inside a given
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PubConsole;

namespace PubInstance
{
    /// <summary>
    /// 联网时的总部数据库访问
    /// </summary>
    public class ServerDal : PromoteDal
    {
        public ServerDal(DBHelper db) : base(db) { }

        protected override string BranchFilter
        {
            // The leading ' and' lets this be appended straight after another condition, and every
            // query that uses it must bind @branch_no.
            get { return " and m.plan_no in (select plan_no from t_rm_plan_branch where branch_no=@branch_no)"; }
        }

        /// <summary>
        /// 与销售商品相关的方案；商品、类别、品牌以 | 分隔。select_flag 为 1 时含全场(A)方案；pluFlag 对应规则的 plu_flag
        /// </summary>
        public DataTable GetPromoteMaster(string items, string cls, string brands, string vipType, string branchNo, string pluFlag, int select_flag)
        {
            var dt = GetActivePlans(" and (r.plu_flag is null or r.plu_flag=@plu_flag)", branchNo, vipType,
                new Dictionary<string, object> { { "@plu_flag", pluFlag ?? "0" } });
            // items, cls and brands are '|' or ',' lists for the whole sale, so one call covers
            // all lines. Whole-store plans are included when select_flag is 1 or less.
            return KeepPlansFor(dt, Split(items), Split(cls), Split(brands), select_flag <= 1);
        }

        /// <summary>
        /// 会员在方案中已购买的次数；range 为 "1" 时只计当天
        /// </summary>
        public object CheckVipusetime(string cardId, string range, string planno, string item)
        {
            // Counts distinct sale flows with sell_way 'A', not quantities. A range of '1' starts
            // at today's date; any other value uses a fixed early start, so the whole history
            // counts.
            return Db.GetSingle("select count(distinct flow_no) from t_rm_saleflow where card_id=@card_id and plan_no=@plan_no and item_no=@item_no and sell_way='A' and oper_date>=@from",
                new Dictionary<string, object> { { "@card_id", cardId }, { "@plan_no", planno }, { "@item_no", item },
                    { "@from", range == "1" ? DateTime.Today.ToString("yyyy-MM-dd") : "1900-01-01" } });
        }

        /// <summary>
        /// 已售数量：1 会员累计，2 全部累计，3 会员当日，4 会员本周，5 会员本月，6 会员本次（当日单数），7 会员等级（同等级会员累计）
        /// </summary>
        public decimal GetSoldQty(string limitType, string plan_no, string card_id, string itemNo)
        {
            // The start date depends on limitType. Types without a case below keep this early
            // default and count the whole history.
            var from = new DateTime(1900, 1, 1);
            if (limitType == "3" || limitType == "6") from = DateTime.Today;
            // Goes back to Monday: (DayOfWeek + 6) % 7 is the number of days since Monday, so
            // Wednesday (3) gives 2 and Sunday (0) gives 6.
            if (limitType == "4") from = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            if (limitType == "5") from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var p = new Dictionary<string, object> { { "@plan_no", plan_no }, { "@item_no", itemNo }, { "@card_id", card_id ?? "" }, { "@from", from.ToString("yyyy-MM-dd") } };
            // Returns (sell_way 'B') are subtracted, so the sum is the net quantity; for example,
            // 5 sold and 2 returned gives 3.
            string sql = "select sum(case when sell_way='B' then -sale_qnty else sale_qnty end) from t_rm_saleflow where plan_no=@plan_no and item_no=@item_no and oper_date>=@from";
            // Type 6 replaces the query and counts today's distinct flows for the card instead of
            // quantities. Type 7 sums over all cards of the same card_type as card_id. Type 2 has
            // no card filter, and every other type is limited to this card.
            if (limitType == "6")
                sql = "select count(distinct flow_no) from t_rm_saleflow where plan_no=@plan_no and item_no=@item_no and oper_date>=@from and card_id=@card_id";
            else if (limitType == "7")
                sql += " and card_id in (select card_id from t_rm_vip_info where card_type=(select card_type from t_rm_vip_info where card_id=@card_id))";
            else if (limitType != "2")
                sql += " and card_id=@card_id";
            return SISString.TryDec(Db.GetSingle(sql, p));
        }

        /// <summary>
        /// 会员在方案确认后（byDay 时当日）的购买单数
        /// </summary>
        public object GetVipLimitCount(string planNo, string range_flag, string buy_item, DateTime planConfirmDate, string cardId, bool byDay)
        {
            // With byDay the count starts at today's midnight; otherwise it starts at the plan
            // confirm time, including its time of day.
            var p = new Dictionary<string, object> { { "@plan_no", planNo }, { "@card_id", cardId },
                { "@from", (byDay ? DateTime.Today : planConfirmDate).ToString("yyyy-MM-dd HH:mm:ss") }, { "@item", buy_item ?? "" } };
            string sql = "select count(distinct flow_no) from t_rm_saleflow where plan_no=@plan_no and card_id=@card_id and sell_way='A' and oper_date>=@from";
            // Only item-range ('I') plans are restricted to buy_item; other ranges count any
            // purchase made under the plan.
            if (range_flag == "I") sql += " and item_no=@item";
            return Db.GetSingle(sql, p);
        }

        public object GetPlanRuleValue(string planNo, string paramName)
        {
            // Matches rule_para exactly, not by prefix as the other rule lookups here do.
            return Db.GetSingle("select rule_val from t_rm_plan_detail where plan_no=@plan_no and rule_para=@para",
                new Dictionary<string, object> { { "@plan_no", planNo }, { "@para", paramName } });
        }

        public object GetEtGiveQty(string plan_no)
        {
            return Db.GetSingle("select et_give_qty from t_rm_plan_master where plan_no=@plan_no", new Dictionary<string, object> { { "@plan_no", plan_no } });
        }

        public DataTable GetPromoteFQ(string branchNo)
        {
            return GetPromoteFQRows(branchNo);
        }

        /// <summary>
        /// 会员可用的发券方案：券方案未用完（qty 大于 dec_qty），并含本单商品（cur_items 以 , 分隔，空为不限）
        /// </summary>
        public DataTable Get_sendfq_pos(string branch_no, string card_type, string cardId, string cur_items)
        {
            // The member's card_type is matched against vip_type, and plans with an empty vip_type
            // apply to every type.
            var p = new Dictionary<string, object> { { "@card_id", cardId }, { "@card_type", card_type ?? "" }, { "@branch_no", branch_no ?? "" }, { "@now", Now() } };
            string sql = "select f.card_id, f.plan_no, f.icb_type, f.icb_no, f.qty, f.dec_qty from t_rm_vip_fq f inner join t_rm_plan_master m on m.plan_no=f.plan_no"
                + " where f.card_id=@card_id and f.qty>f.dec_qty and m.begin_date<=@now and m.end_date>=@now and (m.vip_type is null or m.vip_type='' or m.vip_type=@card_type)" + BranchFilter;
            var items = Split(cur_items);
            // When items are given, coupon rows of type 'I' must name one of them, and rows of any
            // other icb_type always pass. With no items, the item condition is skipped.
            if (items.Length > 0) sql += " and (f.icb_type<>'I' or f.icb_no in (" + InList(items, "item", p) + "))";
            return Db.GetDataTable(sql, p);
        }

        public DataTable GetPlanOfFQ(string plans)
        {
            var p = new Dictionary<string, object>();
            return Db.GetDataTable("select m.plan_no, m.plan_name, d.row_id, d.rule_para, d.rule_val from t_rm_plan_master m inner join t_rm_plan_detail d on d.plan_no=m.plan_no"
                + " where m.plan_no in (" + InList(Split(plans), "plan", p) + ")", p);
        }

        /// <summary>
        /// Both overloads below share these parameter names and UpdateFqSql, so the two forms issue
        /// the same update.
        /// </summary>
        private static Dictionary<string, object> FqParams(string cardId, string planNo, string icb_type, string icb_no, decimal dec_qty)
        {
            return new Dictionary<string, object> { { "@card_id", cardId }, { "@plan_no", planNo }, { "@icb_type", icb_type }, { "@icb_no", icb_no }, { "@dec_qty", dec_qty } };
        }

        /// <summary>
        /// Adds to dec_qty instead of setting it, so running the statement twice deducts twice. A
        /// row is identified by card, plan, icb_type and icb_no.
        /// </summary>
        private const string UpdateFqSql = "update t_rm_vip_fq set dec_qty=dec_qty+@dec_qty where card_id=@card_id and plan_no=@plan_no and icb_type=@icb_type and icb_no=@icb_no";

        /// <summary>
        /// 扣减会员券方案的可用数量（返回语句，由调用方与单据一起提交）
        /// </summary>
        public PosSqlClass UpdateFQ_dec_qty(string cardId, string planNo, string icb_type, string icb_no, decimal dec_qty)
        {
            // Only builds the statement; nothing runs until the caller executes it together with
            // the sheet.
            return new PosSqlClass { Sql = UpdateFqSql, Params = FqParams(cardId, planNo, icb_type, icb_no, dec_qty) };
        }

        public int UpdateFQ_dec_qty(string cardId, string planNo, string icb_type, string icb_no, decimal dec_qty, IDbTransaction objTrans)
        {
            // Runs immediately inside objTrans, so it commits or rolls back with the rest of that
            // transaction.
            return Db.ExecuteSql(UpdateFqSql, FqParams(cardId, planNo, icb_type, icb_no, dec_qty), objTrans);
        }

        /// <summary>
        /// 特价(@)/水晶(9)/满减(p)/满送(m) 设置
        /// </summary>
        public DataTable GetPromSpecPrice(string promType, string branchNo, string vipType)
        {
            // Unlike the plan queries, this matches branch_no directly on the settings table and
            // does not use BranchFilter; prom_type selects the kind of setting.
            return Db.GetDataTable("select * from t_rm_spec_price where prom_type=@prom_type and branch_no=@branch_no and (vip_type is null or vip_type='' or vip_type=@vip_type)"
                + " and begin_date<=@now and end_date>=@now",
                new Dictionary<string, object> { { "@prom_type", promType }, { "@branch_no", branchNo ?? "" }, { "@vip_type", vipType ?? "" }, { "@now", Now() } });
        }

        public DataTable GetPromSpecPriceItems(string inSheetNos, string branchNo)
        {
            var p = new Dictionary<string, object>();
            // inSheetNos is split on '|' or ',' and each sheet number is bound separately.
            return Db.GetDataTable("select * from t_rm_spec_price_item where sheet_no in (" + InList(Split(inSheetNos), "sheet", p) + ")", p);
        }

        /// <summary>
        /// 满百赠 M（节日 VIP 包场）设置
        /// </summary>
        public DataTable GetVB(string branchNo, string vipType)
        {
            // The same lookup as GetPromSpecPrice, with prom_type 'VB'.
            return GetPromSpecPrice("VB", branchNo, vipType);
        }

        /// <summary>
        /// 礼包商品没有维护组成明细
        /// </summary>
        public bool GiftBagNoDetail(string item_no)
        {
            var p = new Dictionary<string, object> { { "@item_no", item_no } };
            // True only when combine_sta reads '6' and the item has no rows as comb_item_no in
            // t_bd_item_combsplit. The two queries share one parameter dictionary.
            return SISString.TryStr(Db.GetSingle("select combine_sta from t_bd_item_info where item_no=@item_no", p)) == "6"
                && SISString.TryInt(Db.GetSingle("select count(1) from t_bd_item_combsplit where comb_item_no=@item_no", p)) == 0;
        }
    }
}
