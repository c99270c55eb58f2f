/*
 * Maintains visit subjects and their details, and pages the members a visit can be planned for.
 * Subject reads join the type name from t_rm_vip_visit_cls, and an empty type number means every
 * type. The member searches all go through Members. It builds the shared conditions, appends the
 * caller's extra condition and hands one parameter list to the paging helper. Each caller
 * therefore puts its own parameters into that list before passing it in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 回访主题 (t_rm_vip_visit_master: subject, type, cycle in days, state) with its details (t_rm_vip_visit_detail),
    /// and the members a visit may be planned for.
    /// </summary>
    public class RMVipVisitMasterBll
    {
        /// <summary>
        /// The left join keeps a subject whose type row is missing, with visit_type null.
        /// </summary>
        private const string SubjectSql = "select m.visit_subjectno, m.visit_subject, m.visit_typeno, c.visit_type, m.visit_cycle, m.visit_state, m.visit_std from t_rm_vip_visit_master m left join t_rm_vip_visit_cls c on c.visit_typeno = m.visit_typeno";

        public DataTable GetVipVisitSubjectType(string typeNo)
        {
            // "@p0 = ''" makes a null or empty typeNo return every type, else only that one. The
            // subject queries below use the same form.
            return RmSql.Query("select visit_typeno, visit_type from t_rm_vip_visit_cls where @p0 = '' or visit_typeno = @p0 order by visit_typeno", typeNo ?? "");
        }

        /// <summary>The subjects of a type ("" all).</summary>
        public DataTable GetVipVisitSubjectMaster(string typeNo)
        {
            return RmSql.Query(SubjectSql + " where @p0 = '' or m.visit_typeno = @p0 order by m.visit_subjectno", typeNo ?? "");
        }

        public PagingBase GetVipVisitSubjectMaster(string typeNo, PagingBase pb)
        {
            return RmSql.Page(pb, SubjectSql + " where @p0 = '' or m.visit_typeno = @p0", "visit_subjectno", typeNo ?? "");
        }

        public PagingBase GetVipVisitSubjectDetail(string subjectNo, PagingBase pb)
        {
            return RmSql.Page(pb, "select visit_subjectno, visit_detailno, visit_detail, visit_stdt from t_rm_vip_visit_detail where visit_subjectno = @p0", "visit_detailno", subjectNo);
        }

        public bool Exists(string subjectNo, string typeNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_visit_master where visit_subjectno = @p0", subjectNo);
        }

        /// <summary>The subject has details.</summary>
        public bool ExistsSub(string subjectNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_visit_detail where visit_subjectno = @p0", subjectNo);
        }

        public string GetDetailCountBySubNo(string subjectNo)
        {
            // count(1) always yields a value, so this returns a number as text, "0" when the
            // subject has no details.
            return RmSql.Scalar("select count(1) from t_rm_vip_visit_detail where visit_subjectno = @p0", subjectNo).ToString();
        }

        public string GetObjectNameByObjectNo(string subjectNo)
        {
            return RmSql.Str(RmSql.Scalar("select visit_subject from t_rm_vip_visit_master where visit_subjectno = @p0", subjectNo));
        }

        public string GetObjectTypeNoByObject(string subjectNo)
        {
            return RmSql.Str(RmSql.Scalar("select visit_typeno from t_rm_vip_visit_master where visit_subjectno = @p0", subjectNo));
        }

        /// <summary>The subject of a detail.</summary>
        public string GetObjectNo(string detailNo)
        {
            return RmSql.Str(RmSql.Scalar("select visit_subjectno from t_rm_vip_visit_detail where visit_detailno = @p0", detailNo));
        }

        public int Insert(t_rm_vip_visit_master m)
        {
            return RmSql.Exec("insert into t_rm_vip_visit_master (visit_subjectno, visit_subject, visit_typeno, visit_cycle, visit_state, visit_std) values (@p0, @p1, @p2, @p3, @p4, @p5)", m.visit_subjectno, m.visit_subject, m.visit_typeno, m.visit_cycle, m.visit_state, m.visit_std);
        }

        public int Update(t_rm_vip_visit_master m)
        {
            return RmSql.Exec("update t_rm_vip_visit_master set visit_subject = @p1, visit_typeno = @p2, visit_cycle = @p3, visit_state = @p4, visit_std = @p5 where visit_subjectno = @p0", m.visit_subjectno, m.visit_subject, m.visit_typeno, m.visit_cycle, m.visit_state, m.visit_std);
        }

        public int UpdateVisitMaster(string subject, string subjectNo, int cycle, int state)
        {
            // Only name, cycle and state change; type and standard stay. subjectNo is bound to @p1
            // here, not @p0.
            return RmSql.Exec("update t_rm_vip_visit_master set visit_subject = @p0, visit_cycle = @p2, visit_state = @p3 where visit_subjectno = @p1", subject, subjectNo, cycle, state);
        }

        public int DelSubjectMaster(string subjectNo)
        {
            // The subject's details are not removed here; DelSubjectDetail deletes them one at a
            // time.
            return RmSql.Exec("delete from t_rm_vip_visit_master where visit_subjectno = @p0", subjectNo);
        }

        public int DelSubjectDetail(string subjectNo, string detailNo)
        {
            return RmSql.Exec("delete from t_rm_vip_visit_detail where visit_subjectno = @p0 and visit_detailno = @p1", subjectNo, detailNo);
        }

        /// <summary>Member levels the login may use (by area when members are managed by area).</summary>
        public DataTable GetVipCardType(string branchNo, string vipManageByArea, bool isAreaOper, string areaNo)
        {
            // Delegates to RMVipTypeBll.Select, so the area rule for levels applies here too.
            return new RMVipTypeBll().Select(branchNo, vipManageByArea, isAreaOper, areaNo);
        }

        #region 回访会员
        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        /// <summary>The members of the page's conditions (level, sex, branch, card) within the login's scope, plus <paramref name="extra"/>.</summary>
        private static PagingBase Members(PagingBase pb, Dictionary<string, string> dic, string extra, List<SqlParameter> ps, string order = "card_id")
        {
            // Only cards whose card_status is null or "0" are listed. now_acc_num is acc_num minus
            // dec_num, with nulls as 0.
            var sb = new StringBuilder("select a.card_id, a.card_no, a.vip_name, a.vip_sex, a.vip_tel, a.mobile, a.card_type, t.type_name, a.branch_no, a.birthday, a.oper_date, a.vip_date, a.consum_amt, isnull(a.acc_num, 0) - isnull(a.dec_num, 0) as now_acc_num from t_rm_vip_info a left join t_rm_vip_type t on t.type_id = a.card_type where isnull(a.card_status, '0') = '0'");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            // For level, sex and branch, "" or "ALL" means no filter. Card id and card number
            // match anywhere in the text.
            if (Val(dic, "card_type") != "" && Val(dic, "card_type") != "ALL") add(" and a.card_type = @type", "@type", Val(dic, "card_type"));
            if (Val(dic, "vip_sex") != "" && Val(dic, "vip_sex") != "ALL") add(" and a.vip_sex = @sex", "@sex", Val(dic, "vip_sex"));
            if (Val(dic, "branch_no") != "" && Val(dic, "branch_no") != "ALL") add(" and a.branch_no = @branch", "@branch", Val(dic, "branch_no"));
            if (Val(dic, "card_id") != "") add(" and a.card_id like @card", "@card", "%" + Val(dic, "card_id") + "%");
            if (Val(dic, "card_no") != "") add(" and a.card_no like @cardno", "@cardno", "%" + Val(dic, "card_no") + "%");
            // IsVipOnly "1" keeps only members of LoginBranchNo. Otherwise, area management "1"
            // with IsAreaOper "true" (any case) keeps members of branches in area CBranchAearNo;
            // else no scope filter applies.
            if (Val(dic, "IsVipOnly") == "1") add(" and a.branch_no = @login", "@login", Val(dic, "LoginBranchNo"));
            else if (Val(dic, "VipManageByArea") == "1" && Val(dic, "IsAreaOper").ToLower() == "true") add(" and a.branch_no in (select branch_no from t_bd_branch_info where branch_clsno = @area)", "@area", Val(dic, "CBranchAearNo"));
            // The salesman filter needs sale_flag "1" or "true" and a non-empty sale_id.
            if ((Val(dic, "sale_flag") == "1" || Val(dic, "sale_flag").ToLower() == "true") && Val(dic, "sale_id") != "") add(" and a.sale_id = @sale", "@sale", Val(dic, "sale_id"));
            // extra is appended as given after every built condition, so it must start with " and"
            // and its parameters must already be in ps.
            sb.Append(extra);
            DAL.PagingHelper.Fill(pb, sb.ToString(), order, ps.ToArray());
            return pb;
        }

        public PagingBase GetVipInfo(PagingBase pb, Dictionary<string, string> dic)
        {
            return Members(pb, dic, "", new List<SqlParameter>());
        }

        public PagingBase GetVipInfo2(PagingBase pb, Dictionary<string, string> dic)
        {
            return Members(pb, dic, "", new List<SqlParameter>());
        }

        /// <summary>Members whose birthday falls within dic["birth_day"] days from today.</summary>
        public PagingBase GetVipInfo3ByBirth(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var days = new List<string>();
            // Example: birth_day "3" gives today and the next three days as four "MM-dd" strings,
            // running across the year end without special handling.
            for (int i = 0; i <= (int)RmSql.Dec(Val(dic, "birth_day")); i++) days.Add(DateTime.Today.AddDays(i).ToString("MM-dd"));
            // Style 120 formats the birthday as yyyy-mm-dd, so characters 6 to 10 are its MM-dd,
            // matched whatever the birth year.
            return Members(pb, dic, " and a.birthday is not null and substring(convert(varchar(10), a.birthday, 120), 6, 5) in (" + RmSql.In("d", days, ps) + ")", ps);
        }

        /// <summary>Members who joined within the last dic["new_day"] days.</summary>
        public PagingBase GetVipInfo3ByNew(PagingBase pb, Dictionary<string, string> dic)
        {
            // Keeps members whose oper_date is on or after midnight of the day new_day days back.
            var ps = new List<SqlParameter> { new SqlParameter("@since", DateTime.Today.AddDays(-(double)RmSql.Dec(Val(dic, "new_day")))) };
            return Members(pb, dic, " and a.oper_date >= @since", ps);
        }

        /// <summary>Members who haven't bought for dic["sale_day"] days.</summary>
        public PagingBase GetVipInfo3BySaleDay(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@before", DateTime.Today.AddDays(-(double)RmSql.Dec(Val(dic, "sale_day")))) };
            // A null vip_date counts as not bought, so such members are always included.
            return Members(pb, dic, " and (a.vip_date is null or a.vip_date < @before)", ps);
        }

        /// <summary>Members who spent at least dic["sale_money"].</summary>
        public PagingBase GetVipInfo3BySaleMoney(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@money", RmSql.Dec(Val(dic, "sale_money"))) };
            // A null consum_amt counts as 0, so those members only match when sale_money is 0 or
            // less.
            return Members(pb, dic, " and isnull(a.consum_amt, 0) >= @money", ps);
        }

        /// <summary>Members holding at least dic["sale_score"] points.</summary>
        public PagingBase GetVipInfo3BySaleScore(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@score", RmSql.Dec(Val(dic, "sale_score"))) };
            // Uses the same balance as now_acc_num: acc_num minus dec_num, with nulls as 0.
            return Members(pb, dic, " and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) >= @score", ps);
        }
        #endregion
    }
}
