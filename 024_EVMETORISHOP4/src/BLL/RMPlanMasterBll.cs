/*
 * Reads and writes promotion plans and the tables hanging off them by plan_no. GetList and
 * GetMasterList build filtered, paged queries over the plan master joined to its rule description
 * and operator name, while GetMaster and GetPlanShareSet map single rows to model objects. Changes
 * follow approve_flag: SavaData and DeleteSheet first read the flag through GetApproveFlag and
 * then rebuild or remove every child table in one list of statements. ApproveSheet and StopSheet
 * instead put the expected current flag into the update's where clause, so only a plan in that
 * state moves on. The remaining methods answer branch-ownership, branch-count, goods and cost
 * questions the promotion screens ask.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 促销方案 (t_rm_plan_master with its parameters t_rm_plan_detail, branches t_rm_plan_branch, excluded goods
    /// t_rm_plan_exceptgoods and cost sharing t_rm_plan_shareset). approve_flag: "0" new, "1" approved (in effect),
    /// "2" stopped.
    /// </summary>
    public class RMPlanMasterBll
    {
        /// <summary>
        /// Looks a filter up by key and trims it; a null dictionary, a missing key or a null value
        /// all give "", so callers test a filter with != "" alone.
        /// </summary>
        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        /// <summary>
        /// Shared select for the list and the picker. Both joins are left joins, so a plan whose
        /// rule or operator row is missing still appears, with a null description or name; the rule
        /// join must match rule_no and range_flag together.
        /// </summary>
        private const string ListSql = "select m.*, r.rule_describe, o.oper_name from t_rm_plan_master m left join t_rm_plan_rule r on r.rule_no = m.rule_no and r.range_flag = m.range_flag left join t_sys_operator o on o.oper_id = m.oper_man";

        public PagingBase GetList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder(ListSql + " where 1 = 1");
            // Appends a condition and adds its parameter in one step, keeping SQL text and
            // parameter list in step; each filter uses its own parameter name, and the branch
            // filter adds @branch once though its text uses it twice.
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            // query_date_end = "1" moves both date bounds from the operation date to the plan's
            // end date.
            string dateColumn = Val(dic, "query_date_end") == "1" ? "m.end_date" : "m.oper_date";
            // Convert.ToDateTime throws on text it can't parse; the start is cut to midnight, so
            // the whole first day is included.
            if (Val(dic, "oper_date_start") != "") add(" and " + dateColumn + " >= @start", "@start", Convert.ToDateTime(Val(dic, "oper_date_start")).Date);
            // The end bound is the next midnight and exclusive: an end of day D becomes < D+1
            // 00:00, keeping rows at any time on day D.
            if (Val(dic, "oper_date_end") != "") add(" and " + dateColumn + " < @end", "@end", Convert.ToDateTime(Val(dic, "oper_date_end")).Date.AddDays(1));
            if (Val(dic, "plan_no") != "") add(" and m.plan_no like @no", "@no", Val(dic, "plan_no"));
            if (Val(dic, "oper_man") != "") add(" and m.oper_man = @man", "@man", Val(dic, "oper_man"));
            // A branch matches plans it created as well as plans that list it in t_rm_plan_branch.
            if (Val(dic, "branch_no") != "") add(" and (m.oper_branch = @branch or exists (select 1 from t_rm_plan_branch b where b.plan_no = m.plan_no and b.branch_no = @branch))", "@branch", Val(dic, "branch_no"));
            // "ALL" or an empty value means no state filter.
            if (Val(dic, "approve_flag") != "" && Val(dic, "approve_flag") != "ALL") add(" and m.approve_flag = @flag", "@flag", Val(dic, "approve_flag"));
            if (Val(dic, "vip_type") != "") add(" and m.vip_type like @vip", "@vip", "%" + Val(dic, "vip_type") + "%");
            if (Val(dic, "plan_name") != "") add(" and m.plan_name like @name", "@name", "%" + Val(dic, "plan_name") + "%");
            // "Y" keeps only approved plans whose begin..end range contains the current moment.
            if (Val(dic, "valid_period") == "Y") add(" and m.begin_date <= @now and m.end_date >= @now and m.approve_flag = '1'", "@now", DateTime.Now);
            // pb is filled in place by PagingHelper, ordered by plan_no descending, and returned.
            DAL.PagingHelper.Fill(pb, sb.ToString(), "plan_no desc", ps.ToArray());
            return pb;
        }

        /// <summary>Plans whose number or name contains dic["keyword"] (picker).</summary>
        public PagingBase GetMasterList(PagingBase pb, Dictionary<string, string> dic)
        {
            // One parameter @p0 serves number and name, wrapped in % for a contains match; an
            // empty keyword gives "%%" and so lists every plan.
            return RmSql.Page(pb, ListSql + " where m.plan_no like @p0 or m.plan_name like @p0", "plan_no desc", "%" + Val(dic, "keyword") + "%");
        }

        public t_rm_plan_master GetMaster(string planNo)
        {
            DataRow r = BdSql.First(RmSql.Query("select * from t_rm_plan_master where plan_no = @p0", planNo));
            if (r == null) return null;
            // Both readers check the column exists in the select * result, giving "" for a string
            // and null for a date when it doesn't.
            Func<string, string> s = c => r.Table.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
            Func<string, DateTime?> d = c => r.Table.Columns.Contains(c) && r[c] != DBNull.Value ? Convert.ToDateTime(r[c]) : (DateTime?)null;
            // Missing dates fall back: begin and end to today, oper_date to now; confirm_date and
            // stop_date stay null.
            return new t_rm_plan_master
            {
                plan_no = s("plan_no"), plan_name = s("plan_name"), plan_memo = s("plan_memo"), begin_date = d("begin_date") ?? DateTime.Today,
                end_date = d("end_date") ?? DateTime.Today, week = s("week"), vip_type = s("vip_type"), oper_date = d("oper_date") ?? DateTime.Now,
                oper_man = s("oper_man"), confirm_date = d("confirm_date"), confirm_man = s("confirm_man"), stop_date = d("stop_date"),
                stop_man = s("stop_man"), approve_flag = s("approve_flag"), rule_no = s("rule_no"), range_flag = s("range_flag"),
                oper_branch = s("oper_branch"), plan_area = s("plan_area"), other_para = s("other_para"), acc_flag = s("acc_flag"),
                year_no = s("year_no"), season_id = s("season_id"), branch_list = s("branch_list"), no_check = s("no_check")
            };
        }

        public string GetApproveFlag(string planNo)
        {
            // The flag comes back as text; SavaData and DeleteSheet compare it with "0", "1" and
            // "2".
            return RmSql.Str(RmSql.Scalar("select approve_flag from t_rm_plan_master where plan_no = @p0", planNo));
        }

        public t_rm_plan_shareset GetPlanShareSet(string planNo)
        {
            DataRow r = BdSql.First(RmSql.Query("select * from t_rm_plan_shareset where plan_no = @p0", planNo));
            // Null when the plan has no cost-sharing row.
            return r == null ? null : new t_rm_plan_shareset
            {
                plan_no = RmSql.Str(r["plan_no"]), share_type = RmSql.Str(r["share_type"]), share_value = RmSql.Dec(r["share_value"]),
                supcust_no = RmSql.Str(r["supcust_no"]), supcust_type = RmSql.Str(r["supcust_type"])
            };
        }

        public void ShareSetSave(t_rm_plan_shareset m)
        {
            // Delete then insert by plan_no, passed together to ExecuteSqlTran, so a plan keeps at
            // most one share row.
            DAL.DBHelper.ExecuteSqlTran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_plan_shareset where plan_no = @p0", m.plan_no),
                RmSql.St("insert into t_rm_plan_shareset (plan_no, share_type, share_value, supcust_no, supcust_type) values (@p0, @p1, @p2, @p3, @p4)", m.plan_no, m.share_type, m.share_value, m.supcust_no, m.supcust_type)
            });
        }

        /// <summary>
        /// Saves the plan with its parameters (rows of plan_no/row_id/rule_para/rule_val), its branches (branch_list,
        /// "," joined) and excluded goods, replacing what the plan had. An approved or stopped plan is refused.
        /// </summary>
        public bool SavaData(t_rm_plan_master m, DataTable detail, List<t_rm_plan_exceptgoods> exceptGoods, ref string err)
        {
            string flag = GetApproveFlag(m.plan_no);
            // Only "1" and "2" block the save; any other flag lets it go on.
            if (flag == "1" || flag == "2")
            {
                err = "促销方案已审核或已终止，不能修改！";
                return false;
            }
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Children go before the master, all in the same list, so what the plan held is
            // replaced, not merged. t_rm_plan_shareset isn't in this list, so cost sharing saved
            // by ShareSetSave survives a resave.
            foreach (string t in new[] { "t_rm_plan_detail", "t_rm_plan_branch", "t_rm_plan_exceptgoods", "t_rm_plan_master" })
            {
                st.Add(RmSql.St("delete from " + t + " where plan_no = @p0", m.plan_no));
            }
            // Every save writes approve_flag '0' and oper_date now, and leaves confirm and stop
            // fields out; a null plan_name or range_flag is stored as "".
            st.Add(RmSql.St("insert into t_rm_plan_master (plan_no, plan_name, plan_memo, begin_date, end_date, week, vip_type, oper_date, oper_man, approve_flag, rule_no, range_flag, oper_branch, plan_area, other_para, acc_flag, year_no, season_id, branch_list, no_check) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, '0', @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18)",
                m.plan_no, m.plan_name ?? "", m.plan_memo, m.begin_date, m.end_date, m.week, m.vip_type, DateTime.Now, m.oper_man, m.rule_no, m.range_flag ?? "", m.oper_branch, m.plan_area, m.other_para, m.acc_flag, m.year_no, m.season_id, m.branch_list, m.no_check));
            if (detail != null)
            {
                foreach (DataRow r in detail.Rows)
                {
                    // Grid rows marked deleted are skipped before reading them, since a deleted
                    // DataRow's values can't be read; rows with an empty rule_para are skipped
                    // too. New parameters start with stop_flag '0'.
                    if (r.RowState == DataRowState.Deleted || RmSql.Str(r["rule_para"]) == "") continue;
                    st.Add(RmSql.St("insert into t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) values (@p0, @p1, @p2, @p3, '0')", m.plan_no, RmSql.Dec(r["row_id"]), RmSql.Str(r["rule_para"]), RmSql.Str(r["rule_val"])));
                }
            }
            // branch_list may use | or , as separator; both become commas before splitting and
            // Distinct drops repeats, so "001|002,001" inserts 001 and 002 once each.
            foreach (string b in BdSql.Split((m.branch_list ?? "").Replace('|', ',')).Distinct())
            {
                st.Add(RmSql.St("insert into t_rm_plan_branch (plan_no, branch_no) values (@p0, @p1)", m.plan_no, b));
            }
            foreach (var g in exceptGoods ?? new List<t_rm_plan_exceptgoods>())
            {
                st.Add(RmSql.St("insert into t_rm_plan_exceptgoods (plan_no, item_no) values (@p0, @p1)", m.plan_no, g.Item_no));
            }
            // The result and err both come from RmSql.Tran over the whole list of deletes and
            // inserts.
            return RmSql.Tran(st, ref err);
        }

        /// <summary>
        /// Approves a new plan ("0" to "1"). A plan that doesn't exist, is approved or stopped is refused;
        /// <paramref name="outInfo"/> gets the plan's state after the call.
        /// </summary>
        public bool ApproveSheet(string planNo, string operId, ref string outInfo)
        {
            // The approve_flag = '0' condition makes this a guarded change: a missing, approved or
            // stopped plan updates no row, so n is 0, outInfo is "0" and false is returned.
            int n = RmSql.Exec("update t_rm_plan_master set approve_flag = '1', confirm_man = @p1, confirm_date = @p2 where plan_no = @p0 and approve_flag = '0'", planNo, operId, DateTime.Now);
            outInfo = n > 0 ? "1" : "0";
            return n > 0;
        }

        /// <summary>Stops an approved plan ("1" to "2") now.</summary>
        public bool StopSheet(string planNo, string operId)
        {
            // Only an approved plan matches; stopping a new or already stopped plan changes
            // nothing and returns false.
            return RmSql.Exec("update t_rm_plan_master set approve_flag = '2', stop_man = @p1, stop_date = @p2 where plan_no = @p0 and approve_flag = '1'", planNo, operId, DateTime.Now) > 0;
        }

        /// <summary>Deletes a plan not yet approved, with its parameters, branches and exclusions.</summary>
        public bool DeleteSheet(string planNo)
        {
            // Only a plan whose flag reads "0" is deleted; anything else returns false before any
            // statement runs.
            if (GetApproveFlag(planNo) != "0") return false;
            string err = "";
            // Unlike SavaData this also removes the cost-sharing row; the master goes last, after
            // all its children.
            return RmSql.Tran(new[] { "t_rm_plan_detail", "t_rm_plan_branch", "t_rm_plan_exceptgoods", "t_rm_plan_shareset", "t_rm_plan_master" }
                .Select(t => RmSql.St("delete from " + t + " where plan_no = @p0", planNo)).ToList(), ref err);
        }

        /// <summary>
        /// Hands the plan to the central promotion service (中台): records it in t_rm_plan_tozt for the sync job.
        /// </summary>
        public void PlanToZt(string planNo, string operId)
        {
            // insert ... select copies the plan's current approve_flag; a plan_no not in
            // t_rm_plan_master inserts nothing, and each call adds another row.
            RmSql.Exec("insert into t_rm_plan_tozt (plan_no, approve_flag, oper_id, oper_date) select plan_no, approve_flag, @p1, @p2 from t_rm_plan_master where plan_no = @p0", planNo, operId, DateTime.Now);
        }

        /// <summary>The plan was made by this branch.</summary>
        public bool IsOperBranch(string planNo, string branchNo)
        {
            return RmSql.Any("select 1 from t_rm_plan_master where plan_no = @p0 and oper_branch = @p1", planNo, branchNo);
        }

        /// <summary>
        /// The plan was made by this branch or a branch under it (franchise head office); with checkSelf only by itself.
        /// </summary>
        public bool IsOperBranch_jiamengzongbu(string planNo, string branchNo, bool checkSelf)
        {
            // The plan's own branch is checked first; with checkSelf that is the only test.
            if (IsOperBranch(planNo, branchNo)) return true;
            // Otherwise the plan counts when the branch that made it has branch_up equal to
            // branchNo, which reaches one level down only.
            return !checkSelf && RmSql.Any("select 1 from t_rm_plan_master m join t_bd_branch_info b on b.branch_no = m.oper_branch where m.plan_no = @p0 and b.branch_up = @p1", planNo, branchNo);
        }

        /// <summary>How many branches the plan covers.</summary>
        public int IsBranchList(string planNo)
        {
            // Counts the rows SavaData wrote from branch_list.
            return Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_plan_branch where plan_no = @p0", planNo));
        }

        /// <summary>The plan's branches outside the area manager's area (0 when he manages them all).</summary>
        public int GetContainBranchList(string operId, string planNo, string areaNo)
        {
            // Counts plan branches whose branch_clsno doesn't start with areaNo; a branch missing
            // from t_bd_branch_info has class "" and counts unless areaNo is empty. A null or
            // empty areaNo gives the pattern "%", so the count is 0.
            return Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_plan_branch p left join t_bd_branch_info b on b.branch_no = p.branch_no where p.plan_no = @p0 and isnull(b.branch_clsno, '') not like @p1", planNo, (areaNo ?? "") + "%"));
        }

        /// <summary>Branches of the areas/brands chosen ("area" or "area,brand" items).</summary>
        public DataTable SelectBarandAndArea(string[] areas)
        {
            var ps = new List<SqlParameter>();
            // Only the text before the first comma of each item is kept, so "A01,B2" and "A01"
            // both select area A01; blank codes are dropped.
            string[] codes = (areas ?? new string[0]).Select(a => a.Split(',')[0].Trim()).Where(a => a != "").ToArray();
            // With no codes an empty table of the same two columns is returned, since SQL Server
            // rejects an empty in ().
            if (codes.Length == 0) return DAL.DBHelper.GetData("select branch_no, branch_name from t_bd_branch_info where 1 = 0");
            // RmSql.In returns the placeholder list for the codes, using "a" for their names, and
            // adds the matching parameters to ps.
            return DAL.DBHelper.GetData("select branch_no, branch_name from t_bd_branch_info where branch_clsno in (" + RmSql.In("a", codes, ps) + ") order by branch_no", ps.ToArray());
        }

        /// <summary>Item points/bonus (商品积分/奖金) is on (system setting is_item_pe).</summary>
        public bool ExsitPECLS()
        {
            // Only the value "1" turns the feature on.
            return RmSql.Str(RmSql.Scalar("select sys_var_value from t_sys_system where sys_var_id = 'is_item_pe'")) == "1";
        }

        /// <summary>The goods of a code or barcode (item_name, unit_no...); null with a message when unknown.</summary>
        public DataRow GetItemInfo(string code, string branches, ref string msg)
        {
            // Matches either the item number or the sub-number; price is returned as in_price. msg
            // is set only when nothing matches and left alone otherwise.
            DataRow r = BdSql.First(RmSql.Query("select item_no, item_subno, item_name, unit_no, item_size, sale_price, price as in_price, vip_price from t_bd_item_info where item_no = @p0 or item_subno = @p0", code));
            if (r == null) msg = "商品[" + code + "]不存在！";
            return r;
        }

        /// <summary>
        /// Combined goods (组合) cost check: each goods of the list must have a purchase price, its own and each store's
        /// (t_pc_branch_price, the 进价 the guide shows for a store); the goods without one are named in <paramref name="result"/>.
        /// </summary>
        public void ValidateCombined(List<string> itemNos, ref string result)
        {
            var ps = new List<SqlParameter>();
            // A goods is named when its own price is null or 0, or when any of its
            // t_pc_branch_price rows has a null or 0 price; a goods with no branch price rows is
            // judged on its own price only.
            DataTable dt = DAL.DBHelper.GetData("select i.item_no from t_bd_item_info i where i.item_no in (" + RmSql.In("i", itemNos, ps) + ") and (isnull(i.price, 0) = 0"
                + " or exists (select 1 from t_pc_branch_price p where p.item_no = i.item_no and isnull(p.price, 0) = 0))", ps.ToArray());
            if (dt.Rows.Count > 0)
            {
                // result is left as it was when every goods passes; otherwise it is replaced by
                // the message naming the goods, joined by commas.
                result = "商品[" + string.Join(",", dt.Rows.Cast<DataRow>().Select(r => RmSql.Str(r[0]))) + "]没有进价，不能组合促销！";
            }
        }
    }
}
