using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    /// <summary>
    /// 审核记库存: what an approved sheet that moves goods does to the stock (t_im_branch_stock, by the master's
    /// branch_no and the lines' item_no, as the stock queries and the validators read it). Receipts (PI 采购收货,
    /// DI 配送收货, RI 批发退货) add the lines' real_qty, issues (RO 采购退货, DO 配送出库, JO 报损, SS 批发出库) take it
    /// off, a stock-take (CR 盘点) sets the counted quantity; orders and the other sheets move nothing. The
    /// approvals (024's SheetManageBLL and PosServiceBll, 027's BaseSheetAppService) run these statements once
    /// they have marked the sheet approved.
    /// </summary>
    public static class SheetStockService
    {
        private static readonly Dictionary<string, Tuple<string, string, int>> Moves = new Dictionary<string, Tuple<string, string, int>>
        {
            { "PI", Tuple.Create("t_pm_sheet_master", "t_pm_sheet_detail", 1) },
            { "RO", Tuple.Create("t_pm_sheet_master", "t_pm_sheet_detail", -1) },
            { "DI", Tuple.Create("t_im_sheet_master", "t_im_sheet_detail", 1) },
            { "DO", Tuple.Create("t_im_sheet_master", "t_im_sheet_detail", -1) },
            { "JO", Tuple.Create("t_im_sheet_master", "t_im_sheet_detail", -1) },
            { "SS", Tuple.Create("t_wm_sheet_master", "t_wm_sheet_detail", -1) },
            { "RI", Tuple.Create("t_wm_sheet_master", "t_wm_sheet_detail", 1) },
            { "CR", Tuple.Create("t_im_check_master", "t_im_check_detail", 0) }
        };

        /// <summary>
        /// The statements that move the stock of the sheet's lines (none for a sheet type that moves no goods):
        /// a stock row for each item the store has none of, then the rows changed by the lines' quantities.
        /// </summary>
        public static List<KeyValuePair<string, SqlParameter[]>> Statements(string transNo, string sheetNo)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            Tuple<string, string, int> move;
            if (transNo == null || !Moves.TryGetValue(transNo.Trim(), out move))
            {
                return statements;
            }
            string lines = "(select m.branch_no, d.item_no, sum(isnull(d.real_qty, 0)) qty from " + move.Item1 + " m join " + move.Item2
                + " d on d.sheet_no = m.sheet_no where m.sheet_no = @sheet_no group by m.branch_no, d.item_no) l";
            string match = " where l.branch_no = t_im_branch_stock.branch_no and l.item_no = t_im_branch_stock.item_no";
            string qty = "(select l.qty from " + lines + match + ")";
            statements.Add(Statement("insert into t_im_branch_stock (branch_no, item_no, stock_qty, min_qty, max_qty, oper_date) select l.branch_no, l.item_no, 0, 0, 0, @now from "
                + lines + " where not exists (select 1 from t_im_branch_stock s where s.branch_no = l.branch_no and s.item_no = l.item_no)", sheetNo));
            statements.Add(Statement("update t_im_branch_stock set stock_qty = " + (move.Item3 == 0 ? qty : "isnull(stock_qty, 0) + " + move.Item3 + " * " + qty)
                + ", oper_date = @now where exists (select 1 from " + lines + match + ")", sheetNo));
            return statements;
        }

        private static KeyValuePair<string, SqlParameter[]> Statement(string sql, string sheetNo)
        {
            return new KeyValuePair<string, SqlParameter[]>(sql, new[] { new SqlParameter("@sheet_no", sheetNo ?? string.Empty), new SqlParameter("@now", DateTime.Now) });
        }
    }
}
