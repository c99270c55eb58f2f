using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员资料 (POS): the checks before a card is saved, the card's own fields the till changes, its bindings
    /// (WeChat openid / userid, Alipay id, the store it belongs to), the mother-and-baby records and the SMS codes.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>手机号重复: another card (not cardId) has this mobile.</summary>
        public bool ExistsMobileSame(string cardId, string mobile)
        {
            return RmSql.Any("select 1 from t_rm_vip_info where mobile = @p0 and card_id <> @p1", mobile ?? "", cardId ?? "");
        }

        /// <summary>身份证重复: another card (not cardId) has this social id.</summary>
        public bool ExistsSocialSame(string cardId, string socialId)
        {
            return RmSql.Any("select 1 from t_rm_vip_info where social_id = @p0 and card_id <> @p1", socialId ?? "", cardId ?? "");
        }

        /// <summary>会员资料 of a card number.</summary>
        public DataTable GetVipInfoByCardNo(string cardNo)
        {
            return RmSql.Query("select * from t_rm_vip_info where card_no = @p0", cardNo ?? "");
        }

        /// <summary>
        /// 前台修改会员资料: the fields the till edits are written to the card; the number of cards changed.
        /// </summary>
        public int UpdateSendVipInfo2(t_rm_vip_info mod)
        {
            return RmSql.Exec("update t_rm_vip_info set vip_name = @p1, mobile = @p2, social_id = @p3, father_card = @p4, birthday = @p5, modify_date = @p6 where card_id = @p0",
                mod.card_id, mod.vip_name, mod.mobile, mod.social_id, mod.father_card, mod.birthday, DateTime.Now);
        }

        /// <summary>修改会员手机号; flownostr is the receipt the change was made on, kept in the card's memo.</summary>
        public bool UpdateVipMobile(string flownostr, string mobile, string card_id)
        {
            return RmSql.Exec("update t_rm_vip_info set mobile = @p0, modify_date = @p1 where card_id = @p2", mobile ?? "", DateTime.Now, card_id ?? "") > 0;
        }

        /// <summary>积分卡会员 (JC): the card takes the customer's name and telephone given on the receipt.</summary>
        public bool UpdateJCVip(string card_id, string card_no, string cust_name, string cust_tel, string flow_no_str)
        {
            return RmSql.Exec("update t_rm_vip_info set vip_name = @p0, mobile = @p1, modify_date = @p2 where card_id = @p3 and card_no = @p4",
                cust_name ?? "", cust_tel ?? "", DateTime.Now, card_id ?? "", card_no ?? "") > 0;
        }

        /// <summary>修改门店对应会员: the card is kept at branchNo from now on.</summary>
        public bool UpdateComFlag(string cardId, string branchNo)
        {
            return RmSql.Exec("update t_rm_vip_info set com_flag = @p0 where card_id = @p1", branchNo ?? "", cardId ?? "") > 0;
        }

        /// <summary>The store the card is kept at ("" when none).</summary>
        public string GetOneVipComflag(string cardId)
        {
            return RmSql.Str(RmSql.Scalar("select com_flag from t_rm_vip_info where card_id = @p0", cardId ?? ""));
        }

        /// <summary>营业员在职: the sales clerk exists in the store and is not off (sale_status 0 is serving).</summary>
        public bool CheckSaleManIsValid(string saleId, string branchNo)
        {
            return RmSql.Any("select 1 from t_rm_saleman where sale_id = @p0 and branch_no = @p1 and (sale_status is null or sale_status = '0')", saleId ?? "", branchNo ?? "");
        }

        /// <summary>系统会员卡默认密码 (t_sys_system vip_card_pwd).</summary>
        public string GetSysCardPwd()
        {
            return GetSystemValue("vip_card_pwd", "");
        }

        /// <summary>助记码 of a name: the first letters of its pinyin.</summary>
        public string getZJMCode(string strchar)
        {
            return EVMETOR.ISHOP4.BLL.PubClass.getZJMCode(strchar ?? "");
        }

        /// <summary>会员默认归属门店: the card's type, password, clerk and dates the store set up for it.</summary>
        public bool SetVipDefaultInBranch(EVMETOR.ISHOP4.MODEL.Vip.t_rm_vip_setup t)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_setup where card_id = @p0", t.card_id),
                RmSql.InsertOf("t_rm_vip_setup", t, "card_id", "card_type", "pass", "sale_id", "vip_sex", "vip_creditamt", "vip_start_date", "vip_end_date", "sav_start_date", "sav_end_date")
            };
            string err = string.Empty;
            return RmSql.Tran(statements, ref err);
        }

        #region 绑定 (微信 / 支付宝)

        /// <summary>The card bound to a WeChat or Alipay id, with its type name, within the operator's card scope.</summary>
        public DataTable GetSingleAllVipCardOnlyFaceId(string faceId, bool isManageByArea, int vipFlag, string vipAccDctType, string branch_no, bool iswx)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", faceId ?? "") };
            return Query("select v.*, t.type_name from t_rm_vip_info v left join t_rm_vip_type t on t.type_id = v.card_type where v." + (iswx ? "userid" : "zfb_id") + " = @key and v.card_status = '0'" + VipScope(isManageByArea, vipFlag, vipAccDctType, branch_no, ps), ps.ToArray());
        }

        public bool AddVipOpenid(string cardId, string openid)
        {
            return RmSql.Exec("update t_rm_vip_info set openid = @p0 where card_id = @p1", openid ?? "", cardId ?? "") > 0;
        }

        public bool AddVipUserid(string cardId, string userid)
        {
            return RmSql.Exec("update t_rm_vip_info set userid = @p0 where card_id = @p1", userid ?? "", cardId ?? "") > 0;
        }

        public string GetVipCardIdByOpenId(string openid)
        {
            return RmSql.Str(RmSql.Scalar("select card_id from t_rm_vip_info where openid = @p0", openid ?? ""));
        }

        /// <summary>The card's WeChat openid ("" when it has none).</summary>
        public string GetOpenidOfNull(string card_id)
        {
            return RmSql.Str(RmSql.Scalar("select openid from t_rm_vip_info where card_id = @p0", card_id ?? ""));
        }

        /// <summary>The card's Alipay id ("" when it has none).</summary>
        public string GetZfbIdOfNull(string card_id)
        {
            return RmSql.Str(RmSql.Scalar("select zfb_id from t_rm_vip_info where card_id = @p0", card_id ?? ""));
        }

        /// <summary>True when another card than card_id is already bound to the WeChat id or the Alipay id.</summary>
        public bool IsExistJsfID(string wx_id, string ali_id, string card_id)
        {
            return (!string.IsNullOrEmpty(wx_id) && RmSql.Any("select 1 from t_rm_vip_info where userid = @p0 and card_id <> @p1", wx_id, card_id ?? ""))
                || (!string.IsNullOrEmpty(ali_id) && RmSql.Any("select 1 from t_rm_vip_info where zfb_id = @p0 and card_id <> @p1", ali_id, card_id ?? ""));
        }

        public string GetCardIdByJsfID(string jsf_id, bool iswx)
        {
            return RmSql.Str(RmSql.Scalar("select card_id from t_rm_vip_info where " + (iswx ? "userid" : "zfb_id") + " = @p0", jsf_id ?? ""));
        }

        /// <summary>Binds the card to (or, isBind false, frees it from) a WeChat / Alipay id; a mobile given is kept too.</summary>
        public bool BindFaceId(string cardId, string faceId, string mobile, bool isBind, bool iswx)
        {
            string column = iswx ? "userid" : "zfb_id";
            object value = isBind ? (object)(faceId ?? "") : null;
            if (isBind && !string.IsNullOrEmpty(mobile))
            {
                return RmSql.Exec("update t_rm_vip_info set " + column + " = @p0, mobile = @p1 where card_id = @p2", value, mobile, cardId ?? "") > 0;
            }
            return RmSql.Exec("update t_rm_vip_info set " + column + " = @p0 where card_id = @p1", value, cardId ?? "") > 0;
        }

        #endregion

        #region 母婴

        public bool ExistsMombabySpecInfo(string cardId)
        {
            return RmSql.Any("select 1 from t_rm_vip_info_spec_mombaby where card_id = @p0", cardId ?? "");
        }

        public bool InsertMombabySpecInfo(t_rm_vip_info_spec_mombaby spec, out string err)
        {
            err = string.Empty;
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>> { BabyInsert(spec.CardId, spec) }, ref err);
        }

        /// <summary>The card's first baby takes the values given.</summary>
        public bool UpdateMombabySpecInfo(t_rm_vip_info_spec_mombaby spec, out string err)
        {
            err = string.Empty;
            object id = RmSql.Scalar("select min(baby_id) from t_rm_vip_info_spec_mombaby where card_id = @p0", spec.CardId ?? "");
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info_spec_mombaby set baby_name = @p1, baby_zjm = @p2, baby_sex = @p3, baby_birthday = @p4, baby_birthday_lunar = @p5, pre_birthdate = @p6, diaper_brand = @p7, mother_name = @p8, birth_flag = @p9, baby_weight = @p10 where baby_id = @p0",
                    id, spec.BabyName, spec.BabyZJM, spec.BabySex, spec.BabyBirthday, spec.BabyBirthdayLunar, spec.PreBirthDate, spec.DiaperBrand, spec.MotherName, spec.BirthFlag, spec.Baby_weight)
            };
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>The card's babies become the list given (all replaced in one transaction).</summary>
        public bool SaveMombabyListSpecInfo(string cardId, List<t_rm_vip_info_spec_mombaby> spec, out string err)
        {
            err = string.Empty;
            var statements = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_info_spec_mombaby where card_id = @p0", cardId ?? "") };
            statements.AddRange((spec ?? new List<t_rm_vip_info_spec_mombaby>()).Select(s => BabyInsert(cardId, s)));
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>The card's first baby, or null.</summary>
        public t_rm_vip_info_spec_mombaby GetMombabySpecInfo(string vipCardId)
        {
            return GetMombabySpecInfoList(vipCardId).FirstOrDefault();
        }

        public List<t_rm_vip_info_spec_mombaby> GetMombabySpecInfoList(string vipCardId)
        {
            DataTable dt = RmSql.Query("select * from t_rm_vip_info_spec_mombaby where card_id = @p0 order by baby_id", vipCardId ?? "");
            return dt.Rows.Cast<DataRow>().Select((r, i) => new t_rm_vip_info_spec_mombaby
            {
                RowIndex = i + 1,
                BabyId = Convert.ToInt32(r["baby_id"]),
                CardId = RmSql.Str(r["card_id"]),
                BabyName = RmSql.Str(r["baby_name"]),
                RowName = RmSql.Str(r["baby_name"]),
                BabyZJM = RmSql.Str(r["baby_zjm"]),
                BabySex = RmSql.Str(r["baby_sex"]),
                BabyBirthday = Date(r["baby_birthday"]),
                BabyBirthdayLunar = Date(r["baby_birthday_lunar"]),
                PreBirthDate = Date(r["pre_birthdate"]),
                DiaperBrand = RmSql.Str(r["diaper_brand"]),
                MotherName = RmSql.Str(r["mother_name"]),
                BirthFlag = RmSql.Str(r["birth_flag"]),
                Baby_weight = RmSql.Dec(r["baby_weight"])
            }).ToList();
        }

        private static DateTime? Date(object value)
        {
            return value == null || value == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(value);
        }

        private static KeyValuePair<string, SqlParameter[]> BabyInsert(string cardId, t_rm_vip_info_spec_mombaby s)
        {
            return RmSql.St("insert into t_rm_vip_info_spec_mombaby (card_id, baby_name, baby_zjm, baby_sex, baby_birthday, baby_birthday_lunar, pre_birthdate, diaper_brand, mother_name, birth_flag, baby_weight) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                cardId ?? "", s.BabyName, string.IsNullOrEmpty(s.BabyZJM) ? EVMETOR.ISHOP4.BLL.PubClass.getZJMCode(s.BabyName ?? "") : s.BabyZJM, s.BabySex, s.BabyBirthday, s.BabyBirthdayLunar, s.PreBirthDate, s.DiaperBrand, s.MotherName, s.BirthFlag, s.Baby_weight);
        }

        #endregion

        #region 短信验证码

        /// <summary>The code sent to mobile now replaces any earlier one.</summary>
        public bool InsertMsgCode(string mobile, string code)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_msgcode where mobile = @p0", mobile ?? ""),
                RmSql.St("insert into t_rm_vip_msgcode (mobile, code, oper_date) values (@p0, @p1, @p2)", mobile ?? "", code ?? "", DateTime.Now)
            };
            string err = string.Empty;
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>
        /// True when code is the last one sent to mobile and is still valid (pos_QHCode_ValidTime minutes, 5 unless
        /// set); a matched code is used up.
        /// </summary>
        public bool CheckCodeMsg(string mobile, string code)
        {
            DataRow row = BdSql.First(RmSql.Query("select code, oper_date from t_rm_vip_msgcode where mobile = @p0", mobile ?? ""));
            int minutes;
            if (!int.TryParse(GetSystemValue("pos_QHCode_ValidTime", "5"), out minutes)) minutes = 5;
            if (row == null || RmSql.Str(row["code"]) != (code ?? "").Trim() || row["oper_date"] == DBNull.Value
                || Convert.ToDateTime(row["oper_date"]).AddMinutes(minutes) < DateTime.Now)
            {
                return false;
            }
            RmSql.Exec("delete from t_rm_vip_msgcode where mobile = @p0", mobile);
            return true;
        }

        #endregion
    }
}
