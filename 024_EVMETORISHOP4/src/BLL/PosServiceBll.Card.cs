using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;
using JalviNo.CalteNo.Common;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员卡全状态查询与卡状态操作 (POS 总部模式): cards are found whatever their card_status
    /// (0 正常, 2 挂失, 3 作废, 4 黑名单, 5 无效).
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>the columns a fuzzy search may look in (likeRange names some of them)</summary>
        private static readonly string[] VipLikeColumns = { "card_id", "card_no", "mobile", "vip_name", "vip_tel" };

        /// <summary>
        /// The card filters the POS sends: vipFlag 3 (分公司) keeps the cards of the store, area
        /// management the cards of the stores of the store's area, vipAccDctType one card type.
        /// </summary>
        private static string VipScope(bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, List<SqlParameter> ps)
        {
            string where = "";
            ps.Add(new SqlParameter("@branch_no", branchNo ?? ""));
            if (vipFlag == 3)
            {
                where += " and v.branch_no = @branch_no";
            }
            if (isManageByArea)
            {
                where += " and v.branch_no in (select branch_no from t_rm_vip_areaset where area_no = (select area_no from t_rm_vip_areaset where branch_no = @branch_no))";
            }
            if (!string.IsNullOrEmpty(vipAccDctType))
            {
                where += " and v.card_type = @card_type";
                ps.Add(new SqlParameter("@card_type", vipAccDctType));
            }
            return where;
        }

        /// <summary>
        /// 会员列表 (全状态): cards whose number, card number or mobile is cardNo; IsLike searches
        /// the columns likeRange names (comma list, default card_id, card_no, mobile) for the text;
        /// without isAll at most 100 cards come back.
        /// </summary>
        public DataTable GetListAllStatusVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll)
        {
            var ps = new List<SqlParameter>();
            string key;
            if (IsLike)
            {
                var cols = (likeRange ?? "").Split(',').Select(c => c.Trim().ToLower()).Where(c => VipLikeColumns.Contains(c)).ToList();
                if (cols.Count == 0)
                {
                    cols = new List<string> { "card_id", "card_no", "mobile" };
                }
                key = "(" + string.Join(" or ", cols.Select(c => "v." + c + " like @key")) + ")";
                ps.Add(new SqlParameter("@key", "%" + cardNo + "%"));
            }
            else
            {
                key = "(v.card_id = @key or v.card_no = @key or v.mobile = @key)";
                ps.Add(new SqlParameter("@key", cardNo ?? ""));
            }
            DataTable dt = Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where " + key + VipScope(isManageByArea, vipFlag, vipAccDctType, branchNo, ps) + " order by v.card_id", ps.ToArray());
            while (!isAll && dt.Rows.Count > 100)
            {
                dt.Rows.RemoveAt(dt.Rows.Count - 1);
            }
            return dt;
        }

        /// <summary>
        /// 单个会员 (全状态): the card whose number or card number is cardId.
        /// </summary>
        public DataTable GetSingleVipCardAllStatus(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where (v.card_id = @key or v.card_no = @key)" + VipScope(isManageByArea, vipFlag, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>
        /// 单个会员 (全状态), looked up by card number (cardNo true) or by card id.
        /// </summary>
        public DataTable GetSingleVipCardOtherAllStatus(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where v." + (cardNo ? "card_no" : "card_id") + " = @key" + VipScope(isManageByArea, 2, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>
        /// 总部更新卡状态: the card (vipInfo.card_id) gets cardStatus, and the change is written to the
        /// card's flow (t_rm_vip_savelist, oper_type CS, described by operStatus). A card already 无效 (5)
        /// takes no more operations.
        /// </summary>
        public bool UpdateCardStatus(string operStatus, string cardStatus, JalviNo.CalteNo.Entity.t_rm_vip_info vipInfo, out string message)
        {
            message = string.Empty;
            DataTable dt = RmSql.Query("select * from t_rm_vip_info where card_id = @p0", vipInfo == null ? "" : vipInfo.card_id ?? "");
            if (dt.Rows.Count == 0)
            {
                message = "会员卡不存在";
                return false;
            }
            DataRow card = dt.Rows[0];
            if (RmSql.Str(card["card_status"]).Trim() == "5")
            {
                message = "会员卡已注销";
                return false;
            }
            string operId = RmSql.Str(card["oper_id"]);
            string residual = RmSql.Str(card["residual_amt"]);
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set card_status = @p1, oper_id = @p2, modify_date = @p3 where card_id = @p0", vipInfo.card_id, cardStatus, operId, DateTime.Now),
                RmSql.St("insert into t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, memo) values (@p0, @p1, @p2, @p3, @p4, '+', 0, 0, @p5, @p6, 'CS', @p7, @p8, @p9)",
                    vipInfo.card_id, RmSql.Str(card["card_no"]), RmSql.Str(card["card_type"]), RmSql.Str(card["branch_no"]), "", residual == "" ? 0m : AmtDeEncrypt.Decrypt(residual), operStatus ?? "", operId, DateTime.Now, RmSql.Str(card["memo"]))
            };
            return RmSql.Tran(statements, ref message);
        }
    }
}
