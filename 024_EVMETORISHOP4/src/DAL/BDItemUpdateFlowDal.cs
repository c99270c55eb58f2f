/*
 * Logs one code change per call into t_bd_item_update_flow, with the old and new numbers beside
 * the name, type, flag, memo, operator and time; the row count is returned.
 */
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>商品/供应商编码变更记录 (t_bd_item_update_flow): type 1 an item renumbered, 2 a supplier or customer.</summary>
    public class BDItemUpdateFlowDal
    {
        public int Insert(t_bd_item_update_flow m)
        {
            // oper_date comes from the model, not from the database clock.
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_update_flow (old_itemno, new_itemno, item_name, type, flag, memo, oper_id, oper_date)"
                + " VALUES (@old, @new, @name, @type, @flag, @memo, @oper_id, @oper_date)",
                P("@old", m.old_itemno), P("@new", m.new_itemno), P("@name", m.item_name), P("@type", m.type), P("@flag", m.flag), P("@memo", m.memo),
                P("@oper_id", m.oper_id), P("@oper_date", m.oper_date));
        }
    }
}
