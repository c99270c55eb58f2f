/*
 * Stores the line items of shop orders. Insert and Update share one parameter set built by Values,
 * and a line is identified by its sheet number together with its item number.
 */
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 有赞订单明细 (t_yz_sheet_detail): one line per item of an order.
    /// </summary>
    public class YZSheetDetailBll
    {
        private static System.Data.SqlClient.SqlParameter[] Values(t_yz_sheet_detail d)
        {
            // Null values become DBNull when DBHelper builds the command, which is what lets the
            // ISNULL guards in Update keep stored data.
            return new[]
            {
                BdSql.P("@sheet_no", d.sheet_no), BdSql.P("@item_no", d.item_no), BdSql.P("@orgi_price", d.orgi_price), BdSql.P("@valid_price", d.valid_price),
                BdSql.P("@real_qty", d.real_qty), BdSql.P("@large_qty", d.large_qty), BdSql.P("@sub_amt", d.sub_amt), BdSql.P("@discount_fee", d.discount_fee),
                BdSql.P("@payment", d.payment), BdSql.P("@memo", d.memo)
            };
        }

        public int Insert(t_yz_sheet_detail model)
        {
            return DBHelper.ExecuteSql(
                "INSERT INTO t_yz_sheet_detail (sheet_no, item_no, orgi_price, valid_price, real_qty, large_qty, sub_amt, discount_fee, payment, memo) " +
                "VALUES (@sheet_no, @item_no, @orgi_price, @valid_price, @real_qty, @large_qty, @sub_amt, @discount_fee, @payment, @memo)", Values(model));
        }

        /// <summary>Refreshes the order's line of that item; its original price stays.</summary>
        public int Update(t_yz_sheet_detail model)
        {
            // Matches on sheet_no and item_no together, so an order holding the same item on two
            // lines has both rewritten. large_qty and memo keep their stored values when the model
            // gives null.
            return DBHelper.ExecuteSql(
                "UPDATE t_yz_sheet_detail SET valid_price = @valid_price, real_qty = @real_qty, large_qty = ISNULL(@large_qty, large_qty), " +
                "sub_amt = @sub_amt, discount_fee = @discount_fee, payment = @payment, memo = ISNULL(@memo, memo) " +
                "WHERE sheet_no = @sheet_no AND item_no = @item_no", Values(model));
        }
    }
}
