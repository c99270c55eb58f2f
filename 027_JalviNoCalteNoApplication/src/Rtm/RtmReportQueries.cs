/*
 * Holds the sales line row and the SQL the retail line reports share. SaleFilters puts the common
 * conditions on a ReportFilter: the date range, a store prefix, exact matches on receipt, item,
 * cashier, salesman, card and sell way, and the operator's granted stores. SaleLines runs it first
 * and then builds the line query over t_rm_saleflow with store and item names joined in, so the
 * filter text is complete before it is appended.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 销售流水报表行: one line of a till receipt (t_rm_saleflow).
    /// </summary>
    public class SaleFlowRowDTO
    {
        public string flow_no { get; set; }
        public decimal? flow_id { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
        public string sell_way { get; set; }
        public decimal? sale_qnty { get; set; }
        public decimal? sale_price { get; set; }
        public decimal? sale_money { get; set; }
        public string oper_id { get; set; }
        public string sale_man { get; set; }
        public string card_id { get; set; }
    }

    /// <summary>
    /// 零售报表的共同条件: date, store, receipt, item, cashier, salesman and card as the page asks,
    /// in the operator's branches.
    /// </summary>
    internal static class RtmReportSql
    {
        public static void SaleFilters(ReportFilter f, List<string> grants)
        {
            f.DateRange("f.oper_date");
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                // Prefix match: a code 01 becomes 01%, which takes 01 and every store code
                // starting with it, such as 0101.
                f.Add("f.branch_no like @branchNo", "@branchNo", branch + "%");
            }
            f.Equal("f.flow_no", "@flowNo", "flowNo", "flow_no");
            f.Equal("f.item_no", "@itemNo", "itemNo", "item_no");
            f.Equal("f.oper_id", "@cashier", "operId", "oper_id");
            f.Equal("f.sale_man", "@saleMan", "saleMan", "sale_man", "saleId");
            f.Equal("f.card_id", "@cardId", "cardId", "card_id");
            f.Equal("f.sell_way", "@sellWay", "sellWay", "sell_way");
            f.Branches("f.branch_no", grants);
        }

        /// <summary>销售流水: the lines, newest receipt last.</summary>
        public static string SaleLines(ReportFilter f, List<string> grants, string extraWhere)
        {
            SaleFilters(f, grants);
            // Left joins keep a line whose store or item has no master row, with a null name;
            // lines run by date, then receipt, then line number.
            return "select f.flow_no, f.flow_id, f.oper_date, f.branch_no, b.branch_name, f.item_no, i.item_name, i.unit_no, f.sell_way,"
                + " f.sale_qnty, f.sale_price, f.sale_money, f.oper_id, f.sale_man, f.card_id, f.item_sn"
                + " from t_rm_saleflow f left join t_bd_branch_info b on b.branch_no = f.branch_no"
                + " left join t_bd_item_info i on i.item_no = f.item_no"
                + " where 1 = 1" + extraWhere + f.Where + " order by f.oper_date, f.flow_no, f.flow_id";
        }
    }
}
