/*
 * Line-level purchase query. BuildSql lists every line of the approved PI and RO sheets, joins in
 * the branch, supplier and item names, and makes returns negative, so summing real_qty or sub_amt
 * over the result gives the net purchase.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 采购明细查询行: one line of an approved purchase receipt (PI) or return (RO); a return's
    /// quantity and amount count negative.
    /// </summary>
    public partial class RptPurchaseDetailQueryDTO
    {
        public string sheet_no { get; set; }
        public string trans_no { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public decimal? real_qty { get; set; }
        public decimal? valid_price { get; set; }
        public decimal? sub_amt { get; set; }
    }

    /// <summary>
    /// 采购明细查询服务
    /// </summary>
    public partial class RptPurchaseDetailQueryAppService : SqlReportAppService<RptPurchaseDetailQueryDTO>
    {
        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            // Runs before f.Where is read, so the conditions it adds to f reach the query.
            PurReportSql.SheetFilters(f, grantBranches);
            // Adds the m.trans_no condition to f under @transNo, looked up by the keys transNo and
            // trans_no.
            f.Equal("m.trans_no", "@transNo", "transNo", "trans_no");
            // An RO line with real_qty 3 and sub_amt 30 comes out as -3 and -30, while valid_price
            // keeps its sign. The left joins keep lines whose branch, supplier or item has no info
            // row, giving them null names. Rows come in date, sheet and row_id order.
            return "select m.sheet_no, m.trans_no, m.oper_date, m.branch_no, b.branch_name, m.supcust_no, s.sup_name,"
                + " d.item_no, i.item_name, i.unit_no,"
                + " case when m.trans_no = 'RO' then -isnull(d.real_qty, 0) else isnull(d.real_qty, 0) end real_qty, d.valid_price,"
                + " case when m.trans_no = 'RO' then -isnull(d.sub_amt, 0) else isnull(d.sub_amt, 0) end sub_amt"
                + " from t_pm_sheet_master m join t_pm_sheet_detail d on d.sheet_no = m.sheet_no"
                + " left join t_bd_branch_info b on b.branch_no = m.branch_no"
                + " left join t_bd_supcust_info s on s.supcust_no = m.supcust_no"
                + " left join t_bd_item_info i on i.item_no = d.item_no"
                + " where m.trans_no in ('PI', 'RO') and m.approve_flag = '1'" + f.Where
                + " order by m.oper_date, m.sheet_no, d.row_id";
        }
    }
}
