/*
 * Queries and records member visits in t_rm_vip_visit, each joined to its member in t_rm_vip_info.
 * Page filters arrive as a string dictionary: Val reads and trims them, and Where turns the set
 * ones into an SQL condition and adds its parameters to the caller's list. That same list then
 * goes with the SQL to the paging or data helper. satisfaction_degree holds one digit mark per
 * question of the subject, and SplitMarks and GetAllVisit read it by position. Reviewing a visit
 * can also credit reward points and log them in t_rm_vip_acclist in the same statement list.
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
    /// 会员回访 (t_rm_vip_visit: a planned or done visit of a member on a subject; visit_status "0" planned, "1" done).
    /// </summary>
    public class RMVipVisitBll
    {
        /// <summary>
        /// visit_id repeats flow_no. A visit whose card_id has no member row still comes back, with
        /// the member columns null.
        /// </summary>
        private const string VisitSql = "select v.flow_no, v.flow_no as visit_id, v.card_id, a.card_no, a.vip_name, a.mobile, v.visit_typeno, v.visit_type, v.visit_subjectno, v.visit_subject, v.visit_date, v.visit_content, v.visit_way, v.visit_status, v.satisfaction_degree, v.visit_oper_id, v.branch_no, v.com_flag, v.review_acc, v.review_gift from t_rm_vip_visit v left join t_rm_vip_info a on a.card_id = v.card_id";

        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            // A null dictionary, a missing key and a null value all read as "", so callers only
            // test for "".
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        private static string Where(Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            // "1 = 1" lets every filter start with " and"; GetVisitSale replaces this exact text.
            var sb = new StringBuilder(" where 1 = 1");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            // For branch and status, both "" and "ALL" mean no filter.
            if (Val(dic, "branch_no") != "" && Val(dic, "branch_no") != "ALL") add(" and v.branch_no = @branch", "@branch", Val(dic, "branch_no"));
            if (Val(dic, "sub_no") != "") add(" and v.visit_subjectno = @sub", "@sub", Val(dic, "sub_no"));
            if (Val(dic, "visit_status") != "" && Val(dic, "visit_status") != "ALL") add(" and v.visit_status = @status", "@status", Val(dic, "visit_status"));
            if (Val(dic, "card_id") != "") add(" and v.card_id like @card", "@card", "%" + Val(dic, "card_id") + "%");
            // oper_date_start and oper_date_end win over begindate and enddate. Convert.ToDateTime
            // throws on text it can't parse.
            string start = Val(dic, "oper_date_start") != "" ? Val(dic, "oper_date_start") : Val(dic, "begindate");
            string end = Val(dic, "oper_date_end") != "" ? Val(dic, "oper_date_end") : Val(dic, "enddate");
            if (start != "") add(" and v.visit_date >= @start", "@start", Convert.ToDateTime(start).Date);
            // The end day is inclusive: an end of day D becomes visit_date < D + 1 day, so visits
            // at any time of D match. The start is cut to midnight.
            if (end != "") add(" and v.visit_date < @end", "@end", Convert.ToDateTime(end).Date.AddDays(1));
            return sb.ToString();
        }

        public PagingBase GetVisitInfo(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, VisitSql + Where(dic, ps), "visit_date desc", ps.ToArray());
            return pb;
        }

        /// <summary>The visits of <see cref="GetVisitInfo"/> with their satisfaction marks as satisfaction_degree_1..7.</summary>
        public PagingBase GetAllVisitInfoss(PagingBase pb, Dictionary<string, string> dic)
        {
            GetVisitInfo(pb, dic);
            if (pb.ResultDt != null) SplitMarks(pb.ResultDt);
            return pb;
        }

        public DataTable GetAllVisitInfo(Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            return DAL.DBHelper.GetData(VisitSql + Where(dic, ps) + " order by v.visit_date desc", ps.ToArray());
        }

        /// <summary>
        /// One visit with its member (sex, birthday, spending, last purchase, points, salesman), the gift given (gif_no)
        /// and the seven satisfaction marks of satisfaction_degree as satisfaction_degree_1..7.
        /// </summary>
        public DataTable GetVisitInfos(decimal flowNo)
        {
            // The visit query is wrapped as a derived table to join member details and the
            // salesman. acc_num here is the visit's review_acc with null as 0, not the member's
            // balance.
            DataTable dt = RmSql.Query("select x.*, a.vip_sex, a.birthday, a.consum_amt, a.vip_date, a.memo, isnull(x.review_acc, 0) as acc_num, s.sale_name, x.review_gift as gif_no from (" + VisitSql + ") x left join t_rm_vip_info a on a.card_id = x.card_id left join t_rm_saleman s on s.sale_id = a.sale_id where x.flow_no = @p0", flowNo);
            return SplitMarks(dt);
        }

        private static DataTable SplitMarks(DataTable dt)
        {
            // The seven columns are added before any row is filled, so a table that already has
            // them makes the Add throw on the duplicate name.
            for (int i = 1; i <= 7; i++) dt.Columns.Add("satisfaction_degree_" + i);
            foreach (DataRow r in dt.Rows)
            {
                // Short marks are padded with "0": "31" gives "3", "1" and then five "0".
                // Characters past the seventh are ignored, and a non-digit becomes "0".
                string marks = RmSql.Str(r["satisfaction_degree"]).PadRight(7, '0');
                for (int i = 1; i <= 7; i++) r["satisfaction_degree_" + i] = char.IsDigit(marks[i - 1]) ? marks[i - 1].ToString() : "0";
            }
            return dt;
        }

        /// <summary>The details (questions) of a subject, the question text first: the pages read column 0 as the question.</summary>
        public DataTable GetAllDetail(string subjectNo)
        {
            return RmSql.Query("select visit_detail, visit_detailno, visit_stdt from t_rm_vip_visit_detail where visit_subjectno = @p0 order by visit_detailno", subjectNo);
        }

        public DataTable GetAllDetails(string subjectNo)
        {
            return GetAllDetail(subjectNo);
        }

        /// <summary>Sales of the visited members after their visit.</summary>
        public PagingBase GetVisitSale(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // The always-true head of Where is swapped for a done-status test, so only visits with
            // visit_status "1" count while the other filters still apply. Each visit pairs with
            // every payment of its card at or after the visit time, so one visit can give several
            // rows.
            DAL.PagingHelper.Fill(pb, "select v.flow_no, v.card_id, v.visit_date, v.visit_subject, p.flow_no as sale_flow_no, p.oper_date as sale_date, p.pay_amount from t_rm_vip_visit v join t_rm_payflow p on p.pay_card = v.card_id and p.oper_date >= v.visit_date" + Where(dic, ps).Replace(" where 1 = 1", " where v.visit_status = '1'"), "visit_date desc", ps.ToArray());
            return pb;
        }

        /// <summary>Visits of the chart's subject, branch, period and status ("" branch_power: every branch).</summary>
        private static string CardWhere(VisitCard card, string branchPower, List<SqlParameter> ps)
        {
            // The chart's fields are mapped onto Where's keys and follow its rules: empty or "ALL"
            // skips branch and status, and begindate and enddate bound visit_date by whole days.
            var dic = new Dictionary<string, string> { { "sub_no", card.visit_subject }, { "branch_no", card.branch_no }, { "visit_status", card.visitStatus }, { "begindate", card.beginTime }, { "enddate", card.endTime } };
            string where = Where(dic, ps);
            string[] branches = BdSql.Split(branchPower);
            // An empty branch power adds nothing and keeps every branch. Otherwise RmSql.In builds
            // the in-list, putting its parameters into the same ps.
            if (branches.Length > 0) where += " and v.branch_no in (" + RmSql.In("bp", branches, ps) + ")";
            return where;
        }

        /// <summary>
        /// One row per question of the subject (card.detail1..7, in satisfaction_degree) with count_1..count_4: how many of
        /// the visits gave that question the mark 1..4.
        /// </summary>
        public DataTable GetAllVisit(VisitCard card, string branchPower)
        {
            var ps = new List<SqlParameter>();
            DataTable visits = DAL.DBHelper.GetData("select v.satisfaction_degree from t_rm_vip_visit v" + CardWhere(card, branchPower, ps), ps.ToArray());
            var dt = new DataTable();
            dt.Columns.Add("satisfaction_degree");
            for (int k = 1; k <= 4; k++) dt.Columns.Add("count_" + k, typeof(int));
            string[] names = { card.detail1, card.detail2, card.detail3, card.detail4, card.detail5, card.detail6, card.detail7 };
            for (int q = 0; q < names.Length; q++)
            {
                // An unnamed question gets no row, but q keeps its position, so detail3 is still
                // read from the third mark when detail2 is empty.
                if (string.IsNullOrEmpty(names[q])) continue;
                DataRow row = dt.NewRow();
                row["satisfaction_degree"] = names[q];
                for (int k = 1; k <= 4; k++) row["count_" + k] = 0;
                foreach (DataRow v in visits.Rows)
                {
                    string marks = RmSql.Str(v["satisfaction_degree"]);
                    // Example: for marks "2410", q = 1 reads 4 and adds one to count_4, while q =
                    // 3 reads 0 and counts nothing. Marks outside 1..4 and strings shorter than q
                    // + 1 are skipped.
                    int mark = marks.Length > q && char.IsDigit(marks[q]) ? marks[q] - '0' : 0;
                    if (mark >= 1 && mark <= 4) row["count_" + mark] = (int)row["count_" + mark] + 1;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        public PagingBase GetAllVisitToPage(PagingBase pb, VisitCard card, string branchPower, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, VisitSql + CardWhere(card, branchPower, ps), "visit_date desc", ps.ToArray());
            return pb;
        }

        public bool ExistsVisitBySubjectId(string subjectNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_visit where visit_subjectno = @p0", subjectNo);
        }

        /// <summary>The member already has a visit of the subject on the day.</summary>
        public bool isExistVipVisit(string visitDate, string subjectNo, string cardId)
        {
            // The whole calendar day of visitDate matches, whatever its time part.
            DateTime d = Convert.ToDateTime(visitDate).Date;
            return RmSql.Any("select 1 from t_rm_vip_visit where card_id = @p0 and visit_subjectno = @p1 and visit_date >= @p2 and visit_date < @p3", cardId, subjectNo, d, d.AddDays(1));
        }

        public int Insert(t_rm_vip_visit m)
        {
            // A missing visit_date becomes now and an empty status becomes "0", so a visit is
            // planned unless told otherwise.
            return RmSql.Exec("insert into t_rm_vip_visit (card_id, visit_typeno, visit_type, visit_subjectno, visit_subject, visit_date, visit_content, visit_way, visit_status, satisfaction_degree, visit_oper_id, branch_no, com_flag) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                m.card_id, m.visit_typeno, m.visit_type, m.visit_subjectno, m.visit_subject, m.visit_date ?? DateTime.Now, m.visit_content, m.visit_way, string.IsNullOrEmpty(m.visit_status) ? "0" : m.visit_status, m.satisfaction_degree, m.visit_oper_id, m.branch_no, m.com_flag);
        }

        /// <summary>Plans a visit of the subject on the day for each card; the visits written.</summary>
        public int InsertVipVisit(string[] cardIds, string subjectNo, string visitDate, string operOrBranch)
        {
            // Subject name and type number come from the subject master, with the type name from
            // its type. When the subject isn't found they are written as "".
            DataRow subject = BdSql.First(RmSql.Query("select m.visit_subject, m.visit_typeno, c.visit_type from t_rm_vip_visit_master m left join t_rm_vip_visit_cls c on c.visit_typeno = m.visit_typeno where m.visit_subjectno = @p0", subjectNo));
            // Blank card ids are skipped and the rest trimmed. branch_no is copied from
            // t_rm_vip_info, so a card id with no member row inserts nothing. ToList builds every
            // statement before RmSql.Tran is called.
            var st = cardIds.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => RmSql.St("insert into t_rm_vip_visit (card_id, visit_typeno, visit_type, visit_subjectno, visit_subject, visit_date, visit_status, visit_oper_id, branch_no) select @p0, @p1, @p2, @p3, @p4, @p5, '0', @p6, branch_no from t_rm_vip_info where card_id = @p0",
                c.Trim(), subject == null ? "" : RmSql.Str(subject["visit_typeno"]), subject == null ? "" : RmSql.Str(subject["visit_type"]), subjectNo, subject == null ? "" : RmSql.Str(subject["visit_subject"]), Convert.ToDateTime(visitDate), operOrBranch)).ToList();
            string err = "";
            // On success the result is the number of statements built (one per non-blank card id);
            // on failure it is 0.
            return RmSql.Tran(st, ref err) ? st.Count : 0;
        }

        public int UpdateVisit(decimal flowNo, string content, string satisfaction, string status)
        {
            return RmSql.Exec("update t_rm_vip_visit set visit_content = @p1, satisfaction_degree = @p2, visit_status = @p3 where flow_no = @p0", flowNo, content, satisfaction, status);
        }

        /// <summary>
        /// Records the visit's result; on the first review (isUpdate) the member gets the reward points
        /// <paramref name="acc"/> with a points flow.
        /// </summary>
        public int UpdateVisitReview(decimal flowNo, t_rm_vip_visit m, decimal acc, string gift, bool isUpdate)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_visit set visit_content = @p1, satisfaction_degree = @p2, visit_status = @p3, visit_way = @p4, review_acc = @p5, review_gift = @p6 where flow_no = @p0", flowNo, m.visit_content, m.satisfaction_degree, m.visit_status, m.visit_way, acc, gift)
            };
            // Points are credited only when isUpdate is set and acc is not zero. Otherwise just
            // the visit row changes, though review_acc is still stored.
            if (isUpdate && acc != 0)
            {
                st.Add(RmSql.St("update t_rm_vip_info set acc_num = isnull(acc_num, 0) + @p1 where card_id = @p0", m.card_id, acc));
                // The points flow copies card_no, card type and branch from the member, takes
                // flow_no from the model and uses oper_type "HF". It goes in the same list as the
                // balance change.
                st.Add(RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, oper_des, oper_type, ope_date) select card_id, card_no, card_type, branch_no, @p1, 1, @p2, '回访奖励', 'HF', @p3 from t_rm_vip_info where card_id = @p0", m.card_id, m.flow_no, acc, DateTime.Now));
            }
            string err = "";
            // 1 when RmSql.Tran reports success, else 0; its error text is dropped.
            return RmSql.Tran(st, ref err) ? 1 : 0;
        }

        public int Delete(decimal flowNo)
        {
            return RmSql.Exec("delete from t_rm_vip_visit where flow_no = @p0", flowNo);
        }
    }
}
