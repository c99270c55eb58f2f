/*
 * Reads and writes a member level's points-based discount thresholds and its per-class discounts
 * through the RmSql helpers. A threshold row is keyed by the level (vip_type) together with its
 * points bound (acc_num), so every lookup, update and delete needs both values. UpdateClsDiscount
 * replaces a level's class discounts as a whole: one delete followed by one insert per entry, all
 * passed to RmSql.Tran as a single batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 积分折扣 (t_rm_vip_discount: a level's discount from a points threshold) and the level's discounts by goods
    /// class (t_rm_vip_cls_discount).
    /// </summary>
    public class RMVipDiscountBll
    {
        public PagingBase SelectAll(PagingBase pb)
        {
            // The left join keeps a threshold whose level is missing from t_rm_vip_type, with
            // type_name left null. Rows are ordered by level, then by threshold.
            return RmSql.Page(pb, "select d.vip_type, t.type_name, d.acc_num, d.acc_disc, d.memo from t_rm_vip_discount d left join t_rm_vip_type t on t.type_id = d.vip_type", "vip_type, acc_num");
        }

        public bool Exists(string vipType, decimal? accNum)
        {
            // A null threshold is matched as 0.
            return RmSql.Any("select 1 from t_rm_vip_discount where vip_type = @p0 and acc_num = @p1", vipType, accNum ?? 0);
        }

        public bool ExistsVipType(string vipType)
        {
            return RmSql.Any("select 1 from t_rm_vip_discount where vip_type = @p0", vipType);
        }

        public DataTable GetSingleRow(string vipType, decimal accNum)
        {
            return RmSql.Query("select d.vip_type, t.type_name, d.acc_num, d.acc_disc, d.memo from t_rm_vip_discount d left join t_rm_vip_type t on t.type_id = d.vip_type where d.vip_type = @p0 and d.acc_num = @p1", vipType, accNum);
        }

        public int Insert(t_rm_vip_discount m)
        {
            return RmSql.Exec("insert into t_rm_vip_discount (vip_type, acc_num, acc_disc, memo) values (@p0, @p1, @p2, @p3)", m.vip_type, m.acc_num, m.acc_disc, m.memo);
        }

        /// <summary>Changes the row of the old threshold <paramref name="oldAccNum"/> to the model.</summary>
        public int UpdateDiscount(t_rm_vip_discount m, decimal oldAccNum)
        {
            // The row is found by the old threshold (@p1) and given the new one (@p2), so the
            // threshold itself can change. For example, moving 1000 to 1500 matches acc_num 1000
            // and sets it to 1500.
            return RmSql.Exec("update t_rm_vip_discount set acc_num = @p2, acc_disc = @p3, memo = @p4 where vip_type = @p0 and acc_num = @p1", m.vip_type, oldAccNum, m.acc_num, m.acc_disc, m.memo);
        }

        public int Delete(string vipType, decimal accNum)
        {
            return RmSql.Exec("delete from t_rm_vip_discount where vip_type = @p0 and acc_num = @p1", vipType, accNum);
        }

        public DataTable GetClsDiscount(string vipType)
        {
            // When the class no longer exists in t_bd_item_cls, isnull falls back to the name
            // stored with the discount.
            return RmSql.Query("select d.cls_no, isnull(c.item_clsname, d.cls_name) as cls_name, d.discount from t_rm_vip_cls_discount d left join t_bd_item_cls c on c.item_clsno = d.cls_no where d.vip_type = @p0 order by d.cls_no", vipType);
        }

        /// <summary>Replaces the level's class discounts.</summary>
        public bool UpdateClsDiscount(string vipType, List<t_rm_vip_cls_discount> list, ref string err)
        {
            // The delete comes first so that the inserts fully replace the level's set. With a
            // null list only the delete runs, which clears every class discount of the level.
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_cls_discount where vip_type = @p0", vipType) };
            // Each entry becomes its own insert. A cls_no that appears twice in the list is
            // inserted twice.
            st.AddRange((list ?? new List<t_rm_vip_cls_discount>()).Select(d => RmSql.St("insert into t_rm_vip_cls_discount (vip_type, cls_no, cls_name, discount) values (@p0, @p1, @p2, @p3)", vipType, d.cls_no, d.cls_name, d.discount)));
            // The delete and all the inserts go into one RmSql.Tran call, and err receives its
            // message.
            return RmSql.Tran(st, ref err);
        }
    }
}
