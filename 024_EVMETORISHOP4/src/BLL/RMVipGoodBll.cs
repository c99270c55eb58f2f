/*
 * Queries and maintains the goods members can exchange for points (t_rm_vip_good), plus the stock
 * batches those goods come from. Every goods query starts from GoodSql and appends its own where
 * clause, so all callers see the same columns from item info and, for non-zero vg_type, from gift
 * certificate info. Inserts and updates are built from one shared column list, with flow_id used
 * as the row's key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 积分兑换商品 (t_rm_vip_good: goods a member may take for vg_vip_num points, plus vg_vip_cash, between vg_bdate
    /// and vg_edate, up to vip_limit_qty each member).
    /// </summary>
    public class RMVipGoodBll
    {
        /// <summary>
        /// Goods that are missing from t_bd_item_info still appear, with null item columns. The
        /// certificate join applies only when vg_type is not '0', so goods of type '0' get null
        /// cert_type and cert_amt.
        /// </summary>
        private const string GoodSql = "select g.flow_id, g.branch_no, g.item_no, i.item_subno, i.item_name, c.cert_type, c.cert_amt, i.unit_no, i.sale_price, i.stock_type, g.item_barcode, g.vg_type, g.vg_num, g.vg_vip_num, g.vg_vip_cash, g.vg_bdate, g.vg_edate, g.vg_limit_num, g.vip_limit_qty, g.branch_flag, g.produce_date, g.valid_date, g.oper_id, g.oper_date from t_rm_vip_good g left join t_bd_item_info i on i.item_no = g.item_no left join t_rm_giftcert_baseinfo c on g.vg_type <> '0' and c.cert_code = g.item_no";

        public PagingBase GetGoodsList(PagingBase pb, string branchNo, string tradeType, string text)
        {
            // A branch_flag of '1' offers the goods to every branch. A null text becomes "%%",
            // which matches all goods. Results are paged in flow_id order.
            return RmSql.Page(pb, GoodSql + " where (g.branch_no = @p0 or isnull(g.branch_flag, '0') = '1') and (g.item_no like @p1 or i.item_name like @p1)", "flow_id", branchNo, "%" + (text ?? "") + "%");
        }

        public DataTable GetGoodsList(decimal flowId)
        {
            return RmSql.Query(GoodSql + " where g.flow_id = @p0", flowId);
        }

        /// <summary>Goods the branch offers today for at most <paramref name="score"/> points.</summary>
        public DataTable GetScoreGoods(string branchNo, decimal score)
        {
            // The start date is compared with the current moment, but the end date with today's
            // midnight, so goods whose vg_edate is today stay listed all day. A null start or end
            // date leaves that side open. A null vg_vip_num counts as 0 points. Cheapest goods
            // come first.
            return RmSql.Query(GoodSql + " where (g.branch_no = @p0 or isnull(g.branch_flag, '0') = '1') and isnull(g.vg_vip_num, 0) <= @p1 and (g.vg_bdate is null or g.vg_bdate <= @p2) and (g.vg_edate is null or g.vg_edate >= @p3) order by g.vg_vip_num", branchNo, score, DateTime.Now, DateTime.Today);
        }

        /// <summary>The goods of the numbers, with how many of each the card has taken (item_num).</summary>
        public DataTable GetDataByFlowIdAndCardId(decimal[] flowIds, string cardId)
        {
            // A null card id is bound as "", which matches no flow rows.
            var ps = new List<SqlParameter> { new SqlParameter("@card", cardId ?? "") };
            var ids = new List<string>();
            // The ids are passed as text because the query compares them with flow_id cast to
            // varchar.
            foreach (decimal id in flowIds) ids.Add(id.ToString());
            // item_num adds up vg_num over the card's t_rm_vip_good_flow rows for that item_no,
            // and is 0 when the card has none.
            return DAL.DBHelper.GetData("select x.*, isnull((select sum(f.vg_num) from t_rm_vip_good_flow f where f.card_id = @card and f.item_no = x.item_no), 0) as item_num from (" + GoodSql + ") x where cast(x.flow_id as varchar(20)) in (" + RmSql.In("f", ids, ps) + ")", ps.ToArray());
        }

        /// <summary>The branch's batches of the goods (t_im_barcode_stock, the barcode's or all, soonest expiry first).</summary>
        public DataTable GetBatchItem(string branchNo, string itemNo, string barcode)
        {
            // An empty or null barcode returns every batch of the goods in the branch. Batches
            // with the earliest valid_date come first.
            return RmSql.Query("select s.item_no, s.item_barcode, s.produce_date, s.valid_date, s.stock_qty from t_im_barcode_stock s where s.branch_no = @p0 and s.item_no = @p1 and (@p2 = '' or s.item_barcode = @p2) order by s.valid_date", branchNo, itemNo, barcode ?? "");
        }

        public DataTable GetBatchItemForWeight(string branchNo, string itemNo, string barcode)
        {
            // Goods sold by weight use the same batch query.
            return GetBatchItem(branchNo, itemNo, barcode);
        }

        /// <summary>
        /// flow_id is not in this list. UpdateVipGoods passes it as the row's key instead.
        /// </summary>
        private static readonly string[] Columns = { "branch_no", "item_no", "item_barcode", "vg_type", "vg_num", "vg_vip_num", "vg_vip_cash", "vg_bdate", "vg_edate", "vg_limit_num", "vip_limit_qty", "branch_flag", "produce_date", "valid_date", "oper_id", "oper_date" };

        public int InsertVipGoods(t_rm_vip_good m)
        {
            // oper_date is defaulted to now only on insert. UpdateVipGoods writes whatever the
            // model holds.
            if (m.oper_date == null) m.oper_date = DateTime.Now;
            return RmSql.Run(RmSql.InsertOf("t_rm_vip_good", m, Columns));
        }

        public int UpdateVipGoods(t_rm_vip_good m)
        {
            return RmSql.Run(RmSql.UpdateOf("t_rm_vip_good", m, new[] { "flow_id" }, Columns));
        }

        public int DelVipGoods(decimal flowId)
        {
            return RmSql.Exec("delete from t_rm_vip_good where flow_id = @p0", flowId);
        }
    }
}
