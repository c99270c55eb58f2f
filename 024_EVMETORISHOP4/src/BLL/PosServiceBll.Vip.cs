using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员 (POS): finding a card by its number or the member's other keys (mobile, WeChat openid, ID number), the
    /// card lists the till shows, a new member sent by the till, the card exchange, and the member's level tables.
    /// </summary>
    public partial class PosServiceBll
    {
        private const string VipSelect = "select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type";

        /// <summary>the member's other keys a till may type instead of the card number</summary>
        private const string VipOtherKey = "(v.card_id = @key or v.card_no = @key or v.mobile = @key or v.openid = @key or v.social_id = @key)";

        /// <summary>
        /// 1 usable, 2 no such card, 3 not usable (card_status not 0), 4 a stored-value member while the till has stored
        /// value switched off (isSav false).
        /// </summary>
        private int VipExistState(string where, string key, bool isSav)
        {
            DataRow card = BdSql.First(Query(VipSelect.Replace("t.type_name", "t.type_name, t.saving_flag") + " where " + where, new SqlParameter("@key", key ?? "")));
            if (card == null)
            {
                return 2;
            }
            if (RmSql.Str(card["card_status"]) != "0")
            {
                return 3;
            }
            if (!isSav && RmSql.Str(card["saving_flag"]) == "1")
            {
                return 4;
            }
            return 1;
        }

        /// <summary>检查会员是否存在 by card id or card number.</summary>
        public int CheckVipExistByCardNo(string cardNo, bool isSav)
        {
            return VipExistState("(v.card_id = @key or v.card_no = @key)", cardNo, isSav);
        }

        /// <summary>检查会员是否存在 by card number, mobile, WeChat openid or ID number.</summary>
        public int CheckVipExistByOther(string strInput, bool isSav)
        {
            return VipExistState(VipOtherKey, strInput, isSav);
        }

        /// <summary>获取会员ID: the card id of the first card the key finds; "" when none.</summary>
        public string GetVipIDByOther(string strInput, bool isSav)
        {
            DataRow card = BdSql.First(Query(VipSelect + " where " + VipOtherKey + " order by v.card_id", new SqlParameter("@key", strInput ?? "")));
            return card == null ? string.Empty : RmSql.Str(card["card_id"]);
        }

        /// <summary>会员列表 by card id or card number.</summary>
        public DataTable GetVipListByCardNo(string cardNo)
        {
            return Query(VipSelect + " where (v.card_id = @key or v.card_no = @key) order by v.card_id", new SqlParameter("@key", cardNo ?? ""));
        }

        /// <summary>会员列表 by the member's other keys; without stored value (isSav false) the stored-value members are left out.</summary>
        public DataTable GetVipListByOther(string strInput, bool isSav)
        {
            return Query(VipSelect + " where " + VipOtherKey + (isSav ? "" : " and isnull(t.saving_flag, '0') <> '1'") + " order by v.card_id", new SqlParameter("@key", strInput ?? ""));
        }

        /// <summary>
        /// 会员列表 (usable cards): as <see cref="GetListAllStatusVipCard"/> for cards in use.
        /// </summary>
        public DataTable GetListVipCard(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll)
        {
            DataTable dt = GetListAllStatusVipCard(cardNo, isManageByArea, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, true);
            foreach (DataRow r in dt.Select("card_status <> '0' or card_status is null"))
            {
                dt.Rows.Remove(r);
            }
            while (!isAll && dt.Rows.Count > 100)
            {
                dt.Rows.RemoveAt(dt.Rows.Count - 1);
            }
            return dt;
        }

        /// <summary>会员列表 whatever the cards' status, without area management (GetListVipCardNotStatus).</summary>
        public DataTable GetListVipCard(string cardNo, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange)
        {
            return GetListAllStatusVipCard(cardNo, false, vipFlag, vipAccDctType, branchNo, IsLike, likeRange, false);
        }

        /// <summary>根据会员id精确获取会员: the usable card whose card id is cardNo, within the card scope.</summary>
        public DataTable GetListVipCardAlone(string cardNo, bool isManageByArea, int vipFlag, string vipAccDctType, string branchNo, bool IsLike, string likeRange, bool isAll)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardNo ?? "") };
            return Query(VipSelect + " where v.card_id = @key and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>单个会员: the usable card whose card id, card number or mobile is cardId.</summary>
        public DataTable GetSingleAllVipCard(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query(VipSelect + " where (v.card_id = @key or v.card_no = @key or v.mobile = @key) and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branch_no, ps) + " order by v.card_id", ps.ToArray());
        }

        /// <summary>单个会员 (计次): as <see cref="GetSingleAllVipCard"/> with the count-card items left (jc_remain_qty).</summary>
        public DataTable GetSingleAllVipCardJC(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query(VipSelect.Replace("t.type_name", "t.type_name, (select isnull(sum(j.limit_qty - isnull(j.real_qty, 0)), 0) from t_rm_tend_vip_info j where j.card_id = v.card_id) as jc_remain_qty")
                + " where (v.card_id = @key or v.card_no = @key or v.mobile = @key) and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branch_no, ps) + " order by v.card_id", ps.ToArray());
        }

        /// <summary>单个会员 by card number (cardNo true) or card id, usable, within the card scope.</summary>
        public DataTable GetSingleAllVipCardOther(string cardId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no, bool cardNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query(VipSelect + " where v." + (cardNo ? "card_no" : "card_id") + " = @key and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branch_no, ps), ps.ToArray());
        }

        /// <summary>单个会员 by card number (cardNo true) or card id, usable, of any store (only the card type filter).</summary>
        public DataTable GetSingleVipCardOtherAlone(string cardId, bool isManageByArea, string vipAccDctType, string branchNo, bool cardNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? "") };
            return Query(VipSelect + " where v." + (cardNo ? "card_no" : "card_id") + " = @key and v.card_status = '0'" + VipScope(false, 2, vipAccDctType, branchNo, ps), ps.ToArray());
        }

        /// <summary>
        /// 异区会员: under area management, true when the key finds cards (exactly by card id or number, or vaguely by
        /// mobile or name) and none of them belongs to the store's area.
        /// </summary>
        public bool IsOtherAreaVip(string cardId, bool isManageByArea, string branchNo, bool isExact, bool isVague)
        {
            if (!isManageByArea || (!isExact && !isVague))
            {
                return false;
            }
            var ps = new List<SqlParameter> { new SqlParameter("@key", cardId ?? ""), new SqlParameter("@like", "%" + cardId + "%") };
            var keys = new List<string>();
            if (isExact)
            {
                keys.Add("v.card_id = @key or v.card_no = @key");
            }
            if (isVague)
            {
                keys.Add("v.mobile like @like or v.vip_name like @like");
            }
            string where = " where (" + string.Join(" or ", keys) + ")";
            if (Query(VipSelect + where, ps.ToArray()).Rows.Count == 0)
            {
                return false;
            }
            var scoped = new List<SqlParameter> { new SqlParameter("@key", cardId ?? ""), new SqlParameter("@like", "%" + cardId + "%") };
            return Query(VipSelect + where + VipScope(true, 2, null, branchNo, scoped), scoped.ToArray()).Rows.Count == 0;
        }

        /// <summary>会员所属门店 (t_rm_vip_info.branch_no); "" for an unknown card.</summary>
        public string VipBranch(string cardId)
        {
            return RmSql.Str(RmSql.Scalar("select branch_no from t_rm_vip_info where card_id = @p0", cardId ?? ""));
        }

        /// <summary>
        /// 前台新增会员: the card the till filled in, usable from today, with no balance and no points; the rows written.
        /// </summary>
        public int SendVipInfo(EVMETOR.ISHOP4.WEBSERVICE.Model.t_rm_vip_info mod)
        {
            DateTime now = DateTime.Now;
            return RmSql.Exec("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, vip_sex, vip_tel, mobile, vip_email, social_id, birthday, bth_flag, vip_add, vip_start_date, vip_end_date, save_amt, residual_amt, consum_amt, acc_num, dec_num, card_status, branch_no, oper_date, father_card, memo, oper_id, sale_id, pass)"
                + " values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, 0, @p14, 0, 0, 0, '0', @p15, @p16, @p17, @p18, @p19, @p20, @p21)",
                mod.card_id, string.IsNullOrEmpty(mod.card_no) ? mod.card_id : mod.card_no, mod.card_type, mod.vip_name, mod.vip_sex, mod.vip_tel, mod.mobile, mod.vip_email, mod.social_id,
                mod.birthday, mod.bth_flag, mod.vip_add, mod.vip_start_date ?? now.Date, mod.vip_end_date, AmtDeEncrypt.Encrypt("0"),
                mod.branch_no, now, mod.father_card, mod.memo, mod.oper_id, mod.sale_id, mod.pass);
        }

        /// <summary>
        /// 新会员大礼包: the points the card's level gives a new member (t_rm_vip_giveset, give_type 1, give_flag 1) are
        /// added to the card and written to its points flow (t_rm_vip_acclist, oper_type ZS).
        /// </summary>
        public bool ExeNewVipGiveScore(string cardId)
        {
            DataRow card = BdSql.First(RmSql.Query("select * from t_rm_vip_info where card_id = @p0", cardId ?? ""));
            if (card == null)
            {
                return false;
            }
            DataRow give = BdSql.First(RmSql.Query("select give_value from t_rm_vip_giveset where vip_type = @p0 and give_type = '1' and give_flag = '1'", RmSql.Str(card["card_type"])));
            decimal score = give == null ? 0 : RmSql.Dec(give["give_value"]);
            if (score <= 0)
            {
                return false;
            }
            decimal remain = RmSql.Dec(card["acc_num"]) + score - RmSql.Dec(card["dec_num"]);
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set acc_num = isnull(acc_num, 0) + @p1 where card_id = @p0", cardId, score),
                RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date) values (@p0, @p1, @p2, @p3, '', '+', @p4, @p5, '新会员赠送积分', 'ZS', @p6, @p7)",
                    cardId, RmSql.Str(card["card_no"]), RmSql.Str(card["card_type"]), RmSql.Str(card["branch_no"]), score, remain, RmSql.Str(card["oper_id"]), DateTime.Now)
            }, ref err);
        }

        /// <summary>
        /// 换卡: the old card (cardId) is voided (card_status 3) and a new card cardNo of type cardType takes its member,
        /// its balance and remainAcc points (decNum of them already spent); both moves are written to the points flow.
        /// </summary>
        public bool UpdateVipInfo(string cardId, string cardNo, string cardType, decimal remainAcc, decimal decNum, string branchNo, string operId, string memo, string flowNo)
        {
            DataRow old = BdSql.First(RmSql.Query("select * from t_rm_vip_info where card_id = @p0", cardId ?? ""));
            if (old == null || string.IsNullOrEmpty(cardNo) || RmSql.Any("select 1 from t_rm_vip_info where card_id = @p0", cardNo))
            {
                return false;
            }
            DateTime now = DateTime.Now;
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, vip_sex, vip_tel, mobile, vip_email, social_id, bth_flag, birthday, vip_add, vip_start_date, vip_end_date, sav_start_date, sav_end_date, save_amt, residual_amt, consum_amt, acc_num, dec_num, card_status, branch_no, oper_date, father_card, memo, oper_id, openid, sale_id, pass)"
                    + " select @p1, @p1, @p2, vip_name, vip_sex, vip_tel, mobile, vip_email, social_id, bth_flag, birthday, vip_add, vip_start_date, vip_end_date, sav_start_date, sav_end_date, save_amt, residual_amt, consum_amt, @p3, @p4, '0', @p5, @p6, father_card, @p7, @p8, openid, sale_id, pass from t_rm_vip_info where card_id = @p0",
                    cardId, cardNo, cardType, remainAcc + decNum, decNum, branchNo, now, memo, operId),
                RmSql.St("update t_rm_vip_info set card_status = '3', modify_date = @p1, memo = @p2 where card_id = @p0", cardId, now, memo),
                RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, new_cardno, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, '-', @p6, 0, '换卡转出', 'HK', @p7, @p8, @p9)",
                    cardId, RmSql.Str(old["card_no"]), RmSql.Str(old["card_type"]), branchNo, flowNo, cardNo, remainAcc, operId, now, memo),
                RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date, memo) values (@p0, @p0, @p1, @p2, @p3, '+', @p4, @p4, '换卡转入', 'HK', @p5, @p6, @p7)",
                    cardNo, cardType, branchNo, flowNo, remainAcc, operId, now, memo)
            }, ref err);
        }

        /// <summary>会员类别折扣: the class discounts of a member level (t_rm_vip_cls_discount).</summary>
        public DataTable GetVipTypeClsDiscount(string vipType)
        {
            return RmSql.Query("select * from t_rm_vip_cls_discount where vip_type = @p0 order by cls_no", vipType ?? "");
        }

        /// <summary>会员身体检查信息 of a card (t_rm_vip_health), newest first.</summary>
        public DataTable GetListVipHealthInfo(string cardId)
        {
            return RmSql.Query("select * from t_rm_vip_health where card_id = @p0 order by check_date desc", cardId ?? "");
        }

        /// <summary>PLUS 会员本笔交易的 PV 值: the points the card earned on the receipt (t_rm_saleflow.vip_acc).</summary>
        public decimal GetVipPVpoint(string strFlowNo, string strStoreNo, string strCardNo)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(vip_acc), 0) from t_rm_saleflow where flow_no = @p0 and branch_no = @p1 and (card_no = @p2 or card_id = @p2)", strFlowNo ?? "", strStoreNo ?? "", strCardNo ?? ""));
        }
    }
}
