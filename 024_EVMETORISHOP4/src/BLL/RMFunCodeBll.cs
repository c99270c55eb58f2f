/*
 * Pages and reads the POS function table and changes a function's key; Exists names another
 * function already holding a key, and Update writes the key without that check.
 */
using System.Data;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// POS 功能键 (t_rm_function: each function's key).
    /// </summary>
    public class RMFunCodeBll
    {
        public PagingBase GetAllCode(PagingBase pb)
        {
            return RmSql.Page(pb, "select func_id, func_name, func_udname, pos_key, flag, type, memo from t_rm_function", "func_id");
        }

        public DataTable Select(string funcId)
        {
            return RmSql.Query("select * from t_rm_function where func_id = @p0", funcId);
        }

        /// <summary>The other function already using the key ("" when it is free).</summary>
        public string Exists(string funcId, string posKey)
        {
            // Arguments bind in order, so @p0 is funcId and @p1 posKey; excluding the function
            // itself lets it keep its current key without being reported.
            return RmSql.Str(RmSql.Scalar("select func_name from t_rm_function where pos_key = @p1 and func_id <> @p0", funcId, posKey));
        }

        public int Update(t_rm_function m)
        {
            // Only pos_key changes; name, flag, type and memo stay as stored.
            return RmSql.Exec("update t_rm_function set pos_key = @p1 where func_id = @p0", m.func_id, m.pos_key);
        }
    }
}
