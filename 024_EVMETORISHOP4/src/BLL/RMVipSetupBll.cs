/*
 * Reads and writes the new-member default rows of t_rm_vip_setup, keyed on card_id. Exists and
 * Select look up one key. Insert and Update pass the same ten values in the same order.
 */
using System.Data;
using EVMETOR.ISHOP4.MODEL.Vip;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 新会员默认值 (t_rm_vip_setup, one row per key, the page's "default").
    /// </summary>
    public class RMVipSetupBll
    {
        public bool Exists(string cardId)
        {
            return RmSql.Any("select 1 from t_rm_vip_setup where card_id = @p0", cardId);
        }

        public DataTable Select(string cardId)
        {
            return RmSql.Query("select * from t_rm_vip_setup where card_id = @p0", cardId);
        }

        public int Insert(t_rm_vip_setup m)
        {
            // Each value binds by position, @p0 to @p9, to the column list in the same order, so a
            // column added here must be added to both lists.
            return RmSql.Exec("insert into t_rm_vip_setup (card_id, card_type, pass, sale_id, vip_sex, vip_creditamt, vip_start_date, vip_end_date, sav_start_date, sav_end_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                m.card_id, m.card_type, m.pass, m.sale_id, m.vip_sex, m.vip_creditamt, m.vip_start_date, m.vip_end_date, m.sav_start_date, m.sav_end_date);
        }

        public int Update(t_rm_vip_setup m)
        {
            // card_id is @p0 and is used only in the where clause, so an update never changes the
            // key.
            return RmSql.Exec("update t_rm_vip_setup set card_type = @p1, pass = @p2, sale_id = @p3, vip_sex = @p4, vip_creditamt = @p5, vip_start_date = @p6, vip_end_date = @p7, sav_start_date = @p8, sav_end_date = @p9 where card_id = @p0",
                m.card_id, m.card_type, m.pass, m.sale_id, m.vip_sex, m.vip_creditamt, m.vip_start_date, m.vip_end_date, m.sav_start_date, m.sav_end_date);
        }
    }
}
