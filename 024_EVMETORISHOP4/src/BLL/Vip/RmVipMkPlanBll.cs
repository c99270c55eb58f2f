/*
 * Keeps precision-marketing plans in a master table and four child tables, and lists the members a
 * plan can target. Every write is assembled as a list of SQL statements and run in one RmSql.Tran
 * transaction. Inserts and updates share the master column list and the child-row builder Rows.
 * Update and delete are allowed only while the plan is still new. Approval expands each member ×
 * gift combination into certificate, gift-goods and count-plan rows, and stopping moves an
 * approved plan on. Members builds one parameterised member query, which serves the paged list,
 * the full table and the card-id list. Plan numbers coming from the list page have their "-"
 * removed before lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Vip;

namespace EVMETOR.ISHOP4.BLL.Vip
{
    /// <summary>
    /// 精准营销方案 (t_vip_mk_plan_master with its members t_vip_mk_plan_vip, gift goods t_vip_mk_plan_item, gift
    /// certificates t_vip_mk_plan_cert and count plans t_vip_mk_plan_stored). approve_flag "0" new, "1" approved
    /// (the gifts are handed out), "2" stopped.
    /// </summary>
    public class RmVipMkPlanBll
    {
        /// <summary>
        /// A null dictionary, a missing key and a null value all give "". Any other value is
        /// trimmed, so the callers only ever compare against "".
        /// </summary>
        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        /// <summary>
        /// Only "1" and "true" in any letter case count as yes. Values such as "on" or "Y" are
        /// false.
        /// </summary>
        private static bool Yes(string v)
        {
            return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
        }

        #region 方案
        /// <summary>
        /// Each non-empty filter appends one clause and one parameter, so clause and parameter stay
        /// paired. "ALL" for approve_flag means no filter.
        /// </summary>
        public PagingBase GetList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder("select m.*, o.oper_name from t_vip_mk_plan_master m left join t_sys_operator o on o.oper_id = m.oper_man where 1 = 1");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            // The plan number gets no wildcards added: it matches exactly unless the caller
            // includes "%", and a lone "%" is skipped as no filter.
            if (Val(dic, "plan_no") != "" && Val(dic, "plan_no") != "%") add(" and m.plan_no like @no", "@no", Val(dic, "plan_no"));
            if (Val(dic, "plan_name") != "") add(" and m.plan_name like @name", "@name", "%" + Val(dic, "plan_name") + "%");
            if (Val(dic, "oper_man") != "") add(" and m.oper_man = @man", "@man", Val(dic, "oper_man"));
            if (Val(dic, "approve_flag") != "" && Val(dic, "approve_flag") != "ALL") add(" and m.approve_flag = @flag", "@flag", Val(dic, "approve_flag"));
            // Convert.ToDateTime throws on text it cannot parse. Only the date part is kept.
            if (Val(dic, "oper_date_start") != "") add(" and m.oper_date >= @start", "@start", Convert.ToDateTime(Val(dic, "oper_date_start")).Date);
            // The end day is inclusive: the bound is midnight of the following day, compared with
            // "<".
            if (Val(dic, "oper_date_end") != "") add(" and m.oper_date < @end", "@end", Convert.ToDateTime(Val(dic, "oper_date_end")).Date.AddDays(1));
            // Newest plan numbers first.
            DAL.PagingHelper.Fill(pb, sb.ToString(), "plan_no desc", ps.ToArray());
            return pb;
        }

        /// <summary>
        /// Reads the master with its maker's and approver's names, then each child list. A plan
        /// that is not found gives null.
        /// </summary>
        public t_vip_mk_plan_master GetMaster(string planNo)
        {
            var m = RmSql.Model<t_vip_mk_plan_master>(BdSql.First(RmSql.Query("select m.*, o.oper_name, c.oper_name as confirm_name from t_vip_mk_plan_master m left join t_sys_operator o on o.oper_id = m.oper_man left join t_sys_operator c on c.oper_id = m.confirm_man where m.plan_no = @p0", planNo)));
            if (m == null) return null;
            // Copies the stored columns into the capitalised properties. Sync copies them back
            // when the plan is saved.
            m.Plan_type = m.plan_type;
            m.Cert_code = m.cert_code;
            m.Send_begin_date = m.send_begin_date;
            m.Send_end_date = m.send_end_date;
            // Each child list is materialised with ToList, so a loaded plan never has null lists.
            m.vips = RmSql.Query("select * from t_vip_mk_plan_vip where plan_no = @p0", planNo).Rows.Cast<DataRow>().Select(RmSql.Model<t_vip_mk_plan_vip>).ToList();
            m.items = RmSql.Query("select * from t_vip_mk_plan_item where plan_no = @p0", planNo).Rows.Cast<DataRow>().Select(RmSql.Model<t_vip_mk_plan_item>).ToList();
            // Certificates bring their amount and type from t_rm_giftcert_baseinfo; count plans
            // bring their service name.
            m.certs = RmSql.Query("select p.*, b.cert_amt, b.cert_type from t_vip_mk_plan_cert p left join t_rm_giftcert_baseinfo b on b.cert_code = p.cert_code where p.plan_no = @p0", planNo).Rows.Cast<DataRow>().Select(RmSql.Model<t_vip_mk_plan_cert>).ToList();
            m.storeds = RmSql.Query("select p.*, s.server_name from t_vip_mk_plan_stored p left join t_rm_vip_storedinfo s on s.server_no = p.server_no where p.plan_no = @p0", planNo).Rows.Cast<DataRow>().Select(RmSql.Model<t_vip_mk_plan_stored>).ToList();
            return m;
        }

        /// <summary>
        /// The plan number as stored: 营销方案查询 shows it split by "-" (SIFunctions.FormatSheetNo), and a row's click
        /// hands it on so to its delete, approve and stop.
        /// </summary>
        private static string StoredPlanNo(string planNo)
        {
            return (planNo ?? "").Replace("-", "");
        }

        public string GetApproveFlag(string planNo)
        {
            // Update and DeleteSheet go ahead only when this returns exactly "0".
            return RmSql.Str(RmSql.Scalar("select approve_flag from t_vip_mk_plan_master where plan_no = @p0", StoredPlanNo(planNo)));
        }

        /// <summary>
        /// Builds one insert per child row, all keyed by m.plan_no. A null list adds nothing, and
        /// the numeric count-plan fields are converted through RmSql.Dec.
        /// </summary>
        private static List<KeyValuePair<string, SqlParameter[]>> Rows(t_vip_mk_plan_master m)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (var v in m.vips ?? new List<t_vip_mk_plan_vip>()) st.Add(RmSql.St("insert into t_vip_mk_plan_vip (plan_no, card_id) values (@p0, @p1)", m.plan_no, v.card_id));
            foreach (var i in m.items ?? new List<t_vip_mk_plan_item>()) st.Add(RmSql.St("insert into t_vip_mk_plan_item (plan_no, item_no, send_num) values (@p0, @p1, @p2)", m.plan_no, i.item_no, i.send_num));
            foreach (var c in m.certs ?? new List<t_vip_mk_plan_cert>()) st.Add(RmSql.St("insert into t_vip_mk_plan_cert (plan_no, cert_code, send_num) values (@p0, @p1, @p2)", m.plan_no, c.cert_code, c.send_num));
            foreach (var s in m.storeds ?? new List<t_vip_mk_plan_stored>()) st.Add(RmSql.St("insert into t_vip_mk_plan_stored (plan_no, server_no, consume_count, consume_amt, valid_days, stored_flag) values (@p0, @p1, @p2, @p3, @p4, @p5)", m.plan_no, s.server_no, RmSql.Dec(s.consume_count), RmSql.Dec(s.consume_amt), RmSql.Dec(s.valid_days), s.stored_flag));
            return st;
        }

        /// <summary>
        /// Master columns written by both Insert and Update. plan_no and approve_flag are added
        /// only on insert, so an update never changes the key or the approval state.
        /// </summary>
        private static readonly string[] Columns = { "plan_name", "plan_memo", "oper_date", "oper_man", "branch_flag", "plan_type", "send_type", "send_begin_date", "send_end_date", "cert_code", "send_num", "send_amt", "find_cond", "send_content" };

        private static void Sync(t_vip_mk_plan_master m)
        {
            // A capitalised property wins when it is set. Otherwise the stored field keeps its
            // value.
            m.plan_type = m.Plan_type ?? m.plan_type;
            m.cert_code = m.Cert_code ?? m.cert_code;
            m.send_begin_date = m.Send_begin_date ?? m.send_begin_date;
            m.send_end_date = m.Send_end_date ?? m.send_end_date;
            // A plan saved without an operation date gets the current time.
            if (m.oper_date == null) m.oper_date = DateTime.Now;
        }

        /// <summary>Saves a new plan (approve_flag "0") with its members and gifts.</summary>
        public bool Insert(t_vip_mk_plan_master m)
        {
            // Sync must run before the master insert is built, so the insert sees the copied
            // values.
            Sync(m);
            m.approve_flag = "0";
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.InsertOf("t_vip_mk_plan_master", m, new[] { "plan_no", "approve_flag" }.Concat(Columns).ToArray()) };
            st.AddRange(Rows(m));
            string err = "";
            // The master and all child rows commit together or not at all. The error text is
            // dropped and only the result is returned.
            return RmSql.Tran(st, ref err);
        }

        /// <summary>Saves the changes of a plan not yet approved, its members and gifts replaced.</summary>
        public bool Update(t_vip_mk_plan_master m)
        {
            // Takes m.plan_no as given; only a plan that is still new can be changed.
            if (GetApproveFlag(m.plan_no) != "0") return false;
            Sync(m);
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.UpdateOf("t_vip_mk_plan_master", m, new[] { "plan_no" }, Columns) };
            // The old child rows are deleted before Rows re-inserts the current ones, in the same
            // transaction. Rows removed on the page therefore disappear.
            foreach (string t in new[] { "t_vip_mk_plan_vip", "t_vip_mk_plan_item", "t_vip_mk_plan_cert", "t_vip_mk_plan_stored" }) st.Add(RmSql.St("delete from " + t + " where plan_no = @p0", m.plan_no));
            st.AddRange(Rows(m));
            string err = "";
            return RmSql.Tran(st, ref err);
        }

        public bool DeleteSheet(string planNo)
        {
            planNo = StoredPlanNo(planNo);
            // Checked after the dashes are removed, so a number like the one the list shows still
            // finds the plan.
            if (GetApproveFlag(planNo) != "0") return false;
            string err = "";
            // Child tables go first and the master last, all in one transaction.
            return RmSql.Tran(new[] { "t_vip_mk_plan_vip", "t_vip_mk_plan_item", "t_vip_mk_plan_cert", "t_vip_mk_plan_stored", "t_vip_mk_plan_master" }
                .Select(t => RmSql.St("delete from " + t + " where plan_no = @p0", planNo)).ToList(), ref err);
        }

        /// <summary>
        /// Approves a new plan and hands out its gifts to each member: the certificates (t_rm_gift_certificate, valid
        /// for the send period), the gift goods (t_rm_giftgoodsvip) and the count plans (t_rm_vip_stored). A plan not
        /// new, or missing, is refused with the reason in <paramref name="fail"/>.
        /// </summary>
        public bool ApproveSheet(Dictionary<string, string> dic, StringBuilder fail)
        {
            string planNo = StoredPlanNo(Val(dic, "plan_no")), operId = Val(dic, "oper_id");
            t_vip_mk_plan_master m = GetMaster(planNo);
            // A plan that is missing, approved or stopped is refused before anything is written.
            if (m == null || m.approve_flag != "0")
            {
                fail.Append("精准营销方案不存在或已审核！");
                return false;
            }
            DateTime now = DateTime.Now;
            // Without a send period, gifts run from today until one month later.
            DateTime begin = m.send_begin_date ?? now.Date, end = m.send_end_date ?? now.Date.AddMonths(1);
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_vip_mk_plan_master set approve_flag = '1', confirm_man = @p1, confirm_date = @p2 where plan_no = @p0 and approve_flag = '0'", planNo, operId, now)
            };
            // Rows are built for every member × gift. For example, 2 members and one certificate
            // with send_num 3 give 6 certificate rows.
            foreach (var v in m.vips)
            {
                foreach (var c in m.certs)
                {
                    // A null send_num counts as 0, which sends no certificate.
                    for (int i = 1; i <= (int)(c.send_num ?? 0); i++)
                    {
                        // The certificate number joins plan, card, certificate code and the
                        // counter: plan P1, card V9, cert C2, i = 1 give "P1V9C21". The amount is
                        // read from t_rm_giftcert_baseinfo, so a certificate code missing there
                        // inserts no row.
                        st.Add(RmSql.St("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_money, card_id, plan_no, status, oper_id, oper_date, begin_date, end_date, send_branch) select @p0, cert_code, cert_amt, @p1, @p2, '1', @p3, @p4, @p5, @p6, @p7 from t_rm_giftcert_baseinfo where cert_code = @p8",
                            planNo + v.card_id + c.cert_code + i, v.card_id, planNo, operId, now, begin, end, Val(dic, "LoginBranchNo"), c.cert_code));
                    }
                }
                foreach (var it in m.items)
                {
                    // Each member may take up to send_num of the item, with none used yet; flow_no
                    // records the plan.
                    st.Add(RmSql.St("insert into t_rm_giftgoodsvip (card_id, item_no, begin_date, end_date, max_num, used_num, oper_id, branch_no, flow_no, oper_date) values (@p0, @p1, @p2, @p3, @p4, 0, @p5, @p6, @p7, @p8)", v.card_id, it.item_no, begin, end, it.send_num, operId, Val(dic, "LoginBranchNo"), planNo, now));
                }
                foreach (var s in m.storeds)
                {
                    // Valid from now. With valid_days above 0 the plan ends that many days after
                    // today, for example 30 days from today; otherwise it ends with the send
                    // period. oper_date reuses @p5, the same moment.
                    st.Add(RmSql.St("insert into t_rm_vip_stored (card_id, server_no, branch_no, send_flowno, consum_count, begin_date, end_date, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p5)", v.card_id, s.server_no, Val(dic, "LoginBranchNo"), planNo, RmSql.Dec(s.consume_count), now, RmSql.Dec(s.valid_days) > 0 ? now.Date.AddDays((double)RmSql.Dec(s.valid_days)) : end, operId));
                }
            }
            string err = "";
            // The approval and every gift row commit together. A failure leaves the plan new, and
            // the database error is passed on in fail.
            if (!RmSql.Tran(st, ref err))
            {
                fail.Append(err);
                return false;
            }
            return true;
        }

        /// <summary>Stops an approved plan ("1" to "2").</summary>
        public bool StopSheet(Dictionary<string, string> dic, StringBuilder fail)
        {
            // Only an approved plan ("1") can be stopped. No affected row, whether the plan is
            // missing, new or already stopped, counts as failure.
            bool ok = RmSql.Exec("update t_vip_mk_plan_master set approve_flag = '2', stop_man = @p1, stop_date = @p2 where plan_no = @p0 and approve_flag = '1'", StoredPlanNo(Val(dic, "plan_no")), Val(dic, "oper_id"), DateTime.Now) > 0;
            if (!ok) fail.Append("精准营销方案不存在或未审核、已终止！");
            return ok;
        }

        /// <summary>The plan was made by this branch (branch_flag).</summary>
        public bool IsOperBranch(string planNo, string branchNo)
        {
            // branch_flag holds the branch that made the plan.
            return RmSql.Any("select 1 from t_vip_mk_plan_master where plan_no = @p0 and branch_flag = @p1", StoredPlanNo(planNo), branchNo);
        }

        /// <summary>Made by this branch, or (unless <paramref name="onlySelf"/>) by a branch under it.</summary>
        public bool IsOperBranch_BranchLeague(string planNo, string branchNo, bool onlySelf)
        {
            if (IsOperBranch(planNo, branchNo)) return true;
            // Only direct subordinates are covered: branches whose branch_up is branchNo, not
            // branches further down.
            return !onlySelf && RmSql.Any("select 1 from t_vip_mk_plan_master m join t_bd_branch_info b on b.branch_no = m.branch_flag where m.plan_no = @p0 and b.branch_up = @p1", StoredPlanNo(planNo), branchNo);
        }
        #endregion

        #region 营销会员
        /// <summary>
        /// The members a plan targets: those of an existing plan (PlanFlag "1" with plan_no), else the page's conditions
        /// (card, level, branch, mobile, status, birthday, points, spending, registration and last purchase) within the
        /// login's scope.
        /// </summary>
        private static string Members(Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            var sb = new StringBuilder("select a.card_id, a.card_no, a.vip_name, a.mobile, a.card_type, t.type_name, a.branch_no, a.birthday, a.card_status, isnull(a.acc_num, 0) - isnull(a.dec_num, 0) as now_acc_num, a.consum_amt, a.oper_date, a.vip_date from t_rm_vip_info a left join t_rm_vip_type t on t.type_id = a.card_type where 1 = 1");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            // plan_no is used as given here, without removing dashes.
            if (Val(dic, "PlanFlag") == "1") add(" and a.card_id in (select card_id from t_vip_mk_plan_vip where plan_no = @plan)", "@plan", Val(dic, "plan_no"));
            // 导入 hands on the file's members as a quoted list ('V1','V2'), a typed card id as itself
            if (Val(dic, "cardID").StartsWith("'")) sb.Append(" and a.card_id in (" + RmSql.In("imp", Val(dic, "cardID").Split(',').Select(c => c.Trim().Trim('\'').Replace("''", "'")), ps) + ")");
            else if (Val(dic, "cardID") != "") add(" and (a.card_id like @card or a.vip_name like @card)", "@card", "%" + Val(dic, "cardID") + "%");
            if (Val(dic, "cardType") != "" && Val(dic, "cardType") != "ALL") add(" and a.card_type = @type", "@type", Val(dic, "cardType"));
            if (Val(dic, "branch_no") != "" && Val(dic, "branch_no") != "ALL") add(" and a.branch_no = @branch", "@branch", Val(dic, "branch_no"));
            if (Val(dic, "vip_tel") != "") add(" and a.mobile like @tel", "@tel", "%" + Val(dic, "vip_tel") + "%");
            // A member with no status counts as status '0'.
            if (Val(dic, "card_status") != "" && Val(dic, "card_status") != "ALL") add(" and isnull(a.card_status, '0') = @status", "@status", Val(dic, "card_status"));
            if (Yes(Val(dic, "ckBirthDay")) && Val(dic, "txtNumBirthDay") != "")
            {
                // Birthdays from today to N days ahead, inclusive. N = 3 gives four MM-dd values,
                // and it runs into January when the range crosses the new year. Style 120 renders
                // the birthday as yyyy-mm-dd, so characters 6 to 10 are its MM-dd.
                var days = Enumerable.Range(0, (int)RmSql.Dec(Val(dic, "txtNumBirthDay")) + 1).Select(i => DateTime.Today.AddDays(i).ToString("MM-dd")).ToList();
                sb.Append(" and a.birthday is not null and substring(convert(varchar(10), a.birthday, 120), 6, 5) in (" + RmSql.In("bd", days, ps) + ")");
            }
            // Points are acc_num minus dec_num, with missing values taken as 0. The two checks can
            // be combined into a range.
            if (Yes(Val(dic, "ckIntegralGreat"))) add(" and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) >= @accmin", "@accmin", RmSql.Dec(Val(dic, "txtIntegralGreat")));
            if (Yes(Val(dic, "ckIntegralLess"))) add(" and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) <= @accmax", "@accmax", RmSql.Dec(Val(dic, "txtIntegralLess")));
            if (Yes(Val(dic, "ckSaleAmtGreatOrEqualTo"))) add(" and isnull(a.consum_amt, 0) >= @amtmin", "@amtmin", RmSql.Dec(Val(dic, "txtSaleAmtGreat")));
            if (Yes(Val(dic, "ckSaleAmtLessOrEqualTo"))) add(" and isnull(a.consum_amt, 0) <= @amtmax", "@amtmax", RmSql.Dec(Val(dic, "txtSaleAmtLess")));
            // Registered in the last N days: oper_date on or after today minus N.
            if (Yes(Val(dic, "ckRegisterDay"))) add(" and a.oper_date >= @reg", "@reg", DateTime.Today.AddDays(-(double)RmSql.Dec(Val(dic, "txtNumRegisterDay"))));
            // No purchase in the last N days, including members who have never bought. The next
            // condition is the opposite: bought within N days.
            if (Yes(Val(dic, "ckNotSaleDay"))) add(" and (a.vip_date is null or a.vip_date < @notsale)", "@notsale", DateTime.Today.AddDays(-(double)RmSql.Dec(Val(dic, "txtNumNotSaleDay"))));
            if (Yes(Val(dic, "ckLastSaleDay"))) add(" and a.vip_date >= @lastsale", "@lastsale", DateTime.Today.AddDays(-(double)RmSql.Dec(Val(dic, "txtNumLastSaleDay"))));
            // Both spellings of the key are accepted, and the capitalised one wins.
            string isVipOnly = Val(dic, "IsVipOnly") != "" ? Val(dic, "IsVipOnly") : Val(dic, "isVipOnly");
            string login = Val(dic, "LoginBranchNo") != "" ? Val(dic, "LoginBranchNo") : Val(dic, "loginBranchNo");
            // A login limited to its own members sees only members of its branch. Otherwise, with
            // area management on and an area login, only members of branches in areaNo are shown.
            if (isVipOnly == "1") add(" and a.branch_no = @login", "@login", login);
            else if (Yes(Val(dic, "VipManageByArea") + Val(dic, "vipManageByArea")) && Yes(Val(dic, "isAreaLogin"))) add(" and a.branch_no in (select branch_no from t_bd_branch_info where branch_clsno = @area)", "@area", Val(dic, "areaNo"));
            if (Yes(Val(dic, "sale_flag")) && Val(dic, "sale_id") != "") add(" and a.sale_id = @sale", "@sale", Val(dic, "sale_id"));
            return sb.ToString();
        }

        public PagingBase GetGiftVipInfo(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // Paged by card id.
            DAL.PagingHelper.Fill(pb, Members(dic, ps), "card_id", ps.ToArray());
            return pb;
        }

        public DataTable GetGiftVipInfoData(Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // The same query without paging, sorted by card id.
            return DAL.DBHelper.GetData(Members(dic, ps) + " order by a.card_id", ps.ToArray());
        }

        public List<t_vip_mk_plan_vip> GetGiftVipInfo(Dictionary<string, string> dic)
        {
            // Keeps only the card ids, in the shape the plan's member list uses.
            return GetGiftVipInfoData(dic).Rows.Cast<DataRow>().Select(r => new t_vip_mk_plan_vip { card_id = RmSql.Str(r["card_id"]) }).ToList();
        }

        /// <summary>Gift goods of the plan (PlanFlag "1" with plan_no) or goods to choose by code or name (ucItemInfo).</summary>
        public PagingBase GetGiftGoodsInfo(PagingBase pb, Dictionary<string, string> dic)
        {
            if (Val(dic, "PlanFlag") == "1")
            {
                // The plan's own gift goods with their saved send_num.
                return RmSql.Page(pb, "select p.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price, p.send_num from t_vip_mk_plan_item p left join t_bd_item_info i on i.item_no = p.item_no where p.plan_no = @p0", "item_no", Val(dic, "plan_no"));
            }
            // Searches code or name anywhere, offering send_num 1 by default. An empty ucItemInfo
            // becomes "%%", which lists every item.
            return RmSql.Page(pb, "select item_no, item_subno, item_name, unit_no, sale_price, 1 as send_num from t_bd_item_info where item_no like @p0 or item_name like @p0", "item_no", "%" + Val(dic, "ucItemInfo") + "%");
        }

        /// <summary>The member groups (t_vip_marketing_group_master: flow_id, group_name, brief_desc).</summary>
        public DataTable GetVipMarketingGroups()
        {
            return RmSql.Query("select flow_id, group_name, brief_desc from t_vip_marketing_group_master order by flow_id");
        }

        public DataTable GetBabySectionList()
        {
            return RmSql.Query("select * from t_vip_baby_section_set order by section_id");
        }

        /// <summary>The baby section's timer type (t_vip_baby_section_set.time_type: "0" days, "1" months) as the page shows it
        /// (toText) or back from the shown text to the code; any other value is returned as it is.</summary>
        public string GetBabyTimerType(string value, bool toText)
        {
            // Column 0 holds the code and column 1 the text. toText looks up a code and returns
            // its text, and otherwise the reverse.
            string[,] types = { { "0", "天" }, { "1", "月" } };
            for (int i = 0; i < types.GetLength(0); i++)
            {
                // The input is trimmed only for comparing. For example, ("1", true) gives "月" and
                // ("天", false) gives "0".
                if ((value ?? "").Trim() == types[i, toText ? 0 : 1]) return types[i, toText ? 1 : 0];
            }
            // Without a match the value is returned unchanged, untrimmed and possibly null.
            return value;
        }

        public DataTable GetBabySectionById(string sectionId)
        {
            return RmSql.Query("select * from t_vip_baby_section_set where section_id = @p0", sectionId);
        }
        #endregion

        #region 业态
        /// <summary>
        /// The reminders (mess_t_sys_system, read by 001's and 023's jobs) each business type has of its own: 母婴 ("0")
        /// the babies' birthdays, 美业 ("2") the technicians' appointments (技师预约) confirmed and cancelled.
        /// </summary>
        private static readonly Dictionary<string, string[,]> TypeReminders = new Dictionary<string, string[,]>
        {
            { "0", new[,] { { "vipbabybirthday", "宝宝生日" } } },
            { "2", new[,] { { "vipapp_confirm", "预约确认" }, { "vipapp_cancel", "取消预约" } } }
        };

        /// <summary>
        /// 处理默认(模板、方案) of the business type (setting business_type): its own reminders are there, once, not yet set
        /// up ('') as the other reminders start.
        /// </summary>
        public void HandleBussinessType(string businessType)
        {
            string[,] reminders;
            // Any other business type, including an empty one, writes nothing.
            if (!TypeReminders.TryGetValue((businessType ?? "").Trim(), out reminders)) return;
            for (int i = 0; i < reminders.GetLength(0); i++)
            {
                // Inserts the reminder with an empty value only if its id is not there yet, so a
                // second call changes nothing. Each reminder is a separate statement, not one
                // transaction.
                RmSql.Exec("insert into mess_t_sys_system (sys_var_id, sys_var_name, sys_var_value) select @p0, @p1, '' where not exists (select 1 from mess_t_sys_system where sys_var_id = @p0)", reminders[i, 0], reminders[i, 1]);
            }
        }
        #endregion
    }
}
