using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 微信会员登记 (t_rm_vip_info_weixin): the members who signed up through WeChat, approved into the member table
    /// (t_rm_vip_info); deal_flag "0" waiting, "1" approved.
    /// </summary>
    public class t_rm_vip_info_weixin
    {
        /// <summary>The sign-ups whose card, mobile or name hold the texts, in the approval state deal_flag, one page.</summary>
        public PagingBase GetVipInfoList(PagingBase page, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder("SELECT card_id, vip_name, mobile, openid, oper_date, deal_flag, CASE WHEN deal_flag = '1' THEN '已审核' ELSE '未审核' END AS deal_name FROM t_rm_vip_info_weixin WHERE 1 = 1");
            foreach (string key in new[] { "card_id", "mobile", "vip_name" })
            {
                string v;
                if (dic.TryGetValue(key, out v)) { sb.Append(" AND " + key + " LIKE @" + key); ps.Add(P("@" + key, "%" + v.Trim() + "%")); }
            }
            string flag;
            if (dic.TryGetValue("deal_flag", out flag)) { sb.Append(" AND ISNULL(deal_flag, '0') = @deal_flag"); ps.Add(P("@deal_flag", flag)); }
            PagingHelper.Fill(page, sb.ToString(), "oper_date desc", ps.ToArray());
            return page;
        }

        /// <summary>The sign-ups of the cards.</summary>
        public DataTable GetApproveModels(List<string> cardIds)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT * FROM t_rm_vip_info_weixin WHERE card_id IN (" + In("id", cardIds, ps) + ")", ps.ToArray());
        }

        /// <summary>True when the sign-up is approved.</summary>
        public bool ValidStatus(string cardId)
        {
            return Str(DBHelper.GetSingle("SELECT deal_flag FROM t_rm_vip_info_weixin WHERE card_id = @no", P("@no", (cardId ?? "").Trim()))) == "1";
        }

        /// <summary>
        /// Approves the sign-ups in one transaction: each becomes a member of the card type, made by the operator at the
        /// branch, with the type's limit_times as its use count, and is marked approved. A card already in the member
        /// table throws (the page tells so).
        /// </summary>
        public bool UpdateStatus(string cardType, string operId, DataTable rows, int limitTimes, string branchNo)
        {
            if (rows == null || rows.Rows.Count == 0) return false;
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow r in rows.Rows)
            {
                st.Add(RmSql.St("INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, openid, card_status, branch_no, oper_id, oper_date, vip_start_date, use_num) "
                    + "VALUES (@p0, @p0, @p1, @p2, @p3, @p4, '0', @p5, @p6, @p7, @p7, @p8)",
                    Str(r["card_id"]), cardType, r["vip_name"], r["mobile"], r["openid"], branchNo, operId, System.DateTime.Now, limitTimes));
                st.Add(RmSql.St("UPDATE t_rm_vip_info_weixin SET deal_flag = '1' WHERE card_id = @p0", Str(r["card_id"])));
            }
            DBHelper.ExecuteSqlTran(st);
            return true;
        }

        /// <summary>Deletes the sign-ups not approved of the list ("'A1','B2'").</summary>
        public bool DeleteList(string ids)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.ExecuteSql("DELETE FROM t_rm_vip_info_weixin WHERE ISNULL(deal_flag, '0') <> '1' AND card_id IN (" + In("id", Split(ids), ps) + ")", ps.ToArray()) > 0;
        }
    }
}
