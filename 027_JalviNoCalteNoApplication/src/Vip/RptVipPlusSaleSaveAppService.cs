/*
 * Lists members' stored-value lines (t_rm_vip_savelist) one by one. VipReportSql.SaveLines applies
 * the shared member filters and an optional oper_type. BuildSql only wraps that query and fixes
 * the order.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员储值报表行: one stored-value line (充值 CZ, 退款 TK, 消费) of a member.
    /// </summary>
    public partial class RptVipPlusSaleSaveDTO
    {
        public string flow_no { get; set; }
        public Nullable<DateTime> ope_date { get; set; }
        public string branch_no { get; set; }
        public string card_id { get; set; }
        public string card_no { get; set; }
        public string vip_name { get; set; }
        public string oper_type { get; set; }
        public string oper_des { get; set; }
        /// <summary>
        /// consum_amt and real_amt come back as 0 when the source value is null; remain_amt is
        /// passed through and can stay null.
        /// </summary>
        public decimal? consum_amt { get; set; }
        public decimal? real_amt { get; set; }
        public decimal? remain_amt { get; set; }
    }

    /// <summary>
    /// 会员储值报表服务
    /// </summary>
    public partial class RptVipPlusSaleSaveAppService : SqlReportAppService<RptVipPlusSaleSaveDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // Wrapping the lines in a derived table o lets the order by use their output names.
            // Sorting by ope_date first and flow_no second keeps lines of the same moment in a
            // fixed order.
            return "select * from (" + VipReportSql.SaveLines(f, grantBranches, branchNo) + ") o order by o.ope_date, o.flow_no";
        }
    }
}
