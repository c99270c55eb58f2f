using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 盘点库存 and 拼多多实销: the stock a till records for a check batch, and the sales paid with a coupon code that
    /// the till reports to the platform.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>
        /// 保存盘点单商品库存 (t_im_check_bak): rows with sheet_no (the check batch), branch_no, item_no, stock_qty and
        /// optionally cost_price, item_barcode. isJC replaces each batch's whole stock record, otherwise only the
        /// items sent. One transaction; false when there is no row.
        /// </summary>
        public bool SavePosJcItemStock(DataTable dataTable, bool isJC)
        {
            if (dataTable == null || dataTable.Rows.Count == 0) return false;
            Func<DataRow, string, object> value = (r, c) => dataTable.Columns.Contains(c) ? r[c] : DBNull.Value;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            if (isJC)
            {
                foreach (var batch in dataTable.Rows.Cast<DataRow>().Select(r => new { sheet = r["sheet_no"].ToString(), branch = r["branch_no"].ToString() }).Distinct())
                {
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_im_check_bak where sheet_no = @sheet_no and branch_no = @branch_no",
                        new[] { new SqlParameter("@sheet_no", batch.sheet), new SqlParameter("@branch_no", batch.branch) }));
                }
            }
            foreach (DataRow r in dataTable.Rows)
            {
                if (!isJC)
                {
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_im_check_bak where sheet_no = @sheet_no and branch_no = @branch_no and item_no = @item_no",
                        new[] { new SqlParameter("@sheet_no", r["sheet_no"]), new SqlParameter("@branch_no", r["branch_no"]), new SqlParameter("@item_no", r["item_no"]) }));
                }
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_im_check_bak (sheet_no, branch_no, item_no, stock_qty, cost_price, item_barcode) values (@sheet_no, @branch_no, @item_no, @stock_qty, @cost_price, @item_barcode)",
                    new[] { new SqlParameter("@sheet_no", r["sheet_no"]), new SqlParameter("@branch_no", r["branch_no"]), new SqlParameter("@item_no", r["item_no"]),
                        new SqlParameter("@stock_qty", value(r, "stock_qty")), new SqlParameter("@cost_price", value(r, "cost_price")), new SqlParameter("@item_barcode", value(r, "item_barcode")) }));
            }
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }

        /// <summary>
        /// 拼多多实销: the sale lines of the store's receipts paid with the coupon code number (t_rm_payflow.pay_card),
        /// with pdj_flag 1 for the receipts already reported (t_rm_saleflow_pdj).
        /// </summary>
        public DataTable GetPdjSaleflow(string branch_no, string number)
        {
            DataTable dt = DBHelper.GetData("select s.*, coalesce(f.pdj_flag, '0') as pdj_flag from t_rm_saleflow s" +
                " left join t_rm_saleflow_pdj f on f.branch_no = s.branch_no and f.flow_no = s.flow_no" +
                " where s.branch_no = @branch_no and s.flow_no in (select flow_no from t_rm_payflow where branch_no = @branch_no and pay_card = @number)" +
                " order by s.flow_no, s.flow_id",
                new SqlParameter("@branch_no", branch_no ?? ""), new SqlParameter("@number", number ?? ""));
            dt.TableName = "t_rm_saleflow";
            return dt;
        }

        /// <summary>上传拼多多状态: the store's receipts are reported (pdj_flag 1). One transaction; false when none is named.</summary>
        public bool UpdatePdjSaleflowFlag(string branch_no, List<string> number)
        {
            if (number == null || number.Count == 0) return false;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (string flowNo in number.Distinct())
            {
                statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_rm_saleflow_pdj where branch_no = @branch_no and flow_no = @flow_no",
                    new[] { new SqlParameter("@branch_no", branch_no ?? ""), new SqlParameter("@flow_no", flowNo) }));
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_rm_saleflow_pdj (branch_no, flow_no, pdj_flag, oper_date) values (@branch_no, @flow_no, '1', @oper_date)",
                    new[] { new SqlParameter("@branch_no", branch_no ?? ""), new SqlParameter("@flow_no", flowNo), new SqlParameter("@oper_date", DateTime.Now) }));
            }
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }
    }
}
