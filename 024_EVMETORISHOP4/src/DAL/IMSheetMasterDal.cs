using System.Data;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 库存单据数据访问.
    /// </summary>
    public class IMSheetMasterDal
    {
        /// <summary>
        /// The lines of the 要货申请单 <paramref name="voucherNo"/> a 配送出库 answers: item_no, order_qty (asked) and
        /// real_qty (already sent by other approved DO sheets that reference it).
        /// </summary>
        public DataTable DetailProduceNeedGoodsOrder(string voucherNo)
        {
            return DBHelper.GetData(
                "SELECT d.item_no, SUM(d.real_qty) AS order_qty, ISNULL((SELECT SUM(o.real_qty) FROM t_im_sheet_detail o " +
                "JOIN t_im_sheet_master m ON m.sheet_no = o.sheet_no WHERE m.trans_no = 'DO' AND m.approve_flag = '1' " +
                "AND m.voucher_no = @voucher_no AND o.item_no = d.item_no), 0) AS real_qty " +
                "FROM t_im_sheet_detail d WHERE d.sheet_no = @voucher_no GROUP BY d.item_no",
                new System.Data.SqlClient.SqlParameter("@voucher_no", (voucherNo ?? "").Trim()));
        }
    }
}
