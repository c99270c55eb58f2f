/*
 * Member card logic over t_rm_vip_info and its flow tables for points, stored value, goods and
 * gifts. Queries start from VipSql and append where clauses, with Scope adding the login's
 * visibility limits. Results come back as models through ToModel, or as tables and pages. Card,
 * points and stored-value operations collect (sql, parameters) pairs and submit each change
 * together with its flow rows in one RmSql.Tran call. Points are kept as two totals, acc_num
 * earned and dec_num used, whose difference is the balance. residual_amt is converted with
 * AmtDeEncrypt before any arithmetic and converted back before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员档案 (t_rm_vip_info): lookups, queries, card operations (lost, found, refund, void, change),
    /// points (t_rm_vip_acclist) and stored value (t_rm_vip_savelist). The balance residual_amt is kept in
    /// AmtDeEncrypt's stored form.
    /// </summary>
    public class RMVipInfoBll
    {
        /// <summary>
        /// Every caller appends its own " where ..." to this base select. now_acc_num is the points
        /// balance with nulls read as 0: acc_num 500 and dec_num 120 give 380. mobile_hidden keeps
        /// the first three and last four characters of a mobile of 7 or more characters, so
        /// "12345678901" becomes "123****8901". vip_name_hidden keeps only the first character and
        /// adds one "*". The aliases Type_Name, SavingFlag and AccingFlag match the properties that
        /// ToModel fills.
        /// </summary>
        private const string VipSql = "select a.*, isnull(a.acc_num, 0) - isnull(a.dec_num, 0) as now_acc_num, case when len(a.mobile) >= 7 then substring(a.mobile, 1, 3) + '****' + substring(a.mobile, len(a.mobile) - 3, 4) else a.mobile end as mobile_hidden, case when len(a.vip_name) > 1 then substring(a.vip_name, 1, 1) + '*' else a.vip_name end as vip_name_hidden, t.type_name as Type_Name, t.saving_flag as SavingFlag, t.acc_flag as AccingFlag, b.branch_name, s.sale_name from t_rm_vip_info a left join t_rm_vip_type t on t.type_id = a.card_type left join t_bd_branch_info b on b.branch_no = a.branch_no left join t_rm_saleman s on s.sale_id = a.sale_id";

        #region 金额存储形式
        public string Encrypt(string amount)
        {
            // A null amount is stored in the converted form of "0".
            return AmtDeEncrypt.Encrypt(amount ?? "0");
        }

        public decimal Decrypt(string stored)
        {
            // A null stored value is converted as "".
            return AmtDeEncrypt.Decrypt(stored ?? "");
        }
        #endregion

        #region 查询范围
        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            // A null dictionary, a missing key and a null value all give "", and values are
            // trimmed, so callers only need to test for "".
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        private static bool Yes(string v)
        {
            // "true" is matched in any case, so the "True" produced by bool.ToString() counts;
            // SelectTendVidInfo relies on this.
            return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The cards the login may see: only its own branch's (isVipOnly), those of its area (member management by
        /// area for an area login), and a salesman's own cards (sale_flag).
        /// </summary>
        private static string Scope(Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            var sb = new StringBuilder();
            // isVipOnly takes precedence: when it is set, the area filter is never added. The
            // scope_ prefix keeps these parameter names apart from the caller's parameters in the
            // same list.
            if (Yes(Val(dic, "isVipOnly")))
            {
                sb.Append(" and a.branch_no = @scope_branch");
                ps.Add(new SqlParameter("@scope_branch", Val(dic, "loginBranchNo")));
            }
            else if (Yes(Val(dic, "vipManageByArea")) && Yes(Val(dic, "isAreaLogin")))
            {
                sb.Append(" and a.branch_no in (select branch_no from t_bd_branch_info where branch_clsno = @scope_area)");
                ps.Add(new SqlParameter("@scope_area", Val(dic, "areaNo")));
            }
            // The salesman limit is added on top of the branch or area limit, and only when
            // sale_id is not empty.
            if (Yes(Val(dic, "sale_flag")) && Val(dic, "sale_id") != "")
            {
                sb.Append(" and a.sale_id = @scope_sale");
                ps.Add(new SqlParameter("@scope_sale", Val(dic, "sale_id")));
            }
            return sb.ToString();
        }

        private static t_rm_vip_info ToModel(DataRow r)
        {
            if (r == null) return null;
            // s returns null when the column is absent from the row's table or holds DBNull, and
            // trimmed text otherwise. d and t go through s, so one mapper serves both VipSql rows
            // and narrower selects, and properties whose columns weren't selected stay null.
            Func<string, string> s = c => r.Table.Columns.Contains(c) && r[c] != DBNull.Value ? r[c].ToString().Trim() : null;
            Func<string, decimal?> d = c => s(c) == null ? (decimal?)null : RmSql.Dec(r[c]);
            Func<string, DateTime?> t = c => s(c) == null ? (DateTime?)null : Convert.ToDateTime(r[c]);
            return new t_rm_vip_info
            {
                card_id = s("card_id"), card_no = s("card_no"), card_type = s("card_type"), vip_name = s("vip_name"),
                vip_sex = s("vip_sex"), vip_tel = s("vip_tel"), mobile = s("mobile"), vip_email = s("vip_email"),
                social_id = s("social_id"), birthday = t("birthday"), bth_flag = s("bth_flag"), vip_add = s("vip_add"),
                vip_start_date = t("vip_start_date"), vip_end_date = t("vip_end_date"), sav_start_date = t("sav_start_date"),
                sav_end_date = t("sav_end_date"), use_num = (int?)d("use_num"), save_amt = d("save_amt"),
                residual_amt = s("residual_amt"), consum_amt = d("consum_amt"), acc_num = d("acc_num"), dec_num = d("dec_num"),
                now_acc_num = d("now_acc_num"), card_status = s("card_status"), branch_no = s("branch_no"),
                oper_date = t("oper_date"), father_card = s("father_card"), memo = s("memo"), oper_id = s("oper_id"),
                modify_date = t("modify_date"), sale_id = s("sale_id"), pass = s("pass"), Type_Name = s("Type_Name"),
                SavingFlag = s("SavingFlag"), AccingFlag = s("AccingFlag"), branch_name = s("branch_name"), sale_name = s("sale_name")
            };
        }
        #endregion

        #region 单卡
        public t_rm_vip_info GetVipInfoByCardID(string cardId)
        {
            // ToModel turns a null row into null, so an unknown card id yields null.
            return ToModel(BdSql.First(RmSql.Query(VipSql + " where a.card_id = @p0", cardId)));
        }

        /// <summary>The card whose id, card number or mobile is the text.</summary>
        public t_rm_vip_info GetVipInfoByCardIDNO(string text)
        {
            // Ordering by card_id means that when the text matches several cards, for example one
            // card's number and another card's mobile, the lowest card_id is returned.
            return ToModel(BdSql.First(RmSql.Query(VipSql + " where a.card_id = @p0 or a.card_no = @p0 or a.mobile = @p0 order by a.card_id", text)));
        }

        /// <summary>The card of dic["card_id"] (id, card number or mobile) within the login's scope; null if none.</summary>
        public t_rm_vip_info GetVipInfo(Dictionary<string, string> dic)
        {
            // The one @card parameter is compared with the card id, the card number and the
            // mobile.
            var ps = new List<SqlParameter> { new SqlParameter("@card", Val(dic, "card_id")) };
            string sql = VipSql + " where (a.card_id = @card or a.card_no = @card or a.mobile = @card)" + Scope(dic, ps) + " order by a.card_id";
            return ToModel(BdSql.First(DAL.DBHelper.GetData(sql, ps.ToArray())));
        }

        public bool Exists(string cardId)
        {
            return RmSql.Any("select 1 from t_rm_vip_info where card_id = @p0", cardId);
        }

        /// <summary>Another card (not <paramref name="cardId"/>) has this mobile.</summary>
        public bool TelSame(string mobile, string cardId)
        {
            // A null cardId is bound as "", so every card carrying the mobile counts, which suits
            // a card that is not yet saved.
            return RmSql.Any("select 1 from t_rm_vip_info where mobile = @p0 and card_id <> @p1", mobile, cardId ?? "");
        }

        /// <summary>The issuing branch of a card ("" when it doesn't exist).</summary>
        public string ExistsBranch(string cardId)
        {
            return RmSql.Str(RmSql.Scalar("select branch_no from t_rm_vip_info where card_id = @p0", cardId));
        }

        /// <summary>A card with points, stored value or sales can't be deleted.</summary>
        public bool CanDelete(string cardId)
        {
            return !RmSql.Any("select 1 from t_rm_vip_acclist where card_id = @p0", cardId)
                && !RmSql.Any("select 1 from t_rm_vip_savelist where card_id = @p0", cardId)
                && !RmSql.Any("select 1 from t_rm_payflow where pay_card = @p0", cardId);
        }

        /// <summary>
        /// Insert and Update share this list, so a column added here becomes both insertable and
        /// updatable.
        /// </summary>
        private static readonly string[] InputCols = { "card_no", "card_type", "vip_name", "vip_sex", "mobile", "vip_tel", "birthday", "vip_email", "vip_add",
            "vip_start_date", "vip_end_date", "memo", "modify_date" };

        /// <summary>A new card (会员资料录入): the entered columns with the issuing branch, operator and the opening balance, points and status.</summary>
        public int Insert(t_rm_vip_info vip)
        {
            // Only Insert writes the issuing and opening columns; Update leaves them as they are.
            return RmSql.Run(RmSql.InsertOf("t_rm_vip_info", vip, InputCols.Concat(new[] { "card_id", "card_status", "branch_no", "oper_id", "oper_date", "sale_id",
                "sav_start_date", "sav_end_date", "use_num", "residual_amt", "save_amt", "consum_amt", "acc_num", "dec_num" }).ToArray()));
        }

        /// <summary>Saves the entered columns of a card; its balance, points and status stay.</summary>
        public int Update(t_rm_vip_info vip)
        {
            return RmSql.Run(RmSql.UpdateOf("t_rm_vip_info", vip, new[] { "card_id" }, InputCols));
        }

        public int Delete(string cardId)
        {
            // This deletes the card without any check of its own; CanDelete is a separate call.
            return RmSql.Exec("delete from t_rm_vip_info where card_id = @p0", cardId);
        }

        public bool CardNoHasLuggageInfo(string cardNo)
        {
            return RmSql.Any("select 1 from t_rm_tend_luggage_info where card_no = @p0", cardNo);
        }
        #endregion

        #region 列表查询
        private PagingBase PageVip(PagingBase pb, string where, Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            // "where 1 = 1" lets every fragment start with " and". Scope adds its parameters to
            // the same ps, so all of them reach the one paged command, sorted by card_id.
            string sql = VipSql + " where 1 = 1" + where + Scope(dic, ps);
            DAL.PagingHelper.Fill(pb, sql, "card_id", ps.ToArray());
            return pb;
        }

        /// <summary>Cards whose id, number, name or mobile contains dic["cardID"] (exactly with isPreciseMatch), of dic["cardType"] if given.</summary>
        public PagingBase SelectQurey(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            string where = "";
            // With isPreciseMatch the text must equal one of the four columns. Otherwise it is
            // wrapped for a contains match, so "138" becomes "%138%".
            string text = Val(dic, "cardID");
            if (text != "")
            {
                bool exact = Yes(Val(dic, "isPreciseMatch"));
                ps.Add(new SqlParameter("@text", exact ? text : "%" + text + "%"));
                where += exact ? " and (a.card_id = @text or a.card_no = @text or a.vip_name = @text or a.mobile = @text)"
                               : " and (a.card_id like @text or a.card_no like @text or a.vip_name like @text or a.mobile like @text)";
            }
            // TVSelect adds the level filter and PageVip adds the scope, so the one list ps ends
            // up holding @text, @type and the scope parameters.
            return TVSelect(pb, dic, where, ps);
        }

        public PagingBase SelectAll(PagingBase pb, Dictionary<string, string> dic)
        {
            return PageVip(pb, "", dic, new List<SqlParameter>());
        }

        public PagingBase TVSelect(PagingBase pb, Dictionary<string, string> dic)
        {
            return TVSelect(pb, dic, "", new List<SqlParameter>());
        }

        private PagingBase TVSelect(PagingBase pb, Dictionary<string, string> dic, string where, List<SqlParameter> ps)
        {
            // An empty cardType adds no level filter.
            if (Val(dic, "cardType") != "")
            {
                where += " and a.card_type = @type";
                ps.Add(new SqlParameter("@type", Val(dic, "cardType")));
            }
            return PageVip(pb, where, dic, ps);
        }

        /// <summary>
        /// The selection of the "select members" page: level ("%" all), sex, card id, card range, points range, branch,
        /// mobile. The page passes 0 for an empty range box, so a bound of 0 is no bound.
        /// </summary>
        private string NumWhere(Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            var sb = new StringBuilder();
            // add appends each condition and its parameter together, which keeps the fragment and
            // ps in step. The n_ prefix keeps these names apart from Scope's.
            Action<string, string, object> add = (cond, name, value) => { sb.Append(cond); ps.Add(new SqlParameter(name, value)); };
            // A bound that is empty or parses to 0 adds nothing: accMin "0" adds no condition,
            // while accMin "50" adds balance >= 50.
            Func<string, bool> bound = key => Val(dic, key) != "" && RmSql.Dec(Val(dic, key)) != 0;
            // Both "ALL" and "%" mean every level.
            if (Val(dic, "cardType") != "" && Val(dic, "cardType") != "ALL" && Val(dic, "cardType") != "%") add(" and a.card_type = @n_type", "@n_type", Val(dic, "cardType"));
            if (Val(dic, "vipSex") != "" && Val(dic, "vipSex") != "ALL") add(" and a.vip_sex = @n_sex", "@n_sex", Val(dic, "vipSex"));
            if (Val(dic, "cardID") != "") add(" and a.card_id like @n_card", "@n_card", "%" + Val(dic, "cardID") + "%");
            if (bound("minCard")) add(" and a.card_id >= @n_min", "@n_min", Val(dic, "minCard"));
            if (bound("maxCard")) add(" and a.card_id <= @n_max", "@n_max", Val(dic, "maxCard"));
            // The points range is tested on the computed balance, not on acc_num.
            if (bound("accMin")) add(" and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) >= @n_accmin", "@n_accmin", RmSql.Dec(Val(dic, "accMin")));
            if (bound("accMax")) add(" and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) <= @n_accmax", "@n_accmax", RmSql.Dec(Val(dic, "accMax")));
            if (Val(dic, "branchNo") != "" && Val(dic, "branchNo") != "ALL") add(" and a.branch_no = @n_branch", "@n_branch", Val(dic, "branchNo"));
            if (Val(dic, "vipTel") != "") add(" and a.mobile like @n_tel", "@n_tel", "%" + Val(dic, "vipTel") + "%");
            // Scope is appended last, so the login's limits apply on top of the selection.
            return sb.ToString() + Scope(dic, ps);
        }

        public PagingBase SelectVipNum(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            string where = NumWhere(dic, ps);
            // This paged list and SelectAllVipNum's unpaged list use the same NumWhere, so both
            // return the same cards.
            DAL.PagingHelper.Fill(pb, VipSql + " where 1 = 1" + where, "card_id", ps.ToArray());
            return pb;
        }

        public DataTable SelectAllVipNum(Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            string where = NumWhere(dic, ps);
            return DAL.DBHelper.GetData(VipSql + " where 1 = 1" + where + " order by a.card_id", ps.ToArray());
        }

        /// <summary>
        /// The condition for the card-operation lookup: by card id, card number, mobile or name (ddlCondition), the text
        /// bound later as @condt.
        /// </summary>
        public string GetCardSql(string condt, string condition)
        {
            // A null or blank condition, like any value other than "1", "2" or "3", matches by
            // card id.
            switch ((condition ?? "").Trim())
            {
                case "1": return " and a.card_no = @condt";
                case "2": return " and a.mobile = @condt";
                case "3": return " and a.vip_name = @condt";
                default: return " and a.card_id = @condt";
            }
        }

        /// <summary>Cards of dic["strwhere"] (from <see cref="GetCardSql"/>) with dic["condt"], within the login's scope.</summary>
        public DataTable GetVipInfoList(Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@condt", Val(dic, "condt")) };
            string where = Val(dic, "strwhere");
            // When no fragment is given, the card id is matched against condt.
            if (where == "") where = GetCardSql("", "");
            // The fragment is appended as given, so it must use alias a and the @condt parameter.
            return DAL.DBHelper.GetData(VipSql + " where 1 = 1" + where + Scope(dic, ps) + " order by a.card_id", ps.ToArray());
        }

        /// <summary>The card to change (dic["condition"]: card id or number), within the login's scope.</summary>
        public DataTable GetOldCardVipInfo(int kind, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@cond", Val(dic, "condition")) };
            // A card's id or number can match, so the result may hold several rows.
            return DAL.DBHelper.GetData(VipSql + " where (a.card_id = @cond or a.card_no = @cond)" + Scope(dic, ps), ps.ToArray());
        }

        /// <summary>Cards of the page's condition (fragment on alias a) within the login's scope, for points to stored value.</summary>
        public PagingBase selectWithCond2(string condition, PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // The condition is appended as given, and only Scope's parameters are bound, so it can
            // refer only to alias a and carry no parameters of its own.
            DAL.PagingHelper.Fill(pb, VipSql + " where 1 = 1" + condition + Scope(dic, ps), "card_id", ps.ToArray());
            return pb;
        }

        public DataTable GetcardIdList2(string condition, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // Only the key and points columns are returned, with now_acc_num holding the balance.
            return DAL.DBHelper.GetData("select a.card_id, a.card_no, a.card_type, a.acc_num, a.dec_num, isnull(a.acc_num, 0) - isnull(a.dec_num, 0) as now_acc_num from t_rm_vip_info a where 1 = 1" + condition + Scope(dic, ps) + " order by a.card_id", ps.ToArray());
        }

        /// <summary>The members of the mobile numbers, for a batch message: name, mobelNmu (mobile) and cardId, as SendGroup lists them.</summary>
        public DataTable GetVipInfoInBatchSendSMS(List<string> mobiles)
        {
            var ps = new List<SqlParameter>();
            // A null list is treated as empty. Each mobile gets its own parameter with the prefix
            // c.
            string list = RmSql.In("c", mobiles ?? new List<string>(), ps);
            return DAL.DBHelper.GetData("select vip_name as name, mobile as mobelNmu, card_id as cardId from t_rm_vip_info where mobile in (" + list + ")", ps.ToArray());
        }

        /// <summary>Member attribute kinds (t_rm_vip_pro: type_no, type_name, use_flag).</summary>
        public DataTable GetProName()
        {
            return RmSql.Query("select type_no, type_name, use_flag from t_rm_vip_pro order by type_no");
        }
        #endregion

        #region 卡操作
        /// <summary>A stored-value flow of the amount (consum_amt); real_amt is what was paid for it (paid), by default the amount.</summary>
        private static KeyValuePair<string, SqlParameter[]> SaveFlow(t_rm_vip_info vip, string flowNo, decimal amount, decimal remain, string operType, string operDes, decimal? paid = null)
        {
            // real_amt is bound to @p13, the last argument, which keeps paid optional at the end
            // of the signature. db_flag takes the sign while consum_amt holds the size: an amount
            // of -50 gives "-", 50, and real_amt 50 unless paid is given. memo comes from
            // vip.memo.
            return RmSql.St("insert into t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p13, @p7, @p8, @p9, @p10, @p11, @p12)",
                vip.card_id, vip.card_no, vip.card_type, vip.branch_no, flowNo, amount < 0 ? "-" : "+", Math.Abs(amount), remain, operDes, operType, vip.oper_id, DateTime.Now, vip.memo, paid ?? Math.Abs(amount));
        }

        private static bool SetStatus(t_rm_vip_info vip, string status, string sheetNo, string operDes, ref string err)
        {
            // The status change and a zero-amount "CS" flow are submitted together. The flow
            // records as remaining balance the value decrypted from vip.residual_amt, so vip must
            // carry the card's stored balance.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set card_status = @p1, oper_id = @p2, modify_date = @p3 where card_id = @p0", vip.card_id, status, vip.oper_id, DateTime.Now),
                SaveFlow(vip, sheetNo, 0, AmtDeEncrypt.Decrypt(vip.residual_amt ?? ""), "CS", operDes)
            };
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>挂失: card_status 2.</summary>
        public bool SignLost(t_rm_vip_info vip, string sheetNo, ref string err)
        {
            return SetStatus(vip, "2", sheetNo, "挂失", ref err);
        }

        /// <summary>恢复 (解挂): card_status 0.</summary>
        public bool SignNOLost(t_rm_vip_info vip, string sheetNo, ref string err)
        {
            return SetStatus(vip, "0", sheetNo, "恢复", ref err);
        }

        /// <summary>作废: card_status 3.</summary>
        public bool SignDestory(t_rm_vip_info vip, string sheetNo, ref string err)
        {
            return SetStatus(vip, "3", sheetNo, "作废", ref err);
        }

        /// <summary>
        /// 退卡: card_status 3, the balance left as the page set it (residual_amt) and the refunded amount (save_amt)
        /// written as a stored-value flow when there is one.
        /// </summary>
        public bool SignOut(t_rm_vip_info vip, string sheetNo, string operGuid, ref string err)
        {
            // The refunded amount comes from save_amt. When it is 0, only the status and balance
            // update runs and no flow is written.
            decimal refund = vip.save_amt ?? 0;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set card_status = '3', residual_amt = @p1, oper_id = @p2, modify_date = @p3 where card_id = @p0", vip.card_id, vip.residual_amt, vip.oper_id, DateTime.Now)
            };
            if (refund != 0)
            {
                // The refund is passed as a negative amount, so the flow gets db_flag "-". Its
                // remaining balance is the new balance the page set.
                statements.Add(SaveFlow(vip, sheetNo, -refund, AmtDeEncrypt.Decrypt(vip.residual_amt ?? ""), "TK", "退卡"));
            }
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>
        /// 换卡: the new card takes the old card's balance (as the page set both) and points; the old card is voided.
        /// </summary>
        public bool GetNewCard(t_rm_vip_info oldCard, t_rm_vip_info newCard, ref string err)
        {
            // The order of the statements matters. The first statement's subqueries read the old
            // card's acc_num and dec_num before the second statement sets them to 0; in the
            // reverse order the new card would gain nothing. Earned and used points are added
            // separately, so old 300/100 added to new 50/0 gives 350/100, a balance of 250. The
            // third statement records the change as an "HK" points row of 0 that names the new
            // card.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set residual_amt = @p1, acc_num = isnull(acc_num, 0) + (select isnull(acc_num, 0) from t_rm_vip_info where card_id = @p2), dec_num = isnull(dec_num, 0) + (select isnull(dec_num, 0) from t_rm_vip_info where card_id = @p2), modify_date = @p3 where card_id = @p0", newCard.card_id, newCard.residual_amt, oldCard.card_id, DateTime.Now),
                RmSql.St("update t_rm_vip_info set card_status = '3', residual_amt = @p1, acc_num = 0, dec_num = 0, oper_id = @p2, modify_date = @p3 where card_id = @p0", oldCard.card_id, oldCard.memo, oldCard.oper_id, DateTime.Now),
                RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, new_cardno, acc_num, oper_des, oper_type, oper_id, ope_date) values (@p0, @p1, @p2, @p3, @p4, 0, '换卡', 'HK', @p5, @p6)", oldCard.card_id, oldCard.card_no, oldCard.card_type, oldCard.branch_no, newCard.card_id, oldCard.oper_id, DateTime.Now)
            };
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>Sets the last-consumption date of the cards ("id1,id2,...").</summary>
        public int UpdateVipDate(string cardIds, DateTime? date)
        {
            // A null date is set to the current time.
            var ps = new List<SqlParameter> { new SqlParameter("@date", (object)date ?? DateTime.Now) };
            // Empty entries are dropped, so "a,,b" updates a and b.
            string list = RmSql.In("c", cardIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), ps);
            return DAL.DBHelper.ExecuteSql("update t_rm_vip_info set vip_date = @date where card_id in (" + list + ")", ps.ToArray());
        }
        #endregion

        #region 积分
        private static KeyValuePair<string, SqlParameter[]> AccFlow(t_rm_vip_info vip, string flowNo, decimal acc, string operType, string operDes)
        {
            // remain_acc is read from the card row at the moment the insert runs, so it reflects
            // updates that ran earlier in the same batch. Because it is an insert-select, an
            // unknown card_id writes no flow row. db_flag is -1 or 1, and acc_num holds the size
            // of the change.
            return RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date, memo) select card_id, card_no, card_type, @p1, @p2, @p3, @p4, isnull(acc_num, 0) - isnull(dec_num, 0), @p5, @p6, @p7, @p8, @p9 from t_rm_vip_info where card_id = @p0",
                vip.card_id, vip.branch_no, flowNo, (short)(acc < 0 ? -1 : 1), Math.Abs(acc), operDes, operType, vip.oper_id, DateTime.Now, vip.memo);
        }

        /// <summary>Adds <paramref name="score"/> points to the card (negative takes off) with a points flow.</summary>
        public int AddScore(t_rm_vip_info vip, decimal score, ref string err, string flowNo)
        {
            // Zero or positive points raise acc_num. Negative points raise dec_num by their size,
            // so -30 adds 30 to dec_num and writes a flow with db_flag -1 and 30. The update runs
            // before AccFlow, so remain_acc shows the balance after the change.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                score >= 0
                    ? RmSql.St("update t_rm_vip_info set acc_num = isnull(acc_num, 0) + @p1 where card_id = @p0", vip.card_id, score)
                    : RmSql.St("update t_rm_vip_info set dec_num = isnull(dec_num, 0) + @p1 where card_id = @p0", vip.card_id, -score),
                AccFlow(vip, flowNo, score, "JL", string.IsNullOrEmpty(vip.memo) ? "积分调整" : vip.memo)
            };
            // Returns 1 on success and 0 on failure; err receives the message.
            return RmSql.Tran(statements, ref err) ? 1 : 0;
        }

        /// <summary>
        /// 积分兑换: takes <paramref name="score"/> points for the goods (refused when the card has fewer), with the
        /// points flow and the goods taken (t_rm_vip_good_flow). 0 when done, 1 with the reason in <paramref name="msg"/>.
        /// </summary>
        public int ScoreDec(t_rm_vip_info vip, List<t_rm_vip_good> goods, decimal score, string operGuid, out string msg, decimal payAmt, string payType, string flowNo)
        {
            msg = "";
            // The balance is read before the statements are built, separately from the batch.
            decimal now = RmSql.Dec(RmSql.Scalar("select isnull(acc_num, 0) - isnull(dec_num, 0) from t_rm_vip_info where card_id = @p0", vip.card_id));
            // For example, a balance of 80 with a score of 100 returns 1 with the shortage message
            // and writes nothing.
            if (now < score)
            {
                msg = "积分不足！";
                return 1;
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set dec_num = isnull(dec_num, 0) + @p1 where card_id = @p0", vip.card_id, score),
                AccFlow(vip, flowNo, -score, "DH", "积分兑换")
            };
            // One goods flow is written per good, each with the same payAmt and payType. A null
            // list takes the points only.
            foreach (t_rm_vip_good g in goods ?? new List<t_rm_vip_good>())
            {
                statements.Add(RmSql.St("insert into t_rm_vip_good_flow (flow_no, card_id, item_no, vg_num, vg_type, pay_amt, pay_way, branch_no, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    flowNo, vip.card_id, g.item_no, g.vg_num, g.vg_type, payAmt, payType, vip.branch_no, vip.oper_id, DateTime.Now));
            }
            // msg receives Tran's error. Note that 0 means success here, the reverse of AddScore's
            // return values.
            return RmSql.Tran(statements, ref msg) ? 0 : 1;
        }

        /// <summary>Voids the points earned before the date (积分清零), with a points flow. The count of cards cleared.</summary>
        public int ClearVipPointByDate(string appointDate, string flowNo, string branchNo, string operId, t_rm_vip_info vip, ref string msg)
        {
            // A card with a balance of 0 writes nothing and counts as 0. A negative balance is
            // still cleared.
            decimal now = RmSql.Dec(RmSql.Scalar("select isnull(acc_num, 0) - isnull(dec_num, 0) from t_rm_vip_info where card_id = @p0", vip.card_id));
            if (now == 0) return 0;
            // These assignments change the caller's vip so that the flow records the given branch
            // and operator.
            vip.branch_no = branchNo;
            vip.oper_id = operId;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                AccFlow(vip, flowNo, -now, "QL", "积分清零 " + appointDate),
                RmSql.St("update t_rm_vip_info set dec_num = isnull(acc_num, 0) where card_id = @p0", vip.card_id)
            };
            return RmSql.Tran(statements, ref msg) ? 1 : 0;
        }

        /// <summary>
        /// 积分清零 of the levels' cards ("'01','02'") of the branches ("'0001','0002'"; empty or ALL for all) whose
        /// membership ends before the date, within the operator's granted branches (areaRemoveGramt, empty for all).
        /// </summary>
        public bool Clear(string loginBranch, string branchNos, string vipTypeIds, string machine, string operId, DateTime vipEndDate, string areaRemoveGramt)
        {
            // @login is the branch written on every flow row, and @oper and @now are shared by
            // both statements.
            var ps = new List<SqlParameter> { new SqlParameter("@end", vipEndDate), new SqlParameter("@oper", operId), new SqlParameter("@now", DateTime.Now), new SqlParameter("@login", loginBranch) };
            // Cards without an end date are included, and an end date equal to vipEndDate counts.
            string where = " where (vip_end_date is null or vip_end_date <= @end)";
            string[] types = BdSql.Split(vipTypeIds);
            // An empty list, or one containing ALL, clears every level.
            if (types.Length > 0 && !types.Contains("ALL")) where += " and card_type in (" + RmSql.In("t", types, ps) + ")";
            string[] branches = BdSql.Split(branchNos);
            if (branches.Length > 0 && !branches.Contains("ALL")) where += " and branch_no in (" + RmSql.In("b", branches, ps) + ")";
            string[] granted = BdSql.Split(areaRemoveGramt);
            // An empty grant list adds no limit; otherwise the branch limit is narrowed further.
            if (granted.Length > 0) where += " and branch_no in (" + RmSql.In("g", granted, ps) + ")";
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                new KeyValuePair<string, SqlParameter[]>("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date) select card_id, card_no, card_type, @login, -1, isnull(acc_num, 0) - isnull(dec_num, 0), 0, '积分清零', 'QL', @oper, @now from t_rm_vip_info" + where + " and isnull(acc_num, 0) - isnull(dec_num, 0) <> 0", ps.ToArray()),
                new KeyValuePair<string, SqlParameter[]>("update t_rm_vip_info set dec_num = isnull(acc_num, 0)" + where, DAL.PagingHelper.Copy(ps.ToArray()))
            };
            string err = "";
            // The error text is dropped; callers only get the bool.
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>
        /// 积分转储值: the card's points are used (dec_num) and its balance raised by save_amt, both as the page computed
        /// them on <paramref name="vip"/>, with a points and a stored-value flow under <paramref name="flowNo"/>.
        /// </summary>
        public bool ScoreToSaveAmt(t_rm_vip_info vip, string flowNo, string operGuid, ref string cardId)
        {
            // The stored balance is re-read from the database and the page's save_amt is added to
            // it.
            decimal add = vip.save_amt ?? 0;
            decimal balance = AmtDeEncrypt.Decrypt(RmSql.Str(RmSql.Scalar("select residual_amt from t_rm_vip_info where card_id = @p0", vip.card_id))) + add;
            // now_acc_num is the points the page left on the card. With acc_num 500, dec_num 100
            // and now_acc_num 150, 250 points are converted.
            decimal used = (vip.acc_num ?? 0) - (vip.dec_num ?? 0) - (vip.now_acc_num ?? 0);
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                AccFlow(vip, flowNo, -(used > 0 ? used : 0), "ZC", "积分转储值"),
                RmSql.St("update t_rm_vip_info set dec_num = isnull(acc_num, 0) - @p1, residual_amt = @p2 where card_id = @p0", vip.card_id, vip.now_acc_num ?? 0, AmtDeEncrypt.Encrypt(balance.ToString())),
                SaveFlow(vip, flowNo, add, balance, "ZC", "积分转储值")
            };
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                // On failure the error is returned through cardId, prefixed with the card id.
                cardId = "[" + vip.card_id + "]：" + err;
                return false;
            }
            return true;
        }

        /// <summary>Points given to each card of "id1,id2" (a comma list), with a points flow each.</summary>
        public bool SaveBathScoreEncourage(string cardIds, string score, string operId, string branchNo, ref string msg)
        {
            var scores = new Dictionary<string, decimal>();
            foreach (string id in cardIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Ids are trimmed of spaces and single quotes, so "'A001', 'A002'" yields A001 and
                // A002. Duplicate ids collapse into one entry. score is parsed for each id.
                scores[id.Trim().Trim('\'')] = RmSql.Dec(score);
            }
            return SaveBathScoreEncourageImport(scores, operId, branchNo, ref msg);
        }

        public bool SaveBathScoreEncourageImport(Dictionary<string, decimal> scores, string operId, string branchNo, ref string msg)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (var s in scores)
            {
                // The model carries only the fields AccFlow reads.
                var vip = new t_rm_vip_info { card_id = s.Key, branch_no = branchNo, oper_id = operId, memo = "批量积分奖励" };
                // As in AddScore, negative points raise dec_num by their size.
                statements.Add(s.Value >= 0
                    ? RmSql.St("update t_rm_vip_info set acc_num = isnull(acc_num, 0) + @p1 where card_id = @p0", s.Key, s.Value)
                    : RmSql.St("update t_rm_vip_info set dec_num = isnull(dec_num, 0) + @p1 where card_id = @p0", s.Key, -s.Value));
                // The flow has no flow number. Its update is added before it, so remain_acc shows
                // the balance after the change.
                statements.Add(AccFlow(vip, null, s.Value, "JL", "批量积分奖励"));
            }
            // All cards go to one RmSql.Tran call, and msg receives its error.
            return RmSql.Tran(statements, ref msg);
        }

        public PagingBase GetBathScoreEncourageByCardIdsVipInfo(PagingBase pb, string branchNo, string cardType, string cardId, string nowAcc, string amtMin, string amtMax, Dictionary<string, string> dic, bool isAreaOper, string parentId, string vipManageByArea, string loginBranchNo)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder();
            Action<string, string, object> add = (cond, name, value) => { sb.Append(cond); ps.Add(new SqlParameter(name, value)); };
            // Branch and level filters are skipped when empty or ALL.
            if (!string.IsNullOrEmpty(branchNo) && branchNo != "ALL") add(" and a.branch_no = @b", "@b", branchNo);
            if (!string.IsNullOrEmpty(cardType) && cardType != "ALL") add(" and a.card_type = @t", "@t", cardType);
            // The card list is split on commas and unquoted, with one parameter per id.
            if (!string.IsNullOrEmpty(cardId)) sb.Append(" and a.card_id in (" + RmSql.In("c", BdSql.Unquote(cardId.Split(',')), ps) + ")");
            // nowAcc is a lower bound on the points balance.
            if (!string.IsNullOrEmpty(nowAcc)) add(" and isnull(a.acc_num, 0) - isnull(a.dec_num, 0) >= @acc", "@acc", RmSql.Dec(nowAcc));
            // amtMin and amtMax bound the consumption total consum_amt, with null read as 0.
            if (!string.IsNullOrEmpty(amtMin)) add(" and isnull(a.consum_amt, 0) >= @amin", "@amin", RmSql.Dec(amtMin));
            if (!string.IsNullOrEmpty(amtMax)) add(" and isnull(a.consum_amt, 0) <= @amax", "@amax", RmSql.Dec(amtMax));
            // Only dic feeds Scope, so the login's limits come from its keys.
            DAL.PagingHelper.Fill(pb, VipSql + " where 1 = 1" + sb + Scope(dic, ps), "card_id", ps.ToArray());
            return pb;
        }
        #endregion

        #region 储值
        /// <summary>
        /// 储值充值: the card's balance and totals as the page set them on request.model (save_amt, this recharge, goes onto
        /// the card's recharge total; consum_amt is what was paid for it, which leaves the card's consumption total alone), the recharge
        /// (addAmt or the recharge in save_amt, less a gift it holds) paid with consum_amt and the gift amount as stored-value flows under request.flow_no.
        /// </summary>
        public bool UpdateResidualAmt(VipRechargeSaveRequest request, string operGuid)
        {
            t_rm_vip_info vip = request.model;
            // This is the new balance the page set. It is used as the remaining amount on every
            // flow written here.
            decimal balance = AmtDeEncrypt.Decrypt(vip.residual_amt ?? "");
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set residual_amt = @p1, save_amt = isnull(save_amt, 0) + @p2, branch_no = @p3, oper_id = @p4, vip_date = @p5, sale_id = @p6 where card_id = @p0",
                    vip.card_id, vip.residual_amt, vip.save_amt, vip.branch_no, vip.oper_id, vip.vip_date ?? DateTime.Now, vip.sale_id),
                SaveFlow(vip, request.flow_no, request.addAmt != 0 ? request.addAmt : (vip.save_amt ?? 0) - ("1".Equals(request.sendCnt) ? request.sendAmt : 0), balance, "CZ", "储值充值", vip.consum_amt ?? 0)
            };
            // The gift gets its own "ZS" flow under the same flow number, and only when it is
            // non-zero.
            if (request.sendAmt != 0)
            {
                statements.Add(SaveFlow(vip, request.flow_no, request.sendAmt, balance, "ZS", "充值赠送"));
            }
            // Specific-balance entries are linked to the recharge through the flow number.
            if (request.specsav != null)
            {
                statements.Add(SpecFlow(request.specsav, request.flow_no));
            }
            if (request.specsavsend != null)
            {
                statements.Add(SpecFlow(request.specsavsend, request.flow_no));
            }
            string err = "";
            bool ok = RmSql.Tran(statements, ref err);
            // errMsg receives whatever Tran left in err.
            request.errMsg = err;
            return ok;
        }

        private static KeyValuePair<string, SqlParameter[]> SpecFlow(t_rm_vip_specsav s, string flowNo)
        {
            // savelist_flowno ties the entry to the stored-value flow, and oper_date is always
            // now.
            return RmSql.St("insert into t_rm_vip_specsav (card_id, acc_num, real_num, check_flag, check_items, savelist_flowno, oper_date, value_type, pay_rate, spec_name, begin_date, end_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                s.card_id, s.acc_num, s.real_num, s.check_flag, s.check_items, flowNo, DateTime.Now, s.value_type, s.pay_rate, s.spec_name, s.begin_date, s.end_date);
        }

        /// <summary>证书卡充值: as <see cref="UpdateResidualAmt"/>.</summary>
        public bool UpdateResidualAmtNew(VipRechargeSaveRequest request, string operGuid)
        {
            return UpdateResidualAmt(request, operGuid);
        }

        /// <summary>
        /// 储值退款 (充值冲销): the card's new balance (vip.residual_amt) and totals, and the refund (vip.save_amt, minus the
        /// refund, goes onto the card's recharge total) as a negative stored-value flow; a specific-balance part comes off its entry.
        /// </summary>
        public bool SavCardInverseAmt(t_rm_vip_info vip, string flowNo, int kind, string payWay, bool hasSpecific, decimal specificAmt, string specificNo, string operGuid, string specificName, ref string err)
        {
            // The old balance is read from the database before the batch, and the new one comes
            // from the page.
            decimal before = AmtDeEncrypt.Decrypt(RmSql.Str(RmSql.Scalar("select residual_amt from t_rm_vip_info where card_id = @p0", vip.card_id)));
            decimal after = AmtDeEncrypt.Decrypt(vip.residual_amt ?? "");
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set residual_amt = @p1, save_amt = isnull(save_amt, 0) + @p2 where card_id = @p0", vip.card_id, vip.residual_amt, vip.save_amt),
                SaveFlow(vip, flowNo, after - before, after, "TK", "储值退款 " + payWay)
            };
            if (hasSpecific && specificAmt != 0)
            {
                // specificNo is parsed as the entry's flow_id, and its real_num is lowered by
                // specificAmt. This is skipped when the flag is off or the amount is 0.
                statements.Add(RmSql.St("update t_rm_vip_specsav set real_num = isnull(real_num, 0) - @p1 where flow_id = @p0", RmSql.Dec(specificNo), specificAmt));
            }
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>
        /// Stored-value recharges of the card that may still be reversed: a refund (its own flow number) reverses the latest
        /// recharges first, so a recharge is listed while the refunds since it are less than the recharges since it.
        /// </summary>
        public PagingBase GetReversibleSavList(PagingBase pb, string cardId)
        {
            // A recharge is listed while the recharges from its time on, itself included, exceed
            // the refunds from its time on. With recharges of 100 and then 50, followed by a
            // refund of 60, the 50 gives 50 > 60, which is false, so it is hidden; the 100 gives
            // 150 > 60, so it is listed. Newest rows come first.
            return RmSql.Page(pb, "select s.* from t_rm_vip_savelist s where s.card_id = @p0 and s.oper_type = 'CZ' and (select sum(c.consum_amt) from t_rm_vip_savelist c where c.card_id = s.card_id and c.oper_type = 'CZ' and c.ope_date >= s.ope_date)"
                + " > (select isnull(sum(r.consum_amt), 0) from t_rm_vip_savelist r where r.card_id = s.card_id and r.oper_type = 'TK' and r.ope_date >= s.ope_date)", "ope_date desc", cardId);
        }

        /// <summary>The branch's recharges between the dates (sav_amt).</summary>
        public DataTable GetSavAmt(string branchNo, DateTime start, DateTime end)
        {
            // Sums real_amt, the amount paid, within inclusive date bounds, and returns 0 when
            // there are none.
            return RmSql.Query("select isnull(sum(real_amt), 0) as sav_amt from t_rm_vip_savelist where branch_no = @p0 and oper_type = 'CZ' and ope_date >= @p1 and ope_date <= @p2", branchNo, start, end);
        }

        /// <summary>The branch's stored-value grant in force today (t_sys_saving_grant).</summary>
        public DataTable GetSavingGrant(string branchNo)
        {
            // The start is compared with now and the end with today's midnight, so a grant ending
            // today is still in force. Null dates leave that side open.
            return RmSql.Query("select * from t_sys_saving_grant where branch_no = @p0 and (begin_date is null or begin_date <= @p1) and (end_date is null or end_date >= @p2)", branchNo, DateTime.Now, DateTime.Today);
        }
        #endregion

        #region 专项名称
        private static string Names(string sql, string items, int top, ref string other)
        {
            // Items may be separated by '|' or ','.
            var ids = BdSql.Split((items ?? "").Replace('|', ','));
            var ps = new List<SqlParameter>();
            // An empty list returns "" without a query and leaves other unchanged.
            if (ids.Length == 0) return "";
            DataTable dt = DAL.DBHelper.GetData(sql.Replace("{0}", RmSql.In("n", ids, ps)), ps.ToArray());
            var names = dt.Rows.Cast<DataRow>().Select(r => RmSql.Str(r[0])).ToList();
            // other is set only when the names exceed top: 5 names with top 3 set other to "2" and
            // keep the first three. A top of 0 keeps all the names.
            if (top > 0 && names.Count > top)
            {
                other = (names.Count - top).ToString();
                names = names.Take(top).ToList();
            }
            // Names are joined in the order the query returns them.
            return string.Join(",", names);
        }

        public string GetItemClassNames(string items, ref string other)
        {
            return Names("select item_clsname from t_bd_item_cls where item_clsno in ({0})", items, 0, ref other);
        }

        public string GetItemBrandNames(string items, ref string other)
        {
            return Names("select item_brandname from t_bd_item_brand where item_brand in ({0})", items, 0, ref other);
        }

        public string GetItemNames(string items, ref string other)
        {
            return Names("select item_name from t_bd_item_info where item_no in ({0})", items, 0, ref other);
        }

        public string GetStoredNames(string items, ref string other)
        {
            return Names("select server_name from t_rm_vip_storedinfo where server_no in ({0})", items, 0, ref other);
        }

        /// <summary>
        /// These variants cap the list at three names and report the rest through other.
        /// </summary>
        public string GetBranchNamesTop3(string items, ref string other)
        {
            return Names("select branch_name from t_bd_branch_info where branch_no in ({0})", items, 3, ref other);
        }

        public string GetItemClassNamesTop3(string items, ref string other)
        {
            return Names("select item_clsname from t_bd_item_cls where item_clsno in ({0})", items, 3, ref other);
        }

        public string GetItemBrandNamesTop3(string items, ref string other)
        {
            return Names("select item_brandname from t_bd_item_brand where item_brand in ({0})", items, 3, ref other);
        }

        public string GetItemNamesTop3(string items, ref string other)
        {
            return Names("select item_name from t_bd_item_info where item_no in ({0})", items, 3, ref other);
        }

        public string GetStoredNamesTop3(string items, ref string other)
        {
            return Names("select server_name from t_rm_vip_storedinfo where server_no in ({0})", items, 3, ref other);
        }
        #endregion

        #region 赠送券/券包检查
        /// <summary>
        /// The gift certificates to send (dic sendCertCode/sendCertQty/sendCertCnt) exist and are sendable; false with
        /// the reason when not.
        /// </summary>
        public bool ResidualGiftValidate(Dictionary<string, string> dic, ref string msg)
        {
            string code = Val(dic, "sendCertCode");
            // With no certificate code given, there is nothing to check.
            if (code == "") return true;
            DataRow cert = BdSql.First(RmSql.Query("select cert_code, end_date, send_status from t_rm_giftcert_baseinfo where cert_code = @p0", code));
            if (cert == null)
            {
                msg = "赠送的券[" + code + "]不存在！";
                return false;
            }
            // A certificate whose end date is before today has expired; one ending today still
            // passes, and a null end date never expires.
            if (cert["end_date"] != DBNull.Value && Convert.ToDateTime(cert["end_date"]) < DateTime.Today)
            {
                msg = "赠送的券[" + code + "]已过期！";
                return false;
            }
            return true;
        }

        /// <summary>The certificate bag to send (dic sendCertBagCode) exists.</summary>
        public bool CertBagValidate(Dictionary<string, string> dic, ref string msg)
        {
            string bag = Val(dic, "sendCertBagCode");
            if (bag == "") return true;
            // The bag code is parsed as a decimal and matched with flow_id.
            if (!RmSql.Any("select 1 from t_vip_certbags_set where flow_id = @p0", RmSql.Dec(bag)))
            {
                msg = "赠送的券包[" + bag + "]不存在！";
                return false;
            }
            return true;
        }
        #endregion

        #region 充值赠品
        /// <summary>
        /// The left join keeps gift goods that are missing from item info, with null item columns.
        /// </summary>
        private const string GiftGoodsSql = "select g.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price, g.bz from t_rm_giftgoods g left join t_bd_item_info i on i.item_no = g.item_no";

        /// <summary>The recharge gift goods (ItemInfo: item_no, item_name... of t_rm_giftgoods).</summary>
        public DataTable GetSendGiftGoods()
        {
            return RmSql.Query(GiftGoodsSql + " order by g.item_no");
        }

        public PagingBase GetGiftGoodsInfo(string query, PagingBase pb)
        {
            // A null query matches every gift good.
            return RmSql.Page(pb, GiftGoodsSql + " where g.item_no like @p0 or i.item_name like @p0", "item_no", "%" + (query ?? "") + "%");
        }

        /// <summary>Goods not yet among the gift goods, by code, barcode, class or brand.</summary>
        public DataTable GetGiftGoodsDT(string itemNo, string subNo, string cls, string brand)
        {
            // An empty filter is turned off. Code, barcode and class match by prefix, while the
            // brand must match exactly.
            return RmSql.Query("select item_no, item_subno, item_name, unit_no, sale_price from t_bd_item_info where item_no not in (select item_no from t_rm_giftgoods) and (@p0 = '' or item_no like @p0 + '%') and (@p1 = '' or item_subno like @p1 + '%') and (@p2 = '' or item_clsno like @p2 + '%') and (@p3 = '' or item_brand = @p3)",
                itemNo ?? "", subNo ?? "", cls ?? "", brand ?? "");
        }

        /// <summary>Those of the goods ("a,b") already gift goods.</summary>
        public DataTable JugleGiftGoodsExist(string itemNos)
        {
            var ps = new List<SqlParameter>();
            return DAL.DBHelper.GetData("select item_no from t_rm_giftgoods where item_no in (" + RmSql.In("i", BdSql.Split(itemNos), ps) + ")", ps.ToArray());
        }

        public void SaveGiftGoods(string itemNos)
        {
            // One insert per item with an empty bz, submitted together through ExecuteSqlTran.
            var statements = BdSql.Split(itemNos).Select(i => RmSql.St("insert into t_rm_giftgoods (item_no, bz) values (@p0, '')", i)).ToList();
            DAL.DBHelper.ExecuteSqlTran(statements);
        }

        public void UpdateGiftGoods(string itemNo, string memo)
        {
            RmSql.Exec("update t_rm_giftgoods set bz = @p1 where item_no = @p0", itemNo, memo);
        }

        public void DeleteGiftGoods(string itemNos)
        {
            var ps = new List<SqlParameter>();
            // Every listed item is removed in one statement, with one parameter per item.
            DAL.DBHelper.ExecuteSql("delete from t_rm_giftgoods where item_no in (" + RmSql.In("i", BdSql.Split(itemNos), ps) + ")", ps.ToArray());
        }

        /// <summary>Those of the goods ("a,b") already given to members, "," joined ("" when none).</summary>
        public string GetPresentedGiftGoods(string itemNos)
        {
            var ps = new List<SqlParameter>();
            DataTable dt = DAL.DBHelper.GetData("select distinct item_no from t_rm_giftgoodsvip where item_no in (" + RmSql.In("i", BdSql.Split(itemNos), ps) + ")", ps.ToArray());
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => RmSql.Str(r[0])));
        }

        /// <summary>Records a recharge gift for the member (t_rm_giftgoodsvip), usable between the dates up to maxNumber times.</summary>
        public void SaveGiftGoodsVip(string cardId, string itemNo, string beginTime, string endTime, string maxNumber, string operId, string branchNo, string flowNo)
        {
            // Convert.ToDateTime throws on a date it can't parse. used_num starts at 0, and
            // maxNumber is parsed with RmSql.Dec.
            RmSql.Exec("insert into t_rm_giftgoodsvip (card_id, item_no, begin_date, end_date, max_num, used_num, oper_id, branch_no, flow_no, oper_date) values (@p0, @p1, @p2, @p3, @p4, 0, @p5, @p6, @p7, @p8)",
                cardId, itemNo, Convert.ToDateTime(beginTime), Convert.ToDateTime(endTime), RmSql.Dec(maxNumber), operId, branchNo, flowNo, DateTime.Now);
        }
        #endregion

        #region 计次卡
        /// <summary>Cards holding count plans (t_rm_vip_stored), by card id/name/mobile, within the branch and area scope.</summary>
        public PagingBase SelectTendVidInfo(string text, PagingBase pb, string branchNo, string isVipOnly, string vipManageByArea, bool isAreaOper)
        {
            // The dictionary is built so that Scope can be reused. isAreaOper.ToString() gives
            // "True" or "False", which Yes reads correctly. areaNo is "", so the area limit
            // compares with an empty class. Without sale_flag, no salesman limit is added.
            var dic = new Dictionary<string, string> { { "isVipOnly", isVipOnly }, { "loginBranchNo", branchNo }, { "vipManageByArea", vipManageByArea }, { "isAreaLogin", isAreaOper.ToString() }, { "areaNo", "" } };
            var ps = new List<SqlParameter> { new SqlParameter("@text", "%" + (text ?? "") + "%") };
            // Only cards with at least one t_rm_vip_stored row are listed. A null text matches
            // every card.
            DAL.PagingHelper.Fill(pb, VipSql + " where (a.card_id like @text or a.vip_name like @text or a.mobile like @text) and exists (select 1 from t_rm_vip_stored st where st.card_id = a.card_id)" + Scope(dic, ps), "card_id", ps.ToArray());
            return pb;
        }
        #endregion
    }
}
