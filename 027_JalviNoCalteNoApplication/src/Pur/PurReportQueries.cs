/*
 * Builds the purchase report SQL over t_pm_sheet_master and t_pm_sheet_detail. SheetFilters adds
 * the shared page filters to the ReportFilter. ArrivalRate and ItemQuery build a per-line source
 * query and pass it to ReportGrouping.Grouped with their sum list. The two abstract services pass
 * their fixed grouping, and sheet kind, from BuildSql. The row types work out their rates and
 * average price from the summed columns after loading.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行: ordered (approved purchase orders, PO) against received (approved purchase
    /// receipts, PI, that name the order in voucher_no) quantity and amount.
    /// </summary>
    public class ArrivalRateRowDTO
    {
        public decimal? order_qty { get; set; }
        public decimal? order_amt { get; set; }
        public decimal? in_qty { get; set; }
        public decimal? in_amt { get; set; }

        /// <summary>数量到货率 %</summary>
        public decimal? qty_rate { get { return Rate(in_qty, order_qty); } }

        /// <summary>金额到货率 %</summary>
        public decimal? amt_rate { get { return Rate(in_amt, order_amt); } }

        /// <summary>
        /// Percentage of part in whole, rounded to two places. A null or zero whole gives null
        /// instead of dividing, and a null part counts as zero. For example, 45 received of 60
        /// ordered gives 45 * 100 / 60 = 75.00.
        /// </summary>
        internal static decimal? Rate(decimal? part, decimal? whole)
        {
            return (whole ?? 0) == 0 ? (decimal?)null : Math.Round((part ?? 0) * 100 / whole.Value, 2);
        }
    }

    /// <summary>
    /// 采购(退货)商品查询行: quantity and amount of the approved sheets of one kind.
    /// </summary>
    public class PurchaseItemRowDTO
    {
        /// <summary>
        /// valid_price divides sub_amt by real_qty, rounded to four places, so 100 / 3 = 33.3333; a
        /// null or zero quantity gives null.
        /// </summary>
        public decimal? real_qty { get; set; }
        public decimal? sub_amt { get; set; }

        /// <summary>平均进价</summary>
        public decimal? valid_price { get { return (real_qty ?? 0) == 0 ? (decimal?)null : Math.Round((sub_amt ?? 0) / real_qty.Value, 4); } }
    }

    /// <summary>
    /// 采购报表的共同条件: approved sheets of store/date/supplier/item/class/brand as the page
    /// asks, in the operator's branches.
    /// </summary>
    internal static class PurReportSql
    {
        /// <summary>
        /// The conditions refer to the master as m and the detail as d, so every query that uses
        /// them must alias its tables the same way. Class and brand are matched through item-number
        /// subqueries on t_bd_item_info, class by prefix.
        /// </summary>
        public static void SheetFilters(ReportFilter f, List<string> grants)
        {
            f.DateRange("m.oper_date");
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                f.Add("m.branch_no like @branchNo", "@branchNo", branch + "%");
            }
            f.Equal("m.supcust_no", "@supcustNo", "supplyNo", "supcust_no", "supcustNo");
            f.Equal("m.sheet_no", "@sheetNo", "sheetNo", "sheet_no");
            f.Equal("d.item_no", "@itemNo", "itemNo", "item_no");
            string cls = f.Str("itemClsno", "item_clsno", "clsNo");
            if (cls != null)
            {
                f.Add("d.item_no in (select item_no from t_bd_item_info where item_clsno like @clsNo)", "@clsNo", cls + "%");
            }
            string brand = f.Str("itemBrand", "item_brand", "brandNo");
            if (brand != null)
            {
                f.Add("d.item_no in (select item_no from t_bd_item_info where item_brand = @brandNo)", "@brandNo", brand);
            }
            f.Branches("m.branch_no", grants);
        }

        /// <summary>到货率: one row per purchase order line, grouped as the report asks.</summary>
        public static string ArrivalRate(ReportFilter f, List<string> grants, string grouping)
        {
            // The filters are added first because f.Where is read when the source text is built.
            SheetFilters(f, grants);
            // Received quantity counts only approved PI sheets whose voucher_no is this order's
            // sheet number, for the same item; it serves as a correlated subquery for each order
            // line.
            string received = "from t_pm_sheet_master pm join t_pm_sheet_detail pd on pd.sheet_no = pm.sheet_no"
                + " where pm.trans_no = 'PI' and pm.approve_flag = '1' and pm.voucher_no = m.sheet_no and pd.item_no = d.item_no";
            // isnull turns missing receipts into 0. An order line of 60 with receipts of 30 and 15
            // gives in_qty 45, and one with no receipts gives 0 rather than null.
            string source = "select m.sheet_no, m.oper_date, m.branch_no, m.supcust_no, d.item_no,"
                + " isnull(d.real_qty, 0) order_qty, isnull(d.sub_amt, 0) order_amt,"
                + " isnull((select sum(pd.real_qty) " + received + "), 0) in_qty,"
                + " isnull((select sum(pd.sub_amt) " + received + "), 0) in_amt"
                + " from t_pm_sheet_master m join t_pm_sheet_detail d on d.sheet_no = m.sheet_no"
                + " where m.trans_no = 'PO' and m.approve_flag = '1'" + f.Where;
            // The sum list refers to the source columns through alias o.
            return ReportGrouping.Grouped(source, grouping,
                "sum(o.order_qty) order_qty, sum(o.order_amt) order_amt, sum(o.in_qty) in_qty, sum(o.in_amt) in_amt");
        }

        /// <summary>采购/退货商品查询: the lines of approved sheets of transNo (PI or RO), grouped.</summary>
        public static string ItemQuery(ReportFilter f, List<string> grants, string transNo, string grouping)
        {
            SheetFilters(f, grants);
            // Same filters and line source as the arrival rate, without the receipt subqueries;
            // transNo picks the sheet kind.
            string source = "select m.sheet_no, m.oper_date, m.branch_no, m.supcust_no, d.item_no, isnull(d.real_qty, 0) real_qty, isnull(d.sub_amt, 0) sub_amt"
                + " from t_pm_sheet_master m join t_pm_sheet_detail d on d.sheet_no = m.sheet_no"
                + " where m.trans_no = '" + transNo + "' and m.approve_flag = '1'" + f.Where;
            return ReportGrouping.Grouped(source, grouping, "sum(o.real_qty) real_qty, sum(o.sub_amt) sub_amt");
        }
    }

    /// <summary>到货率报表服务: the arrival-rate reports differ only in their grouping.</summary>
    public abstract class ArrivalRateReportAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : ArrivalRateRowDTO, new()
    {
        /// <summary>
        /// Fixed by the concrete report; the grouping is the only thing the arrival-rate reports
        /// vary.
        /// </summary>
        private readonly string _grouping;

        protected ArrivalRateReportAppService(string grouping)
        {
            _grouping = grouping;
        }

        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            return PurReportSql.ArrivalRate(f, grantBranches, _grouping);
        }
    }

    /// <summary>采购/退货商品查询服务: one query, the sheet kind and the grouping as its parameters.</summary>
    public abstract class PurchaseItemReportAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : PurchaseItemRowDTO, new()
    {
        /// <summary>
        /// The sheet kind, PI or RO, passed to ItemQuery together with the grouping.
        /// </summary>
        private readonly string _transNo;
        private readonly string _grouping;

        protected PurchaseItemReportAppService(string transNo, string grouping)
        {
            _transNo = transNo;
            _grouping = grouping;
        }

        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            return PurReportSql.ItemQuery(f, grantBranches, _transNo, _grouping);
        }
    }
}
