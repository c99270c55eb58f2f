/*
 * Stores and matches recharge bonus rules with their spec rows, the count plans a recharge can
 * hand out, and points-to-stored-value rules. The rule lookups share SetSql and MatchSql, and
 * MatchSql expects amount as @p0, branch @p1, "%level%" @p2, now @p3 and today @p4, which
 * GetDataUsedType, GetRechargeCount and GetSaveSet each pass in that order. A rule row and its
 * spec rows are written as one RmSql.Tran batch. Insert assigns flow_id itself before building
 * that batch. SetColumns lists the columns Insert and Update copy from the model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 储值充值优惠 (t_rm_vip_saveset: what a recharge between start_amt and end_amt earns in a branch and period, with
    /// its specific balances t_rm_vip_saveset_spec), points-to-stored-value rules (t_vip_acctoamt_set) and the count
    /// plans a recharge may give (t_rm_vip_storedinfo, t_rm_vip_stored).
    /// </summary>
    public class RMVipSaveSetBll
    {
        /// <summary>
        /// Columns copied from t_rm_vip_saveset by Insert (after flow_id) and by Update (with
        /// flow_id as key).
        /// </summary>
        private static readonly string[] SetColumns =
        {
            "branch_no", "card_type", "viptype_list", "spec_name", "start_amt", "end_amt", "begin_date", "end_date", "acc_type", "send_acc", "send_cnt", "send_amt",
            "send_cnt_spec", "send_amt_spec", "Send_Cert_code", "Send_cert_perqty", "Send_cert_cnt", "send_certbag_id", "send_certbag_perqty", "send_certbag_cnt",
            "sendg_list", "sendg_timetype", "sendg_daynum", "sendg_startdate", "sendg_enddate", "sends_list", "sendp_list", "memo", "show_wx_flag"
        };

        private const string SetSql = "select s.*, b.branch_name from t_rm_vip_saveset s left join t_bd_branch_info b on b.branch_no = s.branch_no";

        #region 充值优惠
        private PagingBase List(PagingBase pb, string branchNo, string extra, params object[] values)
        {
            // branchNo goes first so it binds to @p0, and the extra values follow as @p1 onward; a
            // null branch becomes "", which the filter treats as every branch.
            var all = new object[] { branchNo ?? "" }.Concat(values).ToArray();
            // A rule shows when the caller is "", ALL or 0000, when the rule has no branch or ALL,
            // or when its branch equals the caller's; start_amt is passed as the page order.
            return RmSql.Page(pb, SetSql + " where (@p0 in ('', 'ALL', '0000') or isnull(s.branch_no, '') in ('', 'ALL') or s.branch_no = @p0)" + extra, "start_amt", all);
        }

        /// <summary>The branch's rules and those of every branch (ALL); the head office (0000), "" or "ALL" every rule; without showAll ("1") only those not yet ended.</summary>
        public PagingBase GetData(PagingBase pb, string branchNo, string tradeType, bool isAreaOper, string operId, string showAll)
        {
            // Without showAll "1", Today binds to @p1, so a rule that ended yesterday is hidden
            // while one ending today still shows.
            return showAll == "1" ? List(pb, branchNo, "") : List(pb, branchNo, " and (s.end_date is null or s.end_date >= @p1)", DateTime.Today);
        }

        public PagingBase GetDataNew(PagingBase pb, string branchNo, string tradeType, bool isAreaOper, string operId)
        {
            // The same list as GetData with showAll "1": no date filter.
            return List(pb, branchNo, "");
        }

        /// <summary>The rules a recharge of the amount in the branch falls in, for a member level (those GetRechargeCount counts).</summary>
        public PagingBase GetDataUsedType(PagingBase pb, string branchNo, string tradeType, bool isAreaOper, string operId, decimal amount, string vipType)
        {
            // Uses MatchSql's values in its order. Unlike List, only the rule's own branch or a
            // blank or ALL rule matches, with no special case for 0000.
            return RmSql.Page(pb, SetSql + " where s.flow_id in (select flow_id" + MatchSql + ")", "start_amt", amount, branchNo, "%" + (vipType ?? "") + "%", DateTime.Now, DateTime.Today);
        }

        public t_rm_vip_saveset GetData(string flowId)
        {
            // The text flowId is converted by RmSql.Dec, and the model is built from the row
            // BdSql.First returns.
            return RmSql.Model<t_rm_vip_saveset>(BdSql.First(RmSql.Query(SetSql + " where s.flow_id = @p0", RmSql.Dec(flowId))));
        }

        public DataTable GetVipSaveSetByID(string flowId)
        {
            // The same query as GetData(flowId), returned as a table rather than a model.
            return RmSql.Query(SetSql + " where s.flow_id = @p0", RmSql.Dec(flowId));
        }

        public DataTable GetVipSaveSetSpec(string flowId)
        {
            // row_id order gives the spec rows in the order SpecRows numbered them, from 1.
            return RmSql.Query("select * from t_rm_vip_saveset_spec where flow_id = @p0 order by row_id", RmSql.Dec(flowId));
        }

        /// <summary>
        /// start_amt is inclusive and end_amt exclusive, and a null or 0 end_amt has no upper
        /// bound: with 100 and 500, a recharge of 100 matches and 500 does not. begin_date is
        /// compared with now and end_date with today, so a rule ending today applies all day; an
        /// empty viptype_list accepts every level.
        /// </summary>
        private const string MatchSql = " from t_rm_vip_saveset where (branch_no = @p1 or isnull(branch_no, '') in ('', 'ALL')) and start_amt <= @p0 and (isnull(end_amt, 0) = 0 or end_amt > @p0) and (begin_date is null or begin_date <= @p3) and (end_date is null or end_date >= @p4) and (isnull(viptype_list, '') = '' or viptype_list like @p2)";

        /// <summary>How many rules a recharge of the amount falls in.</summary>
        public int GetRechargeCount(decimal amount, string branchNo, bool isJc, string vipType)
        {
            // With isJc, only rules with a non-empty sends_list are counted.
            return Convert.ToInt32(RmSql.Scalar("select count(1)" + MatchSql + (isJc ? " and isnull(sends_list, '') <> ''" : ""), amount, branchNo, "%" + (vipType ?? "") + "%", DateTime.Now, DateTime.Today));
        }

        /// <summary>The rule a recharge of the amount earns (the one of flowId when given, else the highest threshold); null when none.</summary>
        public t_rm_vip_saveset GetSaveSet(decimal amount, string branchNo, string vipType, decimal? flowId)
        {
            // With flowId, @p5 restricts to that rule, which must still match amount, branch,
            // level and dates; the descending order puts the highest start_amt first.
            string sql = "select *" + MatchSql + (flowId.HasValue ? " and flow_id = @p5" : "") + " order by start_amt desc";
            // A null flowId still passes 0 as @p5, which the SQL then does not reference.
            return RmSql.Model<t_rm_vip_saveset>(BdSql.First(RmSql.Query(sql, amount, branchNo, "%" + (vipType ?? "") + "%", DateTime.Now, DateTime.Today, flowId ?? 0)));
        }

        /// <summary>A rule of the same branch, levels and amounts overlapping its period exists (true, refused).</summary>
        public bool ExistsNoFlowId(t_rm_vip_saveset m, ref string err)
        {
            // Branch, level list, start_amt and end_amt must be equal, with null read as "" or 0.
            // The periods overlap when each begins no later than the other ends, and an open date
            // counts as overlapping: an existing 1–31 March against a new 15 March–15 April
            // matches. err is left unchanged.
            bool exists = RmSql.Any("select 1 from t_rm_vip_saveset where isnull(branch_no, '') = @p0 and isnull(viptype_list, '') = @p1 and start_amt = @p2 and isnull(end_amt, 0) = @p3 and (begin_date is null or @p5 is null or begin_date <= @p5) and (end_date is null or @p4 is null or end_date >= @p4)",
                m.branch_no ?? "", m.viptype_list ?? "", m.start_amt, m.end_amt, m.begin_date, m.end_date);
            return exists;
        }

        private static IEnumerable<KeyValuePair<string, SqlParameter[]>> SpecRows(decimal flowId, DataTable spec)
        {
            // A null table yields no statements, so Insert(m, null) writes only the rule row.
            if (spec == null) yield break;
            int row = 0;
            foreach (DataRow r in spec.Rows)
            {
                // row grows only for kept rows, so row_id runs 1, 2, 3 without gaps even when
                // deleted rows lie between.
                if (r.RowState == DataRowState.Deleted) continue;
                // A column the table lacks reads as "", so a table with only some spec columns
                // still loads.
                Func<string, string> s = c => spec.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
                // @p0 fills both flow_id and ref_id. Being an iterator, the statements are built
                // only when AddRange enumerates them.
                yield return RmSql.St("insert into t_rm_vip_saveset_spec (flow_id, ref_id, row_id, check_flag, check_item_no, check_item_name, pay_rate, spec_name, item_no, server_no, send_qty, type) values (@p0, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                    flowId, ++row, s("check_flag"), s("check_item_no"), s("check_item_name"), RmSql.Dec(s("pay_rate")), s("spec_name"), s("item_no"), s("server_no"), RmSql.Dec(s("send_qty")), s("type"));
            }
        }

        /// <summary>Adds a rule with its specific balances; the new flow_id (0 on failure).</summary>
        public int Insert(t_rm_vip_saveset m, DataTable spec)
        {
            // The next flow_id is the largest existing plus one, or 1 on an empty table, read
            // before the batch runs.
            decimal flowId = RmSql.Dec(RmSql.Scalar("select isnull(max(flow_id), 0) + 1 from t_rm_vip_saveset"));
            // Set on the model so InsertOf writes it, and the same value numbers the spec rows.
            m.flow_id = (int)flowId;
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.InsertOf("t_rm_vip_saveset", m, new[] { "flow_id" }.Concat(SetColumns).ToArray()) };
            st.AddRange(SpecRows(flowId, spec));
            string err = "";
            // The new flow_id on success, 0 when the batch fails; the model keeps the assigned
            // flow_id either way.
            return RmSql.Tran(st, ref err) ? (int)flowId : 0;
        }

        /// <summary>Adds a rule of 充值赠送方案 (VipRechargePresentNew), whose form has no points type: its points are fixed ("0"), as VipRechargePresent's save stores a rule without one.</summary>
        public int InsertNew(t_rm_vip_saveset m)
        {
            // Only a null or empty acc_type becomes "0"; a given value is kept.
            if (string.IsNullOrEmpty(m.acc_type)) m.acc_type = "0";
            return Insert(m, null);
        }

        /// <summary>Changes a rule; with a table its specific balances are replaced.</summary>
        public int Update(t_rm_vip_saveset m, DataTable spec)
        {
            decimal flowId = RmSql.Dec(m.flow_id);
            // flow_id is the key of the UPDATE, and only SetColumns are written.
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.UpdateOf("t_rm_vip_saveset", m, new[] { "flow_id" }, SetColumns) };
            // With a null table the existing spec rows stay; an empty table deletes them all and
            // adds none.
            if (spec != null)
            {
                // The delete comes before the inserts in the same batch, so the renumbered rows
                // replace the old ones.
                st.Add(RmSql.St("delete from t_rm_vip_saveset_spec where flow_id = @p0", flowId));
                st.AddRange(SpecRows(flowId, spec));
            }
            string err = "";
            return RmSql.Tran(st, ref err) ? 1 : 0;
        }

        /// <summary>Changes the fields 充值赠送方案 (VipRechargePresentNew) edits; the rest of the rule stays.</summary>
        public int UpdateNew(t_rm_vip_saveset m)
        {
            // Only these 13 columns are set; acc_type, viptype_list, the other send columns and
            // the spec rows keep their stored values.
            return RmSql.Run(RmSql.UpdateOf("t_rm_vip_saveset", m, new[] { "flow_id" }, "branch_no", "card_type", "start_amt", "end_amt", "begin_date", "end_date", "send_acc", "send_cnt", "send_amt", "Send_Cert_code", "Send_cert_perqty", "Send_cert_cnt", "memo"));
        }

        public int Delete(t_rm_vip_saveset m)
        {
            string err = "";
            // Spec rows are deleted before their rule in one batch; 1 on success, 0 on failure.
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_saveset_spec where flow_id = @p0", RmSql.Dec(m.flow_id)),
                RmSql.St("delete from t_rm_vip_saveset where flow_id = @p0", RmSql.Dec(m.flow_id))
            }, ref err) ? 1 : 0;
        }

        /// <summary>Plus-card plans of the page's condition (a fragment on t_rm_vip_plus).</summary>
        public DataTable GetPlusInfo(string where)
        {
            // The condition is appended after "where 1 = 1" as written, so it must be empty or
            // start with "and".
            return RmSql.Query("select plus_no, plus_name, sale_price from t_rm_vip_plus where 1 = 1 " + where + " order by plus_no");
        }
        #endregion

        #region 计次方案
        /// <summary>
        /// Shared select list of both GetStoredInfo overloads.
        /// </summary>
        private const string StoredSql = "select t.server_no, t.server_name, t.consum_count, t.consum_amt, t.valid_days, t.begin_date, t.end_date, t.stored_flag, t.branch_no from t_rm_vip_storedinfo t";

        /// <summary>Count plans the branch may recharge (no branch limit or listed in t_rm_vip_storedinfo_branch).</summary>
        public DataTable GetStoredInfo(string loginBranch, string branchNo)
        {
            // Stopped plans (stop_flag '1') are left out, and a branch-limited plan
            // (limit_sendbranch '1') shows only when a branch_flag '0' row lists the branch. An
            // empty branchNo falls back to the login branch.
            return RmSql.Query(StoredSql + " where isnull(t.stop_flag, '0') <> '1' and (isnull(t.limit_sendbranch, '0') <> '1' or exists (select 1 from t_rm_vip_storedinfo_branch b where b.server_no = t.server_no and b.branch_flag = '0' and b.branch_no = @p0)) order by t.server_no", string.IsNullOrEmpty(branchNo) ? loginBranch : branchNo);
        }

        public DataTable GetStoredInfo(string[] serverNos, string loginBranch, string other)
        {
            // The branch binds to the named @branch, since RmSql.In adds one parameter per number
            // to ps.
            var ps = new List<SqlParameter> { new SqlParameter("@branch", loginBranch) };
            // The In list is built before ps.ToArray() so its parameters are included; this
            // overload does not check stop_flag.
            return DAL.DBHelper.GetData(StoredSql + " where t.server_no in (" + RmSql.In("s", serverNos, ps) + ") and (isnull(t.limit_sendbranch, '0') <> '1' or exists (select 1 from t_rm_vip_storedinfo_branch b where b.server_no = t.server_no and b.branch_flag = '0' and b.branch_no = @branch)) order by t.server_no", ps.ToArray());
        }

        /// <summary>The plans of the numbers, with the page's column list (on t = t_rm_vip_storedinfo, c = its kind in t_bd_base_code).</summary>
        public DataTable GetStoredInfoByServerNos(string[] serverNos, string columns)
        {
            var ps = new List<SqlParameter>();
            // columns goes into the select list as written; the join matches base codes of type
            // 'JC' on server_id.
            return DAL.DBHelper.GetData("select " + columns + " from t_rm_vip_storedinfo t left join t_bd_base_code c on c.type_no = 'JC' and c.code_id = t.server_id where t.server_no in (" + RmSql.In("s", serverNos, ps) + ")", ps.ToArray());
        }

        public bool CheckServerNoBranch(string serverNo, string branchNo)
        {
            // An empty or ALL branch passes every plan, a plan without the branch limit passes for
            // any branch, and stop_flag is not checked.
            return RmSql.Any("select 1 from t_rm_vip_storedinfo t where t.server_no = @p0 and (isnull(t.limit_sendbranch, '0') <> '1' or isnull(@p1, '') in ('', 'ALL') or exists (select 1 from t_rm_vip_storedinfo_branch b where b.server_no = t.server_no and b.branch_flag = '0' and b.branch_no = @p1))", serverNo, branchNo);
        }

        /// <summary>A count plan given with a recharge (t_rm_vip_stored).</summary>
        public int AddJiCiSheet(t_rm_vip_stored m)
        {
            DataRow plan = BdSql.First(RmSql.Query("select consum_count, valid_days, end_date from t_rm_vip_storedinfo where server_no = @p0", m.server_no));
            // An unknown server_no writes nothing and returns 0.
            if (plan == null) return 0;
            DateTime now = DateTime.Now;
            int days = (int)RmSql.Dec(plan["valid_days"]);
            // A positive valid_days ends the plan that many days after today (30 gives today plus
            // 30 days); otherwise the plan's own end_date is copied.
            object end = days > 0 ? (object)now.Date.AddDays(days) : plan["end_date"];
            // @p11, the current time, fills both begin_date and oper_date, and consum_count comes
            // from the plan, not from m.
            return RmSql.Exec("insert into t_rm_vip_stored (card_id, server_no, branch_no, cust_no, cust_name, tel_no, pay_way, sale_man, send_flowno, confirm_man, consum_count, begin_date, end_date, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p11)",
                m.card_id, m.server_no, m.branch_no, m.cust_no, m.cust_name, m.tel_no, m.pay_way, m.sale_man, m.send_flowno, m.confirm_man, RmSql.Dec(plan["consum_count"]), now, end, m.oper_id);
        }
        #endregion

        #region 积分转储值
        private const string AccSql = "select a.flow_id, a.card_type, t.type_name, a.vip_acc, a.vip_amt, a.oper_id, a.oper_date from t_vip_acctoamt_set a left join t_rm_vip_type t on t.type_id = a.card_type";

        public DataTable GetAcctoAmtList()
        {
            // Listed by ascending points threshold.
            return RmSql.Query(AccSql + " order by a.vip_acc");
        }

        public bool HasVipAcc2SaveAmtSetting()
        {
            // True when any rule exists, whatever its card type.
            return RmSql.Any("select 1 from t_vip_acctoamt_set");
        }

        /// <summary>The rule with the highest points threshold the points reach.</summary>
        public DataTable GetMaxVipAcc2SavAmt(string points)
        {
            // With thresholds 100, 500 and 1000 and 720 points, the 500 rule is returned. Every
            // row sharing that threshold comes back, and points below all thresholds give none.
            return RmSql.Query(AccSql + " where a.vip_acc = (select max(vip_acc) from t_vip_acctoamt_set where vip_acc <= @p0)", RmSql.Dec(points));
        }

        /// <summary>The rule with the lowest points threshold.</summary>
        public DataTable GetMinVipAcc2SavAmt()
        {
            // Every row sharing the smallest threshold is returned.
            return RmSql.Query(AccSql + " where a.vip_acc = (select min(vip_acc) from t_vip_acctoamt_set)");
        }

        public int InsertVipAcc2SavAmt(t_vip_acctoamt_set m)
        {
            // A null oper_date becomes the current time; flow_id is not written here.
            return RmSql.Exec("insert into t_vip_acctoamt_set (card_type, vip_acc, vip_amt, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4)", m.card_type, m.vip_acc, m.vip_amt, m.oper_id, m.oper_date ?? DateTime.Now);
        }

        public bool DelVipAcc2SavAmt(string flowId)
        {
            // True when Exec reports more than zero.
            return RmSql.Exec("delete from t_vip_acctoamt_set where flow_id = @p0", RmSql.Dec(flowId)) > 0;
        }
        #endregion
    }
}
