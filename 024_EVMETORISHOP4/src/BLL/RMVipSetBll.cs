using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 积分规则 of a member level: the earning rows (t_rm_vip_set by jf_type: spending vip_amt gives vip_num points,
    /// for a goods class vip_item_cls (jf_type 4, named item_clsname), a brand (9, item_brandname) or an amount range),
    /// the level's switches (t_rm_vip_scorerule: SYS_VAR_ID / SYS_VAR_VALUE such as pos_vip_policy) and the points given
    /// to a new member (t_rm_vip_giveset).
    /// </summary>
    public class RMVipSetBll
    {
        public DataTable GetVipSetList(string vipType, string jfType)
        {
            return RmSql.Query("select s.flow_id, s.vip_type, s.jf_type, s.vip_amt, s.vip_num, s.vip_item_cls, c.item_clsname, b.item_brandname, s.low_amt, s.high_amt, s.memo from t_rm_vip_set s left join t_bd_item_cls c on c.item_clsno = s.vip_item_cls left join t_bd_item_brand b on b.item_brand = s.vip_item_cls where s.vip_type = @p0 and s.jf_type = @p1 order by s.flow_id", vipType, jfType);
        }

        /// <summary>Adds an earning row; with saveProList 1 a row of the same class replaces the old one.</summary>
        public int InsertVipSet(t_rm_vip_set m, int saveProList)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            if (saveProList == 1 && !string.IsNullOrEmpty(m.vip_item_cls))
            {
                st.Add(RmSql.St("delete from t_rm_vip_set where vip_type = @p0 and jf_type = @p1 and vip_item_cls = @p2", m.vip_type, m.jf_type, m.vip_item_cls));
            }
            st.Add(RmSql.InsertOf("t_rm_vip_set", m, "vip_type", "jf_type", "vip_amt", "vip_num", "vip_item_cls", "low_amt", "high_amt", "memo"));
            string err = "";
            return RmSql.Tran(st, ref err) ? 1 : 0;
        }

        /// <summary>Deletes the level's rows of the type whose numbers are in "1,2,3".</summary>
        public bool DelVipSet(string vipType, string jfType, string flowIds)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@type", vipType), new SqlParameter("@jf", jfType) };
            string list = RmSql.In("f", BdSql.Split(flowIds), ps);
            return DAL.DBHelper.ExecuteSql("delete from t_rm_vip_set where vip_type = @type and jf_type = @jf and cast(flow_id as varchar(20)) in (" + list + ")", ps.ToArray()) > 0;
        }

        /// <summary>The level's switches (SYS_VAR_ID, SYS_VAR_VALUE); <paramref name="varId"/> "" for all.</summary>
        public DataTable GetScoreRule(string vipType, string varId)
        {
            return RmSql.Query("select sys_var_id as SYS_VAR_ID, sys_var_value as SYS_VAR_VALUE from t_rm_vip_scorerule where vip_type = @p0 and (@p1 = '' or sys_var_id = @p1)", vipType, varId ?? "");
        }

        /// <summary>Replaces the level's switches with the table's (id → value).</summary>
        public bool UpdateScoreRule(string vipType, Hashtable values)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DictionaryEntry e in values)
            {
                st.Add(RmSql.St("delete from t_rm_vip_scorerule where vip_type = @p0 and sys_var_id = @p1", vipType, e.Key.ToString()));
                st.Add(RmSql.St("insert into t_rm_vip_scorerule (vip_type, sys_var_id, sys_var_value) values (@p0, @p1, @p2)", vipType, e.Key.ToString(), e.Value == null ? "" : e.Value.ToString()));
            }
            string err = "";
            return RmSql.Tran(st, ref err);
        }

        /// <summary>The points a new member of the level gets (give_flag, VIP_AMT the points, VIP_ITEM_CLS).</summary>
        public DataTable GetVipGiveSetInfo(string vipType, string giveType)
        {
            return RmSql.Query("select give_flag, give_value as give_val, give_value as VIP_AMT, item_cls as VIP_ITEM_CLS from t_rm_vip_giveset where vip_type = @p0 and give_type = @p1", vipType, giveType);
        }

        public void SaveVipGiveSet(string vipType, string giveType, string giveFlag, string value, string operId)
        {
            DAL.DBHelper.ExecuteSqlTran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_giveset where vip_type = @p0 and give_type = @p1", vipType, giveType),
                RmSql.St("insert into t_rm_vip_giveset (vip_type, give_type, give_flag, give_value, item_cls, oper_id, oper_date) values (@p0, @p1, @p2, @p3, '', @p4, @p5)", vipType, giveType, giveFlag, RmSql.Dec(value), operId, DateTime.Now)
            });
        }
    }
}
