/*
 * Lists gift certificates together with their member's name for the report pages. BuildSql turns
 * the page's filters into conditions on the ReportFilter and adds the member-only, login-store and
 * salesman conditions. It then restricts the rows to the granted sending branches and returns one
 * SQL statement. The left join to t_rm_vip_info keeps certificates with no member, whose vip_name
 * is then null.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// 礼券查询行: one gift certificate (t_rm_gift_certificate) with its member.
    /// </summary>
    public class GiftCertificateRowDTO
    {
        public string giftcert_no { get; set; }
        public string cert_code { get; set; }
        public string gift_type { get; set; }
        public decimal? gift_money { get; set; }
        public string plan_no { get; set; }
        public string status { get; set; }
        public string card_id { get; set; }
        public string vip_name { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public Nullable<DateTime> begin_date { get; set; }
        public Nullable<DateTime> end_date { get; set; }
        public string send_branch { get; set; }
        public Nullable<DateTime> pay_date { get; set; }
        public string pay_branch { get; set; }
    }

    /// <summary>
    /// 礼券查询服务: all certificates or the members' ones, one query with that as its parameter.
    /// IsVipOnly = 1 keeps the members of the login store, sale_flag the salesman's own members.
    /// </summary>
    public abstract class GiftCertificateReportAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : GiftCertificateRowDTO, new()
    {
        /// <summary>
        /// Set once by the concrete services: true for the member report, false for the
        /// all-certificates report.
        /// </summary>
        private readonly bool _membersOnly;

        protected GiftCertificateReportAppService(bool membersOnly)
        {
            _membersOnly = membersOnly;
        }

        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            f.DateRange("g.oper_date");
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                // Prefix match on the sending store, so 01 also takes 0101.
                f.Add("g.send_branch like @branchNo", "@branchNo", branch + "%");
            }
            f.Equal("g.status", "@status", "status");
            f.Equal("g.gift_type", "@giftType", "giftType", "gift_type");
            f.Equal("g.card_id", "@cardId", "cardId", "card_id");
            f.Equal("g.plan_no", "@planNo", "planNo", "plan_no");
            if (_membersOnly)
            {
                f.Add("isnull(g.card_id, '') <> ''");
            }
            if (f.Str("IsVipOnly") == "1")
            {
                // Certificates without a card number stay; carded ones stay only when the member's
                // branch_no is the login store, so a card of store 02 is dropped for login 01.
                f.Add("(isnull(g.card_id, '') = '' or v.branch_no = @loginBranch)", "@loginBranch", branchNo);
            }
            string saleId = f.Str("sale_id");
            // Applied only when sale_flag is set and a sale_id is given; it keeps certificates
            // without a card and those of members whose sale_id matches.
            if (f.Yes("sale_flag") && saleId != null)
            {
                f.Add("(isnull(g.card_id, '') = '' or v.sale_id = @vipSaleId)", "@vipSaleId", saleId);
            }
            f.Branches("g.send_branch", grantBranches);
            // where 1 = 1 gives the filter text a clause to follow even when no filter was added.
            return "select g.giftcert_no, g.cert_code, g.gift_type, g.gift_money, g.plan_no, g.status, g.card_id, v.vip_name, g.oper_date,"
                + " g.begin_date, g.end_date, g.send_branch, g.pay_date, g.pay_branch"
                + " from t_rm_gift_certificate g left join t_rm_vip_info v on v.card_id = g.card_id"
                + " where 1 = 1" + f.Where + " order by g.oper_date, g.giftcert_no";
        }
    }
}
