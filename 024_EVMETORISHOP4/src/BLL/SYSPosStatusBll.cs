/*
 * Keeps the register of store POS terminals in t_sys_pos_status, keyed by store and POS number,
 * plus two lists the POS reads: dual-screen advertisements and best-selling items. A new POS is
 * inserted unapproved; UnLockPart and ApprovePOS then move it between bound and approved, each
 * guarded in its where clause so a call in the wrong state changes no row. The best-seller list is
 * replaced whole in one batch, and GetCXItem can propose its content from the sales flow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// POS机登记: the stores' POS (t_sys_pos_status). A POS binds itself to a computer (pos_mac) when it first
    /// logs in; the head office approves the bound POS (approve_flag) or unbinds it. status: 0 in use,
    /// 2 stopped.
    /// </summary>
    public class SYSPosStatusBll
    {
        /// <summary>
        /// Both key parts turn null into empty, so a missing value is compared as '' rather than
        /// leaving a parameter unsupplied.
        /// </summary>
        private static SqlParameter[] Key(string branchNo, string posId)
        {
            return new[] { new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@pos_id", posId ?? string.Empty) };
        }

        private static string Value(string column, string branchNo, string posId)
        {
            // column goes into the SQL text as is, so only the fixed names of the getters below
            // belong here; a missing POS yields empty.
            object value = DBHelper.GetSingle("select " + column + " from t_sys_pos_status where branch_no = @branch_no and pos_id = @pos_id", Key(branchNo, posId));
            return value == null ? string.Empty : value.ToString().Trim();
        }

        public bool Exists(string branchNo, string posId)
        {
            return SelectById(branchNo, posId).Rows.Count > 0;
        }

        /// <summary>POS numbers are unique over all stores.</summary>
        public bool PosExists(string posId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_pos_status where pos_id = @pos_id", new SqlParameter("@pos_id", posId ?? string.Empty))) > 0;
        }

        /// <summary>Whether another POS already has this name.</summary>
        public bool PosNameExists(string posId, string posDesc, bool isNew)
        {
            // For a new POS any row with the name counts; when editing, "@is_new = 1 or pos_id <>
            // @pos_id" leaves the POS itself out, so keeping its own name passes. Example: editing
            // P01 named N finds only other POS named N.
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_pos_status where pos_desc = @pos_desc and (@is_new = 1 or pos_id <> @pos_id)",
                new SqlParameter("@pos_desc", posDesc ?? string.Empty), new SqlParameter("@is_new", isNew ? 1 : 0), new SqlParameter("@pos_id", posId ?? string.Empty))) > 0;
        }

        public DataTable SelectById(string branchNo, string posId)
        {
            return DBHelper.GetData("select * from t_sys_pos_status where branch_no = @branch_no and pos_id = @pos_id", Key(branchNo, posId));
        }

        /// <summary>The computer the POS is bound to, empty when unbound.</summary>
        public string GetPosMac(string branchNo, string posId)
        {
            return Value("pos_mac", branchNo, posId);
        }

        public string GetPosStatus(string branchNo, string posId)
        {
            return Value("status", branchNo, posId);
        }

        /// <summary>"1" when the POS is approved.</summary>
        public string GetPosApprove(string branchNo, string posId)
        {
            return Value("approve_flag", branchNo, posId);
        }

        /// <summary>
        /// The POS whose number or name contains the keyword, of the stores whose number or name contains
        /// the store filter (both given with % as the page sends them), limited to the stores the operator
        /// may see (DataGrantBranch).
        /// </summary>
        public PagingBase SelectAll(PagingBase page, string keyword, string branch, Dictionary<string, string> dataGrantConditions)
        {
            string sql = "select p.branch_no, b.branch_name, p.pos_id, p.pos_desc, p.pos_store, p.pos_mac, p.host_name, p.status, p.approve_flag, p.ydpos_flag, p.oper_date, p.last_time, "
                + "p.last_cashier, p.client_version, p.other from t_sys_pos_status p left join t_bd_branch_info b on b.branch_no = p.branch_no "
                + "where (p.pos_id like @keyword or p.pos_desc like @keyword) and (p.branch_no like @branch or b.branch_name like @branch)";
            // A null keyword or store filter becomes "%", matching every POS; callers add the %
            // themselves for a contains search.
            var param = new List<SqlParameter> { new SqlParameter("@keyword", keyword ?? "%"), new SqlParameter("@branch", branch ?? "%") };
            string branches;
            // Same rule as the operator list: no key means no limit, and a key with no stores
            // gives "1 = 0" and an empty page.
            if (dataGrantConditions != null && dataGrantConditions.TryGetValue("DataGrantBranch", out branches))
            {
                var list = branches.Split(',').Select(b => b.Trim().Trim('\'')).Where(b => b.Length > 0).ToList();
                sql += list.Count == 0 ? " and 1 = 0" : " and p.branch_no in (" + string.Join(", ", list.Select((b, i) => "@gb" + i)) + ")";
                param.AddRange(list.Select((b, i) => new SqlParameter("@gb" + i, b)));
            }
            // branch_no then pos_id are handed to PagingHelper.Fill as the key columns, and the
            // filled page is returned.
            PagingHelper.Fill(page, sql, "branch_no, pos_id", param.ToArray());
            return page;
        }

        /// <summary>Registers a POS unless its number is taken.</summary>
        public bool CheckAndInsert(t_sys_pos_status info)
        {
            // The number is checked across all stores, not only info.branch_no, before the insert.
            if (PosExists(info.pos_id))
            {
                return false;
            }
            // approve_flag is always '0' for a new POS and pos_mac is not set, so it starts
            // unbound and unapproved.
            return DBHelper.ExecuteSql("insert into t_sys_pos_status (branch_no, pos_id, pos_desc, pos_store, oper_date, last_time, last_cashier, status, other, com_flag, ydpos_flag, approve_flag) "
                + "values (@branch_no, @pos_id, @pos_desc, @pos_store, @oper_date, @last_time, @last_cashier, @status, @other, @com_flag, @ydpos_flag, '0')", Params(info)) > 0;
        }

        public int UpdatePart(t_sys_pos_status info)
        {
            // Binding and approval columns are left alone, so editing a POS keeps its computer and
            // approval.
            return DBHelper.ExecuteSql("update t_sys_pos_status set pos_desc = @pos_desc, pos_store = @pos_store, status = @status, other = @other, ydpos_flag = @ydpos_flag, "
                + "last_time = @last_time, last_cashier = @last_cashier where branch_no = @branch_no and pos_id = @pos_id", Params(info));
        }

        private static SqlParameter[] Params(t_sys_pos_status info)
        {
            // Null status and com_flag default to "0" and an unset last_time to now; insert and
            // update share this list, and the update's SQL simply does not use @oper_date and
            // @com_flag.
            return new[]
            {
                new SqlParameter("@branch_no", info.branch_no), new SqlParameter("@pos_id", info.pos_id), new SqlParameter("@pos_desc", info.pos_desc),
                new SqlParameter("@pos_store", info.pos_store), new SqlParameter("@oper_date", info.oper_date),
                new SqlParameter("@last_time", info.last_time == DateTime.MinValue ? DateTime.Now : info.last_time),
                new SqlParameter("@last_cashier", info.last_cashier), new SqlParameter("@status", info.status ?? "0"), new SqlParameter("@other", info.other),
                new SqlParameter("@com_flag", info.com_flag ?? "0"), new SqlParameter("@ydpos_flag", info.ydpos_flag)
            };
        }

        public int DeletePart(string branchNo, string posId)
        {
            return DBHelper.ExecuteSql("delete from t_sys_pos_status where branch_no = @branch_no and pos_id = @pos_id", Key(branchNo, posId));
        }

        /// <summary>
        /// 解绑: frees the POS from its computer; it has to be approved again after it binds anew.
        /// </summary>
        public int UnLockPart(string branchNo, string posId, string operId)
        {
            // Only a bound POS (pos_mac not empty) is changed, so an unbound one returns 0;
            // clearing approve_flag forces a new approval, and last_cashier records operId.
            return DBHelper.ExecuteSql("update t_sys_pos_status set pos_mac = '', host_ip = '', host_name = '', approve_flag = '0', last_cashier = @oper_id "
                + "where branch_no = @branch_no and pos_id = @pos_id and pos_mac <> ''", Key(branchNo, posId).Concat(new[] { new SqlParameter("@oper_id", operId) }).ToArray());
        }

        /// <summary>审核 a bound POS not yet approved.</summary>
        public int ApprovePOS(string branchNo, string posId, string operId)
        {
            // Only a bound POS not yet approved is changed, so approving twice or approving an
            // unbound POS returns 0.
            return DBHelper.ExecuteSql("update t_sys_pos_status set approve_flag = '1', approve_man = @oper_id, approve_date = @approve_date "
                + "where branch_no = @branch_no and pos_id = @pos_id and pos_mac <> '' and (approve_flag is null or approve_flag <> '1')",
                Key(branchNo, posId).Concat(new[] { new SqlParameter("@oper_id", operId), new SqlParameter("@approve_date", DateTime.Now) }).ToArray());
        }
        #region 双屏广告 (t_sys_pos_advertisement: adver_type 1 pictures, 2 text; each for a list of stores)

        public DataTable GetAdvertisementInfo(string adverType)
        {
            // rownumber is an empty column for the page to fill; rows come in flow_id order.
            return DBHelper.GetData("select '' as rownumber, adver_content, branch_list from t_sys_pos_advertisement where adver_type = @adver_type order by flow_id",
                new SqlParameter("@adver_type", adverType));
        }

        public int DeleteAdvertismentInfo(string adverType)
        {
            // Removes every row of the type; SaveAdvertisementInfo adds one row per call and
            // removes none.
            return DBHelper.ExecuteSql("delete from t_sys_pos_advertisement where adver_type = @adver_type", new SqlParameter("@adver_type", adverType));
        }

        public int SaveAdvertisementInfo(string adverType, string content, string branchList)
        {
            return DBHelper.ExecuteSql("insert into t_sys_pos_advertisement (adver_type, adver_content, branch_list, oper_date) values (@adver_type, @adver_content, @branch_list, @oper_date)",
                new SqlParameter("@adver_type", adverType), new SqlParameter("@adver_content", content ?? string.Empty),
                new SqlParameter("@branch_list", branchList ?? string.Empty), new SqlParameter("@oper_date", DateTime.Now));
        }

        #endregion

        #region 畅销商品 (t_sys_goodsale_item: the items the POS shows as best sellers)

        /// <summary>The list, in its order, with an empty rownumber column the page numbers.</summary>
        public DataTable GetGoodSaleItems()
        {
            return DBHelper.GetData("select '' as rownumber, g.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size, g.memo from t_sys_goodsale_item g "
                + "left join t_bd_item_info i on i.item_no = g.item_no order by g.row_order");
        }

        /// <summary>Replaces the list with the grid's rows that name an item.</summary>
        public bool SaveCXItem(DataTable items)
        {
            // The first statement empties the list, so the inserts after it rebuild the list from
            // scratch in the same batch.
            var statements = new List<KeyValuePair<string, SqlParameter[]>> { new KeyValuePair<string, SqlParameter[]>("delete from t_sys_goodsale_item", new SqlParameter[0]) };
            int order = 0;
            foreach (DataRow row in items.Rows)
            {
                string itemNo = Convert.ToString(row["item_no"]).Trim();
                // Rows without an item and items already queued are skipped: Skip(1) passes over
                // the delete, and Value[0] is each insert's @item_no. Example: grid rows A, blank,
                // A, B insert A with row_order 1 and B with 2.
                if (itemNo.Length == 0 || statements.Skip(1).Any(st => (string)st.Value[0].Value == itemNo))
                {
                    continue;
                }
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_sys_goodsale_item (item_no, memo, row_order) values (@item_no, @memo, @row_order)",
                    new[] { new SqlParameter("@item_no", itemNo), new SqlParameter("@memo", items.Columns.Contains("memo") ? Convert.ToString(row["memo"]) : string.Empty), new SqlParameter("@row_order", ++order) }));
            }
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }

        public int DeleteCXItem()
        {
            return DBHelper.ExecuteSql("delete from t_sys_goodsale_item");
        }

        /// <summary>
        /// The items sold most (by quantity) over the last days, the first top of them, in the list's columns.
        /// </summary>
        public DataTable GetCXItem(int days, int top)
        {
            // days 7 starts at midnight seven days before today; items are ranked by summed
            // sale_qnty, and memo is empty so the result matches the list's columns.
            return DBHelper.GetData("select top (@top) '' as rownumber, f.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size, '' as memo from t_rm_saleflow f "
                + "left join t_bd_item_info i on i.item_no = f.item_no where f.oper_date >= @begin_date group by f.item_no, i.item_name, i.item_subno, i.unit_no, i.item_size "
                + "order by sum(f.sale_qnty) desc", new SqlParameter("@top", top), new SqlParameter("@begin_date", DateTime.Now.Date.AddDays(-days)));
        }

        #endregion
    }
}
