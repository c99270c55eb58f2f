using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 储值付款比例 (t_rm_vip_savepay): for a member level, the share of a purchase payable by stored value per goods
    /// class (set_type "C") or brand ("B").
    /// </summary>
    public class RMVipSavePayBll
    {
        /// <summary>The level's rates, of the set type it has.</summary>
        public DataTable Select(string vipType)
        {
            return RmSql.Query("select type_no, type_name, pay_rate, set_type from t_rm_vip_savepay where vip_type = @p0 order by type_no", vipType);
        }

        public DataTable Select(string vipType, string setType)
        {
            return RmSql.Query("select type_no, type_name, pay_rate, set_type from t_rm_vip_savepay where vip_type = @p0 and set_type = @p1 order by type_no", vipType, setType);
        }

        /// <summary>Replaces the level's rates with the table's rows (type_no, type_name, pay_rate); the statements run (0 on failure).</summary>
        public int Insert(string vipType, string setType, DataTable dt)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_savepay where vip_type = @p0", vipType) };
            foreach (DataRow r in dt.Rows)
            {
                if (r.RowState == DataRowState.Deleted || RmSql.Str(r["type_no"]) == "") continue;
                st.Add(RmSql.St("insert into t_rm_vip_savepay (vip_type, set_type, type_no, type_name, pay_rate) values (@p0, @p1, @p2, @p3, @p4)", vipType, setType, RmSql.Str(r["type_no"]), RmSql.Str(r["type_name"]), RmSql.Dec(r["pay_rate"])));
            }
            string err = "";
            return RmSql.Tran(st, ref err) ? st.Count : 0;
        }
    }
}
