/*
 * Totals the paid gift certificates per paying store and certificate type. BuildSql adds the
 * page's filters to the ReportFilter and returns one grouped SQL statement.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Prc
{
    /// <summary>
    /// 礼品券消费统计行: the certificates paid (pay_date) at one store, by certificate type.
    /// </summary>
    public partial class CustRptGiftPayDTO
    {
        public string pay_branch { get; set; }
        public string branch_name { get; set; }
        public string gift_type { get; set; }
        public int cert_count { get; set; }
        public decimal? gift_money { get; set; }
    }

    /// <summary>
    /// 礼品券消费统计服务
    /// </summary>
    public partial class CustRptGiftPayAppService : SqlReportAppService<CustRptGiftPayDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            f.DateRange("g.pay_date");
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                // Prefix match, so branch 01 also takes stores 0101 and 0102.
                f.Add("g.pay_branch like @branchNo", "@branchNo", branch + "%");
            }
            f.Equal("g.gift_type", "@giftType", "giftType", "gift_type");
            f.Branches("g.pay_branch", grantBranches);
            // The left join keeps certificates whose paying store has no branch row, with a null
            // name. isnull makes null amounts count as zero, so certificates of 50, 50 and null
            // give gift_money 100 and cert_count 3.
            return "select g.pay_branch, b.branch_name, g.gift_type, count(*) cert_count, sum(isnull(g.gift_money, 0)) gift_money"
                + " from t_rm_gift_certificate g left join t_bd_branch_info b on b.branch_no = g.pay_branch"
                + " where g.pay_date is not null" + f.Where
                + " group by g.pay_branch, b.branch_name, g.gift_type order by g.pay_branch, g.gift_type";
        }
    }
}
