/*
 * Manages gift-certificate kinds and the certificates issued from them. A kind's main row in
 * t_rm_giftcert_baseinfo has numbering, branch, goods, service and supplier-share rows keyed by
 * cert_code, and saving or deleting a kind rewrites all of them together. Certificates can be
 * checked against the kind's limits (pre-issue total, per-member daily and overall totals, send
 * branches) before they are inserted. They are issued singly or in a batch, and status changes
 * write a history row. Lists use the shared BaseSql or GiftSql selects, with optional filters
 * built from a string dictionary through Val and Cond.
 */
using System;
using System.Collections;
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
    /// 礼券: certificate kinds (t_rm_giftcert_baseinfo with its numbering t_rm_giftcert_genset, send and use branches
    /// t_rm_giftcert_sendbranch / t_rm_giftcert_usebranch, limited goods t_rm_giftcert_goods, services
    /// t_rm_giftcert_server and supplier shares t_rm_giftcert_shareset) and the certificates issued
    /// (t_rm_gift_certificate, status changes in t_rm_giftcert_status). A certificate's status: "1" issued, "2" used,
    /// "3" void; status_name "已终止" once its period has ended.
    /// </summary>
    public class RMGiftCertificateBll
    {
        /// <summary>
        /// Reads a filter value from the page's dictionary. A null dictionary, a missing key and a
        /// null value all give "", and other values are trimmed, so callers only need to test
        /// against "". Example: " 01 " gives "01".
        /// </summary>
        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        /// <summary>
        /// Appends the SQL fragment and adds its named parameter in one step, so the placeholder in
        /// sb and the value in ps stay in step. The fragment must use the same name that is passed
        /// here.
        /// </summary>
        private static void Cond(StringBuilder sb, List<SqlParameter> ps, string sql, string name, object value)
        {
            sb.Append(sql);
            ps.Add(new SqlParameter(name, value));
        }

        #region 券类型
        /// <summary>
        /// Kind rows with their class name and no where clause; every caller appends its own where.
        /// </summary>
        private const string BaseSql = "select b.*, c.cert_clsname from t_rm_giftcert_baseinfo b left join t_rm_cert_cls c on c.cert_clsno = b.cert_clsno";

        public t_rm_giftcert_baseinfo GetGiftCertModel(string certCode)
        {
            // The row is mapped by hand with the lambdas below rather than through RmSql.Model.
            DataRow r = BdSql.First(RmSql.Query("select * from t_rm_giftcert_baseinfo where cert_code = @p0", certCode));
            // No code: the settings a new voucher type starts from (every weekday, the default class 00, no limits).
            if (r == null && string.IsNullOrEmpty(certCode))
                return new t_rm_giftcert_baseinfo { cert_code = "", week = "1111111", cert_clsno = "00", cert_amt = 0, dis_amt = 0, consume_amt = 0, oper_date = DateTime.Now };
            // A non-empty code with no row means the kind is unknown, so the result is null, not
            // the defaults above.
            if (r == null) return null;
            // s returns "" for a column missing from the table, while d and n index the row
            // directly, so their columns must exist. d keeps a database null as a null date.
            Func<string, string> s = c => r.Table.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
            Func<string, DateTime?> d = c => r[c] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r[c]);
            // Numeric columns are read as decimal and cast to int, which drops any fraction: 2.9
            // becomes 2.
            Func<string, int> n = c => (int)RmSql.Dec(r[c]);
            return new t_rm_giftcert_baseinfo
            {
                cert_code = s("cert_code"), cert_type = s("cert_type"), cert_clsno = s("cert_clsno"), send_status = s("send_status"), usedscene = s("usedscene"),
                cert_amt = RmSql.Dec(r["cert_amt"]), pre_nums = n("pre_nums"), validity_type = s("validity_type"), oper_id = s("oper_id"),
                oper_date = d("oper_date"), begin_date = d("begin_date"), end_date = d("end_date"), start_day = n("start_day"), validity_day = n("validity_day"),
                week = s("week"), limituse_day = n("limituse_day"), limitget_day = n("limitget_day"), limitget_all = n("limitget_all"),
                consume_amt = RmSql.Dec(r["consume_amt"]), limit_sendbranch = s("limit_sendbranch"), limit_usebranch = s("limit_usebranch"),
                limit_goodstype = s("limit_goodstype"), limit_use_num = n("limit_use_num"), memo = s("memo"), share_type = s("share_type"),
                consume_num = n("consume_num"), dis_amt = RmSql.Dec(r["dis_amt"]), double_use = s("double_use"), iorgi_flag = s("iorgi_flag"),
                limit_goods = s("limit_goods"), limit_server = s("limit_server"), limit_servertype = s("limit_servertype"), not_giftflag = s("not_giftflag"),
                not_promotion_item = s("not_promotion_item"), not_spec_item = s("not_spec_item"), only_plus_use = s("only_plus_use"), vipsale_ispv = s("vipsale_ispv")
            };
        }

        public t_rm_giftcert_genset GetGiftCertGenSetModel(string certCode)
        {
            DataRow r = BdSql.First(RmSql.Query("select * from t_rm_giftcert_genset where cert_code = @p0", certCode));
            // The result is null when the kind has no numbering row; SaveCertBaseInfo also accepts
            // a null genset.
            if (r == null) return null;
            return new t_rm_giftcert_genset
            {
                cert_code = RmSql.Str(r["cert_code"]), gen_type = RmSql.Str(r["gen_type"]), random_num = (int)RmSql.Dec(r["random_num"]), prefix = RmSql.Str(r["prefix"]),
                suffiex = RmSql.Str(r["suffiex"]), prefix_type = RmSql.Str(r["prefix_type"]), start_no = RmSql.Str(r["start_no"]), step = (int)RmSql.Dec(r["step"])
            };
        }

        public bool CertInfoExists(string certCode)
        {
            // IsExsistCertCode and ExistCert both return this same check and add nothing to it.
            return RmSql.Any("select 1 from t_rm_giftcert_baseinfo where cert_code = @p0", certCode);
        }

        public bool IsExsistCertCode(string certCode)
        {
            return CertInfoExists(certCode);
        }

        public bool ExistCert(string certCode)
        {
            return CertInfoExists(certCode);
        }

        /// <summary>The kind may be sent (send_status "1").</summary>
        public bool EnSend(string certCode)
        {
            return RmSql.Any("select 1 from t_rm_giftcert_baseinfo where cert_code = @p0 and send_status = '1'", certCode);
        }

        public bool CertBagInfoExists(string bagId)
        {
            // The bag id text is converted with RmSql.Dec before it is compared with flow_id.
            return RmSql.Any("select 1 from t_vip_certbags_set where flow_id = @p0", RmSql.Dec(bagId));
        }

        /// <summary>Certificates of this class exist (the class can't be deleted).</summary>
        public bool IsExsistGift(string clsNo)
        {
            return RmSql.Any("select 1 from t_rm_giftcert_baseinfo where cert_clsno = @p0", clsNo);
        }

        /// <summary>Certificates of this kind were issued (the kind can't be deleted).</summary>
        public bool CertCodeIsExsistGiftNo(string certCode)
        {
            return RmSql.Any("select 1 from t_rm_gift_certificate where cert_code = @p0", certCode);
        }

        public void DeleteCertSet(string certCode)
        {
            // The child tables are listed before t_rm_giftcert_baseinfo, so the main row is
            // deleted last within the single ExecuteSqlTran call. SaveCertBaseInfo deletes the
            // same set of tables, so a new child table has to be added to both lists.
            var tables = new[] { "t_rm_giftcert_genset", "t_rm_giftcert_sendbranch", "t_rm_giftcert_usebranch", "t_rm_giftcert_goods", "t_rm_giftcert_server", "t_rm_giftcert_shareset", "t_rm_giftcert_baseinfo" };
            DAL.DBHelper.ExecuteSqlTran(tables.Select(t => RmSql.St("delete from " + t + " where cert_code = @p0", certCode)).ToList());
        }

        public PagingBase GetGiftCertList(PagingBase pb, Dictionary<string, string> dic)
        {
            // ps gathers the parameters from every Cond call, so the SQL text and the array passed
            // to PagingHelper.Fill match.
            var ps = new List<SqlParameter>();
            // where 1 = 1 lets every optional filter begin with "and".
            var sb = new StringBuilder(BaseSql + " where 1 = 1");
            // The code filter also matches memo, which GiftSql shows as the kind's name
            // (cert_name).
            if (Val(dic, "cert_code") != "") Cond(sb, ps, " and (b.cert_code like @code or b.memo like @code)", "@code", "%" + Val(dic, "cert_code") + "%");
            // An empty value or ALL leaves the send status unfiltered.
            if (Val(dic, "send_status") != "" && Val(dic, "send_status") != "ALL") Cond(sb, ps, " and b.send_status = @status", "@status", Val(dic, "send_status"));
            if (Val(dic, "oper_date_start") != "") Cond(sb, ps, " and b.oper_date >= @start", "@start", Convert.ToDateTime(Val(dic, "oper_date_start")));
            // The end date becomes an exclusive bound at the next midnight, so the whole end day
            // is included: an end of day D at 14:00 becomes "< day D+1 at 00:00". Text that cannot
            // be read as a date makes Convert.ToDateTime throw.
            if (Val(dic, "oper_date_end") != "") Cond(sb, ps, " and b.oper_date < @end", "@end", Convert.ToDateTime(Val(dic, "oper_date_end")).Date.AddDays(1));
            DAL.PagingHelper.Fill(pb, sb.ToString(), "cert_code", ps.ToArray());
            return pb;
        }

        /// <summary>Sendable kinds for the picker (cert_code/cert_type text, valid in the dates, sent by the branches).</summary>
        public PagingBase GetGiftCertListOther(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // Only kinds with send_status '1' are offered, the same condition EnSend tests.
            var sb = new StringBuilder(BaseSql + " where b.send_status = '1'");
            if (Val(dic, "cert_code") != "") Cond(sb, ps, " and (b.cert_code like @code or b.memo like @code)", "@code", "%" + Val(dic, "cert_code") + "%");
            if (Val(dic, "cert_type") != "") Cond(sb, ps, " and b.cert_type = @type", "@type", Val(dic, "cert_type"));
            // Together the two date filters test for overlap: a kind qualifies when its period
            // overlaps begin_date..end_date, and a null begin or end on the kind counts as open.
            if (Val(dic, "begin_date") != "") Cond(sb, ps, " and (b.end_date is null or b.end_date >= @begin)", "@begin", Convert.ToDateTime(Val(dic, "begin_date")));
            if (Val(dic, "end_date") != "") Cond(sb, ps, " and (b.begin_date is null or b.begin_date <= @endd)", "@endd", Convert.ToDateTime(Val(dic, "end_date")));
            string[] branches = BdSql.Split(Val(dic, "branchNos"));
            // When the split yields no branches, no branch filter is added.
            if (branches.Length > 0)
            {
                // A kind passes if it has no send-branch limit (limit_sendbranch not '1', with
                // null treated as '0'), or if any given branch is in its send list. RmSql.In
                // supplies the placeholders for the branches and adds their values to ps.
                sb.Append(" and (isnull(b.limit_sendbranch, '0') <> '1' or exists (select 1 from t_rm_giftcert_sendbranch s where s.cert_code = b.cert_code and s.branch_no in (" + RmSql.In("br", branches, ps) + ")))");
            }
            DAL.PagingHelper.Fill(pb, sb.ToString(), "cert_code", ps.ToArray());
            return pb;
        }

        /// <summary>Sendable kinds of the class (clsNo) the login branch may send.</summary>
        public DataTable GetAllCertBaseInfo(string loginBranch, string operId, bool isAreaOper, string clsNo, string tradeType, string branchNos)
        {
            // Only the login branch is tested against the send list, by the same rule as
            // GetGiftCertListOther. An empty or null clsNo lists kinds of every class.
            return RmSql.Query(BaseSql + " where b.send_status = '1' and (@p0 = '' or b.cert_clsno = @p0) and (isnull(b.limit_sendbranch, '0') <> '1' or exists (select 1 from t_rm_giftcert_sendbranch s where s.cert_code = b.cert_code and s.branch_no = @p1)) order by b.cert_code", clsNo ?? "", loginBranch);
        }

        /// <summary>The branch may send the kind (no send-branch limit, or listed).</summary>
        public bool GetGiftCertloignBranch(string certCode, string branchNo)
        {
            // Applies the same send-branch rule to a single kind. An unknown kind also gives
            // false.
            return RmSql.Any("select 1 from t_rm_giftcert_baseinfo b where b.cert_code = @p0 and (isnull(b.limit_sendbranch, '0') <> '1' or exists (select 1 from t_rm_giftcert_sendbranch s where s.cert_code = b.cert_code and s.branch_no = @p1))", certCode, branchNo);
        }

        /// <summary>A kind from its code or a certificate number of it, valid for the dates; "" when none.</summary>
        public string GetCertCodeByBar(string code, string beginDate, string endDate)
        {
            // The union removes duplicates, so a code that is both the kind code and one of that
            // kind's certificate numbers gives a single row.
            return RmSql.Str(RmSql.Scalar("select cert_code from t_rm_giftcert_baseinfo where cert_code = @p0 union select cert_code from t_rm_gift_certificate where giftcert_no = @p0", code));
        }

        /// <summary>The kind's send branches, "," joined.</summary>
        public string GetCertSBByCertCode(string certCode)
        {
            // An unknown kind, or one with no send branches, yields "".
            return string.Join(",", RmSql.Query("select branch_no from t_rm_giftcert_sendbranch where cert_code = @p0 order by branch_no", certCode).Rows.Cast<DataRow>().Select(r => RmSql.Str(r[0])));
        }

        /// <summary>The kind as a promotion gift (memo, cert_amt, price); null when unknown.</summary>
        public DataRow GetPGiftCertForPromote(string certCode)
        {
            return BdSql.First(RmSql.Query("select cert_code, memo, cert_amt, cert_amt as price from t_rm_giftcert_baseinfo where cert_code = @p0", certCode));
        }

        public DataTable GetSupcustShareData(string certCode)
        {
            // share_value is returned twice, the second time as share_rate. The left join keeps
            // shares whose supplier is not in t_bd_supcust_info, with a null sup_name.
            return RmSql.Query("select s.cert_code, s.supcust_no, s.share_value, s.share_value as share_rate, c.sup_name from t_rm_giftcert_shareset s left join t_bd_supcust_info c on c.supcust_no = s.supcust_no where s.cert_code = @p0", certCode);
        }

        public DataTable GetLimitSendBranchList(Dictionary<string, string> dic)
        {
            // The kind comes from the dictionary's cert_code; a missing key queries the code "".
            return RmSql.Query("select s.branch_no, b.branch_name, b.IsClose as isclose from t_rm_giftcert_sendbranch s left join t_bd_branch_info b on b.branch_no = s.branch_no where s.cert_code = @p0 order by s.branch_no", Val(dic, "cert_code"));
        }

        public DataTable GetLimitUseBranchList(Dictionary<string, string> dic)
        {
            // The left join keeps use branches missing from t_bd_branch_info, with null name and
            // isclose.
            return RmSql.Query("select u.branch_no, b.branch_name, b.IsClose as isclose, u.share_value, u.share_value as share_rate from t_rm_giftcert_usebranch u left join t_bd_branch_info b on b.branch_no = u.branch_no where u.cert_code = @p0 order by u.branch_no", Val(dic, "cert_code"));
        }

        /// <summary>The kind's limited goods (Limit_GoodsType I item, C class, B brand) as code_id/code_name.</summary>
        public DataTable GetLimitGoodsList(Dictionary<string, string> dic)
        {
            return RmSql.Query("select g.code_id, coalesce(i.item_name, c.item_clsname, p.item_brandname, g.code_id) as code_name from t_rm_giftcert_goods g left join t_bd_item_info i on g.goods_type in ('I', 'N') and i.item_no = g.code_id left join t_bd_item_cls c on g.goods_type = 'C' and c.item_clsno = g.code_id left join t_bd_item_brand p on g.goods_type = 'B' and p.item_brand = g.code_id where g.cert_code = @p0 and (@p1 = '' or g.goods_type = @p1) order by g.code_id",
                Val(dic, "cert_code"), Val(dic, "Limit_GoodsType"));
        }

        /// <summary>The goods of the imported numbers (importedItems, "a','b" as the page joins them) that exist and are on sale (sale_flag not 1 停售 / 2 淘汰), as code_id/code_name.</summary>
        public DataTable GetLimitImportedItems(Dictionary<string, string> dic, object dataGrant)
        {
            var ps = new List<SqlParameter>();
            // The page joins the numbers with "','", so the text is split on that separator and
            // each doubled quote is turned back into one before the values become parameters.
            // Example: "A1','B''2" gives A1 and B'2.
            return DAL.DBHelper.GetData("select item_no as code_id, item_name as code_name from t_bd_item_info where isnull(sale_flag, '0') not in ('1', '2') and item_no in (" + RmSql.In("i", Val(dic, "importedItems").Split(new[] { "','" }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Replace("''", "'")), ps) + ") order by item_no", ps.ToArray());
        }

        public DataTable GetLimitServerList(Dictionary<string, string> dic)
        {
            return RmSql.Query("select s.code_id, isnull(i.server_name, s.code_id) as code_name from t_rm_giftcert_server s left join t_rm_vip_storedinfo i on i.server_no = s.code_id where s.cert_code = @p0 order by s.code_id", Val(dic, "cert_code"));
        }

        /// <summary>The goods (I/N) exists and is on sale (sale_flag not 1 停售 / 2 淘汰); the class (C) or brand (B) exists and is a top one (no parent).</summary>
        public bool ExistGoods(string codeId, string goodsType)
        {
            // Only the row count from GetGoodsClsBrandInfo is used, with empty grant arguments.
            return GetGoodsClsBrandInfo(codeId, goodsType, "", "").Rows.Count > 0;
        }

        public DataTable GetGoodsClsBrandInfo(string codeId, string goodsType, string clsGrant, string brandGrant)
        {
            switch (goodsType)
            {
                // Only top-level classes (empty cls_parent) match, so a sub-class code returns no
                // row. Brands follow the same rule through brand_parent.
                case "C": return RmSql.Query("select item_clsno as code_id, item_clsname as code_name from t_bd_item_cls where item_clsno = @p0 and isnull(cls_parent, '') = ''", codeId);
                case "B": return RmSql.Query("select item_brand as code_id, item_brandname as code_name from t_bd_item_brand where item_brand = @p0 and isnull(brand_parent, '') = ''", codeId);
                // An item is found by its main number or its sub number (item_subno), and code_id
                // then holds the main number.
                default: return RmSql.Query("select item_no as code_id, item_name as code_name from t_bd_item_info where (item_no = @p0 or item_subno = @p0) and isnull(sale_flag, '0') not in ('1', '2')", codeId);
            }
        }

        /// <summary>Goods of "a,b" (code_id, code_name).</summary>
        public DataTable GetGoodsInfo(string itemNos)
        {
            var ps = new List<SqlParameter>();
            return DAL.DBHelper.GetData("select item_no as code_id, item_name as code_name, item_no, item_name from t_bd_item_info where item_no in (" + RmSql.In("i", BdSql.Split(itemNos), ps) + ")", ps.ToArray());
        }

        public bool ExistBranch(string branchNo)
        {
            return RmSql.Any("select 1 from t_bd_branch_info where branch_no = @p0", branchNo);
        }

        /// <summary>The branch exists and belongs to the franchise head office's (login branch's) area.</summary>
        public bool ExistBranch(string branchNo, string loginBranch)
        {
            // Matches the login branch itself or a branch whose branch_up is the login branch;
            // branches further down are not matched.
            return RmSql.Any("select 1 from t_bd_branch_info where branch_no = @p0 and (branch_no = @p1 or branch_up = @p1)", branchNo, loginBranch);
        }

        public DataTable GetBranchInfo(string branchNo)
        {
            return RmSql.Query("select branch_no, branch_name, IsClose as isclose from t_bd_branch_info where branch_no = @p0", branchNo);
        }

        /// <summary>
        /// Saves a kind with its numbering, send branches, use branches (with their share), limited goods and services
        /// and supplier shares, all in one transaction. A new kind whose code exists is refused.
        /// </summary>
        public bool SaveCertBaseInfo(t_rm_giftcert_baseinfo m, t_rm_giftcert_genset genset, ArrayList sendBranches, Dictionary<string, decimal> useBranches, ArrayList goods, ArrayList servers, Dictionary<string, decimal> vendors, bool isAdd)
        {
            // When adding, an existing code stops the save before anything is queued. When
            // editing, no existence test is made, and the delete and insert below create the kind
            // if it is missing.
            if (isAdd && CertInfoExists(m.cert_code)) return false;
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Every row of the kind, its main row included, is deleted before the inserts. The
            // lists passed in therefore become the whole new state: a branch left out of
            // sendBranches is removed.
            foreach (var t in new[] { "t_rm_giftcert_baseinfo", "t_rm_giftcert_genset", "t_rm_giftcert_sendbranch", "t_rm_giftcert_usebranch", "t_rm_giftcert_goods", "t_rm_giftcert_server", "t_rm_giftcert_shareset" })
            {
                st.Add(RmSql.St("delete from " + t + " where cert_code = @p0", m.cert_code));
            }
            // The parameters are positional, so the values must keep the order of the column list
            // from @p0 to @p36. A null oper_date is stored as the current time.
            st.Add(RmSql.St("insert into t_rm_giftcert_baseinfo (cert_code, send_status, cert_type, cert_clsno, usedscene, cert_amt, pre_nums, validity_type, oper_id, oper_date, begin_date, end_date, start_day, validity_day, week, limituse_day, limitget_day, limitget_all, consume_amt, consume_num, dis_amt, limit_sendbranch, limit_usebranch, limit_goodstype, limit_goods, limit_server, limit_servertype, limit_use_num, memo, share_type, double_use, iorgi_flag, not_giftflag, not_promotion_item, not_spec_item, only_plus_use, vipsale_ispv) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25, @p26, @p27, @p28, @p29, @p30, @p31, @p32, @p33, @p34, @p35, @p36)",
                m.cert_code, m.send_status, m.cert_type, m.cert_clsno, m.usedscene, m.cert_amt, m.pre_nums, m.validity_type, m.oper_id, m.oper_date ?? DateTime.Now, m.begin_date, m.end_date, m.start_day, m.validity_day, m.week, m.limituse_day, m.limitget_day, m.limitget_all, m.consume_amt, m.consume_num, m.dis_amt, m.limit_sendbranch, m.limit_usebranch, m.limit_goodstype, m.limit_goods, m.limit_server, m.limit_servertype, m.limit_use_num, m.memo, m.share_type, m.double_use, m.iorgi_flag, m.not_giftflag, m.not_promotion_item, m.not_spec_item, m.only_plus_use, m.vipsale_ispv));
            // Without genset the kind is saved without a numbering row.
            if (genset != null)
            {
                st.Add(RmSql.St("insert into t_rm_giftcert_genset (cert_code, gen_type, random_num, prefix, suffiex, prefix_type, start_no, step) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    m.cert_code, genset.gen_type, genset.random_num, genset.prefix, genset.suffiex, genset.prefix_type, genset.start_no, genset.step));
            }
            // A null list is treated as empty, and each element is stored through its ToString().
            foreach (object b in sendBranches ?? new ArrayList()) st.Add(RmSql.St("insert into t_rm_giftcert_sendbranch (cert_code, branch_no) values (@p0, @p1)", m.cert_code, b.ToString()));
            foreach (var b in useBranches ?? new Dictionary<string, decimal>()) st.Add(RmSql.St("insert into t_rm_giftcert_usebranch (cert_code, branch_no, share_value) values (@p0, @p1, @p2)", m.cert_code, b.Key, b.Value));
            // Every goods row takes the kind's limit_goodstype as its goods_type, so one kind
            // holds limited goods of a single type.
            foreach (object g in goods ?? new ArrayList()) st.Add(RmSql.St("insert into t_rm_giftcert_goods (cert_code, code_id, goods_type) values (@p0, @p1, @p2)", m.cert_code, g.ToString(), m.limit_goodstype));
            foreach (object s in servers ?? new ArrayList()) st.Add(RmSql.St("insert into t_rm_giftcert_server (cert_code, code_id) values (@p0, @p1)", m.cert_code, s.ToString()));
            foreach (var v in vendors ?? new Dictionary<string, decimal>())
            {
                // Supplier entries with an empty code are skipped; the other lists store every
                // element they hold.
                if (!string.IsNullOrEmpty(v.Key)) st.Add(RmSql.St("insert into t_rm_giftcert_shareset (cert_code, supcust_no, share_value) values (@p0, @p1, @p2)", m.cert_code, v.Key, v.Value));
            }
            string err = "";
            // false covers both a refused new code and a failed transaction.
            return RmSql.Tran(st, ref err);
        }
        #endregion

        #region 礼券
        /// <summary>
        /// Certificate rows with the kind's memo as cert_name, its type and send status, and the
        /// member's name. status_name is '已终止' whenever end_date is before the database time,
        /// whatever the status. GetCustCertNoList changes the v.vip_name text by string
        /// replacement, so editing that expression here affects it there.
        /// </summary>
        private const string GiftSql = "select g.*, b.memo as cert_name, b.cert_type, b.send_status, v.vip_name, case when g.end_date < getdate() then '已终止' else '' end as status_name from t_rm_gift_certificate g left join t_rm_giftcert_baseinfo b on b.cert_code = g.cert_code left join t_rm_vip_info v on v.card_id = g.card_id";

        public DataTable SelectById(string giftNo)
        {
            return RmSql.Query(GiftSql + " where g.giftcert_no = @p0", giftNo);
        }

        public bool Exists(string giftNo)
        {
            return RmSql.Any("select 1 from t_rm_gift_certificate where giftcert_no = @p0", giftNo);
        }

        public bool CheckGiftNo(string giftNo)
        {
            return Exists(giftNo);
        }

        /// <summary>Any of the numbers ("'a','b'") exists.</summary>
        public bool BatchCheckGiftNo(string giftNos)
        {
            var ps = new List<SqlParameter>();
            // true as soon as at least one number is found.
            return DAL.DBHelper.GetData("select 1 from t_rm_gift_certificate where giftcert_no in (" + RmSql.In("g", BdSql.Split(giftNos), ps) + ")", ps.ToArray()).Rows.Count > 0;
        }

        /// <summary>The branch that issued the certificate.</summary>
        public string GetExistsBranchNo(string giftNo)
        {
            return RmSql.Str(RmSql.Scalar("select send_branch from t_rm_gift_certificate where giftcert_no = @p0", giftNo));
        }

        /// <summary>Some of the certificates ("a,b") are used.</summary>
        public bool IsExsistUsedGiftNo(string giftNos)
        {
            var ps = new List<SqlParameter>();
            return DAL.DBHelper.GetData("select 1 from t_rm_gift_certificate where status = '2' and giftcert_no in (" + RmSql.In("g", BdSql.Split(giftNos), ps) + ")", ps.ToArray()).Rows.Count > 0;
        }

        private static KeyValuePair<string, SqlParameter[]> InsertGift(t_rm_gift_certificate m)
        {
            // An empty status defaults to '1' (issued) and a null oper_date to the current time.
            // CheckAndInsert and BatchUpdate both use this statement.
            return RmSql.St("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_type, gift_money, card_id, plan_no, status, used_type, oper_id, oper_date, begin_date, end_date, send_branch, send_flowno, flow_no, branchlist, datatype, datalist, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18)",
                m.giftcert_no, m.cert_code, m.gift_type, m.gift_money, m.card_id, m.plan_no, string.IsNullOrEmpty(m.status) ? "1" : m.status, m.used_type, m.oper_id, m.oper_date ?? DateTime.Now, m.begin_date, m.end_date, m.send_branch, m.send_flowno, m.flow_no, m.branchlist, m.datatype, m.datalist, m.memo);
        }

        /// <summary>Issues the certificate; a number already issued is refused (0).</summary>
        public int CheckAndInsert(t_rm_gift_certificate m)
        {
            // Returns 0 without writing when the number exists; otherwise the insert runs and 1 is
            // returned, without looking at the row count.
            if (Exists(m.giftcert_no)) return 0;
            var insert = InsertGift(m);
            DAL.DBHelper.ExecuteSql(insert.Key, insert.Value);
            return 1;
        }

        public int UpdateModel(t_rm_gift_certificate m)
        {
            // The parameters are positional, @p0 to @p11 in the order given. cert_code, card_id,
            // plan_no, used_type and memo are never changed here, and a null oper_date becomes the
            // current time.
            return RmSql.Exec("update t_rm_gift_certificate set gift_type = @p1, gift_money = @p2, status = @p3, begin_date = @p4, end_date = @p5, send_branch = @p6, oper_id = @p7, oper_date = @p8, branchlist = @p9, datatype = @p10, datalist = @p11 where giftcert_no = @p0",
                m.giftcert_no, m.gift_type, m.gift_money, m.status, m.begin_date, m.end_date, m.send_branch, m.oper_id, m.oper_date ?? DateTime.Now, m.branchlist, m.datatype, m.datalist);
        }

        /// <summary>Issues the certificates in one transaction (all or none).</summary>
        public bool BatchUpdate(List<t_rm_gift_certificate> gifts)
        {
            string err = "";
            // Every certificate goes through InsertGift as an insert; unlike CheckAndInsert, the
            // numbers are not checked for existence first.
            return RmSql.Tran(gifts.Select(InsertGift).ToList(), ref err);
        }

        /// <summary>Deletes the unused certificates of "a,b" (used ones stay).</summary>
        public int Delete(string giftNos)
        {
            var ps = new List<SqlParameter>();
            // isnull makes a null status count as unused, so those certificates are deleted too.
            return DAL.DBHelper.ExecuteSql("delete from t_rm_gift_certificate where isnull(status, '') <> '2' and giftcert_no in (" + RmSql.In("g", BdSql.Split(giftNos), ps) + ")", ps.ToArray());
        }

        /// <summary>Status changes: each certificate takes its new status and dates, recorded in t_rm_giftcert_status.</summary>
        public bool BatchModify(List<t_rm_giftcert_status> changes)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Each change queues an update and a history insert, so a certificate's row and its
            // status record are written in the same transaction.
            foreach (var c in changes)
            {
                // A null begin_date or end_date in the change keeps the certificate's current date
                // through isnull, but status is always overwritten, even with null.
                st.Add(RmSql.St("update t_rm_gift_certificate set status = @p1, begin_date = isnull(@p2, begin_date), end_date = isnull(@p3, end_date) where giftcert_no = @p0", c.giftcert_no, c.gift_status, c.begin_date, c.end_date));
                // The history row stores the dates as given, nulls included, not the dates the
                // certificate ends up with.
                st.Add(RmSql.St("insert into t_rm_giftcert_status (giftcert_no, gift_status, begin_date, end_date, memo, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", c.giftcert_no, c.gift_status, c.begin_date, c.end_date, c.memo, c.oper_id, c.oper_date ?? DateTime.Now));
            }
            string err = "";
            return RmSql.Tran(st, ref err);
        }

        public PagingBase GetList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder(GiftSql + " where 1 = 1");
            if (Val(dic, "giftcert_no") != "") Cond(sb, ps, " and g.giftcert_no like @no", "@no", "%" + Val(dic, "giftcert_no") + "%");
            if (Val(dic, "status") != "" && Val(dic, "status") != "ALL") Cond(sb, ps, " and g.status = @status", "@status", Val(dic, "status"));
            if (Val(dic, "oper_id") != "") Cond(sb, ps, " and g.oper_id = @oper", "@oper", Val(dic, "oper_id"));
            if (Val(dic, "oper_date_start") != "") Cond(sb, ps, " and g.oper_date >= @start", "@start", Convert.ToDateTime(Val(dic, "oper_date_start")));
            // Uses the same exclusive next-midnight bound as GetGiftCertList, so the whole end day
            // counts.
            if (Val(dic, "oper_date_end") != "") Cond(sb, ps, " and g.oper_date < @end", "@end", Convert.ToDateTime(Val(dic, "oper_date_end")).Date.AddDays(1));
            DAL.PagingHelper.Fill(pb, sb.ToString(), "giftcert_no", ps.ToArray());
            return pb;
        }

        /// <summary>
        /// Builds the shared filter for GetCertNoList and GetCustCertNoList. It refers to the
        /// aliases g and b, so it only fits queries built on GiftSql.
        /// </summary>
        private string CertWhere(Dictionary<string, string> dic, List<SqlParameter> ps)
        {
            var sb = new StringBuilder(" where 1 = 1");
            if (Val(dic, "cert_code") != "") Cond(sb, ps, " and g.cert_code = @code", "@code", Val(dic, "cert_code"));
            if (Val(dic, "cert_clsno") != "") Cond(sb, ps, " and b.cert_clsno = @cls", "@cls", Val(dic, "cert_clsno"));
            if (Val(dic, "card_id") != "") Cond(sb, ps, " and g.card_id = @card", "@card", Val(dic, "card_id"));
            // status "1" (有效礼券 ticked): the issued ones not yet ended; "0" all
            if (Val(dic, "status") == "1") sb.Append(" and g.status = '1' and g.end_date >= getdate()");
            // searchVal matches part of either the certificate number or the card id.
            if (Val(dic, "searchVal") != "") Cond(sb, ps, " and (g.giftcert_no like @search or g.card_id like @search)", "@search", "%" + Val(dic, "searchVal") + "%");
            return sb.ToString();
        }

        public PagingBase GetCertNoList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            DAL.PagingHelper.Fill(pb, GiftSql + CertWhere(dic, ps), "giftcert_no", ps.ToArray());
            return pb;
        }

        /// <summary>The certificates sent to members or customers (card_id set), vip_name the member's or else the customer's name.</summary>
        public PagingBase GetCustCertNoList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            // The replacement only works while GiftSql contains exactly "v.vip_name". The name
            // then falls back to a customer (supcust_flag 'C') whose number equals card_id, and
            // max() keeps the subquery to a single value.
            string sql = GiftSql.Replace("v.vip_name", "isnull(v.vip_name, (select max(c.sup_name) from t_bd_supcust_info c where c.supcust_flag = 'C' and c.supcust_no = g.card_id)) as vip_name");
            // This condition follows CertWhere's clause, which always exists because it starts
            // with where 1 = 1.
            DAL.PagingHelper.Fill(pb, sql + CertWhere(dic, ps) + " and isnull(g.card_id, '') <> ''", "giftcert_no", ps.ToArray());
            return pb;
        }

        /// <summary>Certificates sent with a stored-value flow (source flow) of the kind.</summary>
        public DataTable GetGiftCertInfoList(string flowNo, string certCode)
        {
            // A null or empty certCode lists certificates of every kind in the flow.
            return RmSql.Query(GiftSql + " where g.send_flowno = @p0 and (@p1 = '' or g.cert_code = @p1) order by g.giftcert_no", flowNo, certCode ?? "");
        }

        /// <summary>The branches that may send the certificate's kind.</summary>
        public DataTable LoadSendBranchList(string certCode, string operId, bool isAreaOper)
        {
            // If the kind is not limited, not exists holds and every branch is listed; if it is
            // limited, only its send branches are. An unknown code counts as not limited.
            return RmSql.Query("select b.branch_no, b.branch_name from t_bd_branch_info b where not exists (select 1 from t_rm_giftcert_baseinfo c where c.cert_code = @p0 and c.limit_sendbranch = '1') or b.branch_no in (select branch_no from t_rm_giftcert_sendbranch where cert_code = @p0) order by b.branch_no", certCode);
        }

        /// <summary>Issued but not yet sent certificates among "'a','b'" plus the ones about to be made.</summary>
        public int GetNoSendGiftNoNums(string giftNos, int adding)
        {
            var ps = new List<SqlParameter>();
            // Counts the listed certificates that have no card_id; numbers that are not found add
            // nothing. Example: 3 numbers listed, 2 found without a card, adding 5 gives 7.
            int existing = Convert.ToInt32(DAL.DBHelper.GetSingle("select count(1) from t_rm_gift_certificate where isnull(card_id, '') = '' and giftcert_no in (" + RmSql.In("g", BdSql.Split(giftNos), ps) + ")", ps.ToArray()));
            return existing + adding;
        }

        /// <summary>The certificates of the kind plus <paramref name="adding"/> would pass its pre-issue quantity (pre_nums, 0 = no limit).</summary>
        public bool IsOutPreNums(string certCode, int adding)
        {
            int preNums = (int)RmSql.Dec(RmSql.Scalar("select pre_nums from t_rm_giftcert_baseinfo where cert_code = @p0", certCode));
            // A limit of 0 or less means no limit, so the count is skipped.
            if (preNums <= 0) return false;
            int issued = Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_gift_certificate where cert_code = @p0", certCode));
            // Example: pre_nums 100 with 98 issued; adding 3 gives 101 > 100, so true, while
            // adding 2 gives 100, so false.
            return issued + adding > preNums;
        }

        /// <summary>The member would get more of the kind than limitget_all (0 = no limit), the certificate giftNo not counted.</summary>
        public bool IsOutMemberAllGet(string certCode, string cardId, string giftNo, int adding)
        {
            int limit = (int)RmSql.Dec(RmSql.Scalar("select limitget_all from t_rm_giftcert_baseinfo where cert_code = @p0", certCode));
            if (limit <= 0) return false;
            // giftNo is left out of the count. A null giftNo becomes "", which leaves out only
            // certificates whose number is empty.
            int got = Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_gift_certificate where cert_code = @p0 and card_id = @p1 and giftcert_no <> @p2", certCode, cardId, giftNo ?? ""));
            // Example: limit 2 and the member holds 1; adding 1 gives 2, which is allowed (false),
            // while adding 2 gives 3, which is over (true).
            return got + adding > limit;
        }

        /// <summary>As <see cref="IsOutMemberAllGet"/> for today's certificates and limitget_day.</summary>
        public bool IsOutMemberDayGet(string certCode, string cardId, string giftNo, int adding)
        {
            int limit = (int)RmSql.Dec(RmSql.Scalar("select limitget_day from t_rm_giftcert_baseinfo where cert_code = @p0", certCode));
            if (limit <= 0) return false;
            // Today starts at midnight by the application's clock (DateTime.Today), not the
            // database's.
            int got = Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_gift_certificate where cert_code = @p0 and card_id = @p1 and giftcert_no <> @p2 and oper_date >= @p3", certCode, cardId, giftNo ?? "", DateTime.Today));
            return got + adding > limit;
        }

        /// <summary>
        /// The highest serial (length <paramref name="length"/> from position <paramref name="start"/>, 1-based) of the
        /// certificates whose number is like <paramref name="pattern"/>; 0 when none.
        /// </summary>
        public int GetMaxGiftCertNo(string pattern, int startIndex, int start, int length)
        {
            // pattern is passed to like as given, so the caller supplies the wildcards. Every
            // matching number is loaded and parsed here.
            DataTable dt = RmSql.Query("select giftcert_no from t_rm_gift_certificate where giftcert_no like @p0", pattern);
            int max = 0;
            foreach (DataRow r in dt.Rows)
            {
                string no = RmSql.Str(r[0]);
                int v;
                // Numbers too short for the slice, or whose slice is not an integer, are skipped.
                // Example: start 3 and length 4 on "GC0012X" read "0012", giving 12.
                if (no.Length >= start - 1 + length && int.TryParse(no.Substring(start - 1, length), out v) && v > max) max = v;
            }
            return max;
        }

        private PagingBase VipPage(PagingBase pb, Dictionary<string, string> dic, string loginBranch, string isVipOnly, string vipManageByArea, bool isAreaOper, string areaNo)
        {
            var ps = new List<SqlParameter>();
            // Only cards whose card_status is '0' or null are offered.
            var sb = new StringBuilder("select a.card_id, a.card_no, a.vip_name, a.mobile, a.card_type, t.type_name, a.branch_no from t_rm_vip_info a left join t_rm_vip_type t on t.type_id = a.card_type where isnull(a.card_status, '0') = '0'");
            if (Val(dic, "vipTypeId") != "" && Val(dic, "vipTypeId") != "ALL") Cond(sb, ps, " and a.card_type = @type", "@type", Val(dic, "vipTypeId"));
            if (Val(dic, "searchVal") != "") Cond(sb, ps, " and (a.card_id like @search or a.vip_name like @search or a.mobile like @search)", "@search", "%" + Val(dic, "searchVal") + "%");
            if (Val(dic, "card_id") != "") Cond(sb, ps, " and a.card_id = @card", "@card", Val(dic, "card_id"));
            string[] list = BdSql.Split(Val(dic, "vipno_list"));
            // A non-empty vipno_list limits the result to those card ids.
            if (list.Length > 0) sb.Append(" and a.card_id in (" + RmSql.In("v", list, ps) + ")");
            // isVipOnly "1" keeps members of the login branch. Otherwise, area management with an
            // area operator keeps members of branches whose branch_clsno is areaNo. With neither,
            // no branch filter applies.
            if (isVipOnly == "1") Cond(sb, ps, " and a.branch_no = @login", "@login", loginBranch);
            else if (vipManageByArea == "1" && isAreaOper) Cond(sb, ps, " and a.branch_no in (select branch_no from t_bd_branch_info where branch_clsno = @area)", "@area", areaNo);
            // The sale filter applies only when sale_flag is "1" or "true" (in any case) and a
            // sale_id is given.
            if ((Val(dic, "sale_flag") == "1" || Val(dic, "sale_flag").ToLower() == "true") && Val(dic, "sale_id") != "") Cond(sb, ps, " and a.sale_id = @sale", "@sale", Val(dic, "sale_id"));
            DAL.PagingHelper.Fill(pb, sb.ToString(), "card_id", ps.ToArray());
            return pb;
        }

        /// <summary>Members to send certificates to.</summary>
        public PagingBase GetVipInfoPage(PagingBase pb, Dictionary<string, string> dic, string loginBranch, string isVipOnly, string vipManageByArea, bool isAreaOper, string areaNo, string tradeType, bool isImportNo)
        {
            return VipPage(pb, dic, loginBranch, isVipOnly, vipManageByArea, isAreaOper, areaNo);
        }

        public PagingBase GetCustInfoPage(PagingBase pb, Dictionary<string, string> dic, string loginBranch, string isVipOnly, string vipManageByArea, bool isAreaOper, string areaNo, string tradeType)
        {
            // Customers are paged from t_rm_vip_info through the same VipPage as members, so both
            // lists share one query and its filters.
            return VipPage(pb, dic, loginBranch, isVipOnly, vipManageByArea, isAreaOper, areaNo);
        }
        #endregion
    }
}
