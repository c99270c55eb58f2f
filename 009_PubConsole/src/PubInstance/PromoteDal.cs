/*
 * Shared promotion queries for both the head-office and the local database. Subclasses supply only
 * BranchFilter, which is pasted into several WHERE clauses and relies on a bound @branch_no. Plan
 * lookups follow one path: GetActivePlans loads approved, in-date rule rows for a member type and
 * drops those not valid on today's weekday, then KeepPlansFor trims the table to plans that touch
 * given items, classes or brands. The other methods fetch rule, gift or member-day rows by plan
 * number, building IN lists through InList so that every value is bound as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PubConsole;

namespace PubInstance
{
    /// <summary>
    /// 促销数据访问（服务器库与本地库共用的查询）。
    /// 方案头 t_rm_plan_master，规则参数 t_rm_plan_detail(plan_no,row_id,rule_para,rule_val)，
    /// 规则说明 t_rm_plan_rule；服务器库另有方案门店 t_rm_plan_branch，本地库只存本门店的方案。
    /// </summary>
    public abstract class PromoteDal
    {
        /// <summary>
        /// Set once by the subclass constructor; every query in the hierarchy goes through it.
        /// </summary>
        protected readonly DBHelper Db;

        protected PromoteDal(DBHelper db)
        {
            Db = db;
        }

        /// <summary>限本门店的方案条件（本地库为空）</summary>
        protected abstract string BranchFilter { get; }

        protected static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 生效中的方案：已审核、在有效期内、会员类型相符、本门店；today 的星期在 week 中（week 为空则不限）
        /// </summary>
        protected DataTable GetActivePlans(string where, string branchNo, string vipType, Dictionary<string, object> p)
        {
            // These lines write into the caller's dictionary and overwrite any @now, @branch_no or
            // @vip_type it already held. The extra where fragment can therefore use these names.
            p["@now"] = Now();
            p["@branch_no"] = branchNo ?? "";
            p["@vip_type"] = vipType ?? "";
            // A plan with a null or empty vip_type applies to every member type. The extra where
            // text is appended after BranchFilter, so it must begin with ' and'. Rows are ordered
            // by plan and row, so each plan's rule rows are contiguous.
            var sql = "select m.*, d.row_id, d.rule_para, d.rule_val, r.rule_describe, r.plu_flag from t_rm_plan_master m"
                + " inner join t_rm_plan_detail d on d.plan_no=m.plan_no"
                + " left join t_rm_plan_rule r on r.rule_no=m.rule_no and r.range_flag=m.range_flag"
                + " where m.approve_flag='1' and m.begin_date<=@now and m.end_date>=@now"
                + " and (m.vip_type is null or m.vip_type='' or m.vip_type=@vip_type)" + BranchFilter + where
                + " order by m.plan_no, d.row_id, d.rule_para";
            var dt = Db.GetDataTable(sql, p);
            // Maps today to an index into week with Monday at 0. For example, Wednesday (DayOfWeek
            // 3) gives 2 and Sunday gives 6.
            int day = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)DateTime.Today.DayOfWeek - 1;
            // Select() returns an array snapshot, which allows rows to be removed from the table
            // while looping.
            foreach (DataRow dr in dt.Select())
            {
                var week = SISString.TryStr(dr["week"]);
                // Only a seven-character week string filters; any other length, including empty,
                // leaves the row in. Week comes from the master columns, so all rule rows of one
                // plan are kept or dropped together.
                if (week.Length == 7 && week[day] != '1') dt.Rows.Remove(dr);
            }
            return dt;
        }

        /// <summary>
        /// 只留下与所给商品/类别/品牌相关的方案：A 全场（includeAll 时）；I 指定商品；C 类别前缀；B 品牌前缀
        /// </summary>
        protected static DataTable KeepPlansFor(DataTable dt, ICollection<string> items, ICollection<string> cls, ICollection<string> brands, bool includeAll)
        {
            // The first pass collects the numbers of plans with at least one matching rule row.
            // The second pass removes every row of all other plans, so a matching plan keeps all
            // of its rule rows.
            var keep = new HashSet<string>();
            foreach (DataRow dr in dt.Rows)
            {
                var range = SISString.TryStr(dr["range_flag"]).ToUpper();
                var para = SISString.TryStr(dr["rule_para"]).ToUpper();
                var val = SISString.TryStr(dr["rule_val"]).ToUpper();
                // Comparisons ignore case. Items must equal the rule value, while classes and
                // brands match by prefix: a CLS rule value of '01' keeps a plan for class '0103'.
                // Empty class or brand values never match, so they cannot act as a wildcard.
                bool hit = (range == "A" && includeAll)
                    || (para.StartsWith("ITEM") && items.Any(i => i.ToUpper() == val))
                    || (para.StartsWith("CLS") && val != "" && cls.Any(c => c.ToUpper().StartsWith(val)))
                    || (para.StartsWith("BRAND") && val != "" && brands.Any(b => b.ToUpper().StartsWith(val)));
                if (hit) keep.Add(SISString.TryStr(dr["plan_no"]));
            }
            foreach (DataRow dr in dt.Select())
            {
                if (!keep.Contains(SISString.TryStr(dr["plan_no"]))) dt.Rows.Remove(dr);
            }
            // Marks the remaining rows unchanged, so the returned table carries no pending edits.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>"@p0,@p1,..." 并把值放入参数表</summary>
        protected static string InList(IEnumerable<string> values, string prefix, Dictionary<string, object> p)
        {
            // Parameter names are numbered by position; prefix 'plan' with three values yields
            // @plan0,@plan1,@plan2. Reusing a prefix within one dictionary overwrites the earlier
            // values.
            var names = new List<string>();
            foreach (var v in values)
            {
                var name = "@" + prefix + names.Count;
                p[name] = v;
                names.Add(name);
            }
            // An empty list becomes '' so the IN clause stays valid SQL; it then matches only
            // empty-string values.
            return names.Count == 0 ? "''" : string.Join(",", names);
        }

        protected static string[] Split(string list)
        {
            // Accepts both '|' and ',' as separators and strips spaces and single quotes. For
            // example, "'A1'|'B2', " gives A1 and B2, and null gives an empty array.
            return (list ?? "").Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim().Trim('\'')).ToArray();
        }

        /// <summary>
        /// 按方案号取方案全部规则行
        /// </summary>
        public DataTable GetPromoteMasterByPlanNo(List<string> planNoList)
        {
            var p = new Dictionary<string, object>();
            return Db.GetDataTable("select m.*, d.row_id, d.rule_para, d.rule_val, r.rule_describe from t_rm_plan_master m"
                + " inner join t_rm_plan_detail d on d.plan_no=m.plan_no"
                + " left join t_rm_plan_rule r on r.rule_no=m.rule_no and r.range_flag=m.range_flag"
                + " where m.plan_no in (" + InList(planNoList, "plan", p) + ") order by m.plan_no, d.row_id", p);
        }

        /// <summary>
        /// 组合促销(PG)方案中含销售商品的方案；saleItems 为 ('A','B') 形式的商品列表
        /// </summary>
        public DataTable GetPlanOfPG(string saleItems, string branchNo, string vipType)
        {
            // Turns a ('A','B') list back into plain values. Outer parentheses are trimmed, the
            // text is split on the quoted comma, and doubled quotes are unescaped, so ('A','O''K')
            // gives A and O'K.
            var items = (saleItems ?? "").Trim('(', ')').Split(new[] { "','" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim('\'').Replace("''", "'")).ToList();
            // Only PG plans are read, with no whole-store plans and no class or brand matching. A
            // plan is therefore kept only when one of its ITEM rules names a sold item.
            var dt = GetActivePlans(" and m.rule_no='PG'", branchNo, vipType, new Dictionary<string, object>());
            return KeepPlansFor(dt, items, new string[0], new string[0], false);
        }

        public DataTable GetPlanOfPGByPlanNo(List<string> lstPlanNo)
        {
            var p = new Dictionary<string, object>();
            return Db.GetDataTable("select d.plan_no, d.row_id, d.rule_para, d.rule_val from t_rm_plan_detail d inner join t_rm_plan_master m on m.plan_no=d.plan_no"
                + " where m.rule_no='PG' and d.plan_no in (" + InList(lstPlanNo, "plan", p) + ") order by d.plan_no, d.row_id", p);
        }

        /// <summary>
        /// DM（单品满额）方案
        /// </summary>
        public DataTable GetPlanOfDM(string branchNo, string vipType)
        {
            return GetActivePlans(" and m.rule_no='DM'", branchNo, vipType, new Dictionary<string, object>());
        }

        public DataTable GetPlanOfDMByPlanNo(List<string> lstPlanNo)
        {
            var p = new Dictionary<string, object>();
            return Db.GetDataTable("select m.plan_no, m.range_flag, d.row_id, d.rule_para, d.rule_val from t_rm_plan_master m inner join t_rm_plan_detail d on d.plan_no=m.plan_no"
                + " where m.rule_no='DM' and m.plan_no in (" + InList(lstPlanNo, "plan", p) + ") order by m.plan_no, d.row_id", p);
        }

        /// <summary>
        /// 方案某行的赠品：BARCODEn 行为赠品商品（带商品资料），其余行为数量；para_id 为参数序号
        /// </summary>
        public DataTable GetSendDetail(string planNo, int rowId)
        {
            // The item join applies only to BARCODE rows, so GQT rows come back with empty item
            // columns.
            var dt = Db.GetDataTable("select d.plan_no, d.row_id, d.rule_para, d.rule_val, i.item_no, i.item_name, i.sale_price, i.unit_no, i.item_rem, i.item_subno"
                + " from t_rm_plan_detail d left join t_bd_item_info i on i.item_no=d.rule_val and d.rule_para like 'BARCODE%'"
                + " where d.plan_no=@plan_no and d.row_id=@row_id and (d.rule_para like 'BARCODE%' or d.rule_para like 'GQT%')",
                new Dictionary<string, object> { { "@plan_no", planNo }, { "@row_id", rowId } });
            // para_id is the digits in rule_para: 'BARCODE3' and 'GQT3' both give 3. Callers can
            // use it to pair a gift item with its quantity.
            dt.Columns.Add("para_id", typeof(int));
            foreach (DataRow dr in dt.Rows)
            {
                dr["para_id"] = SISString.TryInt(new string(SISString.TryStr(dr["rule_para"]).Where(char.IsDigit).ToArray()));
            }
            return dt;
        }

        /// <summary>
        /// 换购/赠送组的全部赠品，real_qty 为一组的数量；multipleFlag 为 false 时只取第一组
        /// </summary>
        public DataTable GetSendDetail(string planNo, bool multipleFlag)
        {
            // Each BARCODE row is joined to the GQT row with the same row_id, so real_qty is the
            // quantity set for that group. The inner join on the item table drops gift codes that
            // have no item record.
            var dt = Db.GetDataTable("select i.item_no, i.item_name, '' as item_barcode, i.unit_no, i.sale_price, q.rule_val as real_qty, q.rule_val as base_real_qty, i.item_rem, i.item_subno, d.row_id"
                + " from t_rm_plan_detail d inner join t_bd_item_info i on i.item_no=d.rule_val"
                + " left join t_rm_plan_detail q on q.plan_no=d.plan_no and q.row_id=d.row_id and q.rule_para like 'GQT%'"
                + " where d.plan_no=@plan_no and d.rule_para like 'BARCODE%' order by d.row_id",
                new Dictionary<string, object> { { "@plan_no", planNo } });
            // With multipleFlag false, only rows that share the first row_id stay; for example,
            // groups 1 and 2 reduce to group 1's items.
            if (!multipleFlag && dt.Rows.Count > 0)
            {
                var first = dt.Rows[0]["row_id"].ToString();
                foreach (DataRow dr in dt.Select()) if (dr["row_id"].ToString() != first) dt.Rows.Remove(dr);
            }
            return dt;
        }

        /// <summary>
        /// 可换购商品：指定商品或所给品牌/类别中售价不超过 maxPrice 的商品
        /// </summary>
        public DataTable GetSendDetail(string branch_no, List<string> brand, List<string> cls, string item_no, decimal maxPrice, string rule_no)
        {
            // A null brand or class list becomes an empty IN list, so that condition matches only
            // empty values. Results are ordered with the most expensive first.
            var p = new Dictionary<string, object> { { "@item_no", item_no ?? "" }, { "@max_price", maxPrice } };
            return Db.GetDataTable("select item_no, item_name, unit_no, sale_price, item_rem, item_subno from t_bd_item_info where sale_price<=@max_price"
                + " and (item_no=@item_no or item_brand in (" + InList(brand ?? new List<string>(), "brand", p) + ") or item_clsno in (" + InList(cls ?? new List<string>(), "cls", p) + "))"
                + " order by sale_price desc", p);
        }

        /// <summary>
        /// 混合计算的类别(C)/品牌(B)范围；其他范围取两者
        /// </summary>
        public DataTable GetMClsBrand(string plan_no, string range_flag)
        {
            // 'C' keeps CLS rows, 'B' keeps BRAND rows, and any other value, including the empty
            // string from GetMClsBrandByPlan_no, keeps both. The fragment is fixed text; only
            // plan_no is bound.
            string where = range_flag == "C" ? "rule_para like 'CLS%'" : range_flag == "B" ? "rule_para like 'BRAND%'" : "(rule_para like 'CLS%' or rule_para like 'BRAND%')";
            return Db.GetDataTable("select plan_no, row_id, rule_para, rule_val from t_rm_plan_detail where plan_no=@plan_no and " + where,
                new Dictionary<string, object> { { "@plan_no", plan_no } });
        }

        public DataTable GetMClsBrandByPlan_no(string plan_no)
        {
            return GetMClsBrand(plan_no, "");
        }

        /// <summary>
        /// 方案全部参数（赠品 GID/GAM/GQT…）
        /// </summary>
        public DataTable GetPlanDetailGift(string planNo)
        {
            return Db.GetDataTable("select plan_no, row_id, rule_para, rule_val from t_rm_plan_detail where plan_no=@plan_no order by row_id",
                new Dictionary<string, object> { { "@plan_no", planNo } });
        }

        /// <summary>
        /// 当前生效的单品类方案（不含星期筛选，由调用方判断）
        /// </summary>
        public DataTable GetPromotionInvolved(string branchNo)
        {
            // Unlike GetActivePlans, this filters neither by member type nor by weekday, and it
            // returns only DQ, PQ and PG plans.
            return Db.GetDataTable("select m.plan_no, m.vip_type, m.rule_no, m.sect_dis, m.over_nodis, m.week from t_rm_plan_master m"
                + " where m.approve_flag='1' and m.begin_date<=@now and m.end_date>=@now and m.rule_no in ('DQ','PQ','PG')" + BranchFilter,
                new Dictionary<string, object> { { "@now", Now() }, { "@branch_no", branchNo ?? "" } });
        }

        public DataTable GetPlanDetailsByPlanNo(List<string> listPlanNo)
        {
            var p = new Dictionary<string, object>();
            return Db.GetDataTable("select plan_no, row_id, rule_para, rule_val from t_rm_plan_detail where plan_no in (" + InList(listPlanNo, "plan", p) + ") order by plan_no, row_id", p);
        }

        /// <summary>
        /// 方案不参与积分
        /// </summary>
        public bool NotAccFlag(string plan_no)
        {
            // True only when notacc_flag reads exactly '1'.
            return SISString.TryStr(Db.GetSingle("select notacc_flag from t_rm_plan_master where plan_no=@plan_no",
                new Dictionary<string, object> { { "@plan_no", plan_no } })) == "1";
        }

        public DataTable GetVipDay(string plan_no)
        {
            return Db.GetDataTable("select plan_no, is_vip_day, vip_day_list, is_spec_day, spec_day_type, spec_valid_type from t_pub_vip_day where plan_no=@plan_no",
                new Dictionary<string, object> { { "@plan_no", plan_no } });
        }

        /// <summary>
        /// 发券(FQ)方案的券参数行，带时段、星期和当天日期
        /// </summary>
        protected DataTable GetPromoteFQRows(string branchNo)
        {
            // @now is also selected as curr_date, so callers check the time window against the
            // same timestamp used for the date filter. The time window, weekday and member type
            // are left to the caller.
            return Db.GetDataTable("select m.plan_no, m.is_time, m.time_begin, m.time_end, m.week, @now as curr_date, d.row_id, d.rule_para, d.rule_val from t_rm_plan_master m"
                + " inner join t_rm_plan_detail d on d.plan_no=m.plan_no"
                + " where m.rule_no='FQ' and m.approve_flag='1' and m.begin_date<=@now and m.end_date>=@now" + BranchFilter,
                new Dictionary<string, object> { { "@now", Now() }, { "@branch_no", branchNo ?? "" } });
        }
    }
}
