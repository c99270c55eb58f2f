using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 结算单 (t_fm_recpay_master RP/ZP/LY/DX..., and t_fm_recpay_gx_master CP): one unapproved sheet per counterparty at a
    /// time, the lines a sheet being edited holds (t_fm_recpay_detail under its temporary number), and the 联营/对账 lines
    /// made from the supplier's sales.
    /// </summary>
    public class FMRecpayMasterBll
    {
        /// <summary>
        /// Another sheet of the same type for the counterparty that is not approved yet (not <paramref name="sheetNo"/>);
        /// its number in <paramref name="otherSheetNo"/>. CP sheets are kept in t_fm_recpay_gx_master (sup_no).
        /// </summary>
        public bool ExistsNotApproveSheet(string supcustNo, string transNo, string sheetNo, ref string otherSheetNo)
        {
            string sql = (transNo ?? "").Trim() == "CP"
                ? "SELECT MIN(sheet_no) FROM t_fm_recpay_gx_master WHERE sup_no = @supcust_no"
                : "SELECT MIN(sheet_no) FROM t_fm_recpay_master WHERE supcust_no = @supcust_no";
            object found = DBHelper.GetSingle(sql + " AND trans_no = @trans_no AND ISNULL(approve_flag, '0') <> '1' AND sheet_no <> @sheet_no",
                BdSql.P("@supcust_no", (supcustNo ?? "").Trim()), BdSql.P("@trans_no", (transNo ?? "").Trim()), BdSql.P("@sheet_no", (sheetNo ?? "").Trim()));
            otherSheetNo = found == null ? "" : found.ToString().Trim();
            return found != null;
        }

        /// <summary>Takes the given lines (by voucher_no) out of the sheet being edited.</summary>
        public int DelTempSheet(string tempSheetNo, DataTable lines)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow row in lines.Rows)
            {
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "DELETE FROM t_fm_recpay_detail WHERE sheet_no = @sheet_no AND voucher_no = @voucher_no",
                    new[] { BdSql.P("@sheet_no", tempSheetNo), BdSql.P("@voucher_no", BdSql.Str(row["voucher_no"])) }));
            }
            return statements.Count == 0 ? 0 : DBHelper.ExecuteSqlTran(statements);
        }

        /// <summary>
        /// 联营结算: one line per branch (all, or <paramref name="branchNo"/>) with what the supplier's items sold between
        /// start and end (voucher_no = LY + branch + period end), replacing the sheet's earlier lines. Returns the lines
        /// written; 0 when the supplier sold nothing.
        /// </summary>
        public int InsertFM(string sheetNo, string startDate, string endDate, string supcustNo, string branchNo)
        {
            DateTime from, to;
            if (!DateTime.TryParse(startDate, out from) || !DateTime.TryParse(endDate, out to)) return 0;
            var ps = new List<SqlParameter> { BdSql.P("@supcust_no", (supcustNo ?? "").Trim()), BdSql.P("@from", from.Date), BdSql.P("@to", to.Date.AddDays(1)) };
            string sql = "SELECT f.branch_no, SUM(CASE WHEN f.sell_way = 'B' THEN -f.sale_money ELSE f.sale_money END) AS sale_amt " +
                         "FROM t_rm_saleflow f JOIN t_bd_item_info i ON i.item_no = f.item_no WHERE i.main_supcust = @supcust_no " +
                         "AND f.oper_date >= @from AND f.oper_date < @to";
            if (!string.IsNullOrEmpty(branchNo))
            {
                sql += " AND f.branch_no = @branch_no";
                ps.Add(BdSql.P("@branch_no", branchNo.Trim()));
            }
            DataTable sales = DBHelper.GetData(sql + " GROUP BY f.branch_no ORDER BY f.branch_no", ps.ToArray());
            if (sales.Rows.Count == 0) return 0;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_fm_recpay_detail WHERE sheet_no = @sheet_no", new[] { BdSql.P("@sheet_no", sheetNo) })
            };
            foreach (DataRow row in sales.Rows)
            {
                string branch = BdSql.Str(row["branch_no"]);
                statements.Add(new KeyValuePair<string, SqlParameter[]>(
                    "INSERT INTO t_fm_recpay_detail (sheet_no, voucher_no, branch_no, sheet_amt, pay_amt, coin_no, discount, other1) " +
                    "VALUES (@sheet_no, @voucher_no, @branch_no, @amt, @amt, 'RMB', 1, @period)",
                    new[]
                    {
                        BdSql.P("@sheet_no", sheetNo), BdSql.P("@voucher_no", "LY" + branch + to.ToString("yyyyMMdd")), BdSql.P("@branch_no", branch),
                        BdSql.P("@amt", row["sale_amt"]), BdSql.P("@period", from.ToString("yyyy-MM-dd") + "~" + to.ToString("yyyy-MM-dd"))
                    }));
            }
            DBHelper.ExecuteSqlTran(statements);
            return sales.Rows.Count;
        }
    }
}
