/*
 * Keeps the pairing of stores to shop ids in t_sys_branch_shopid through DBHelper. CheckBranch and
 * Exists each test one side of the pairing, and CheckAndInsert runs both before writing, so
 * neither a store nor a shop id is registered twice. SelectAll builds a paged search, narrowed to
 * the stores in the operator's DataGrantBranch condition, and passes it to PagingHelper.Fill.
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
    /// 门店商户号登记 (t_sys_branch_shopid): one shop id per store, each shop id used once.
    /// </summary>
    public class SYSKLKLShopidBll
    {
        /// <summary>Whether the store already has a shop id.</summary>
        public bool CheckBranch(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_branch_shopid where branch_no = @branch_no", new SqlParameter("@branch_no", branchNo ?? string.Empty))) > 0;
        }

        public bool Exists(string shopId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_branch_shopid where shopid = @shopid", new SqlParameter("@shopid", shopId ?? string.Empty))) > 0;
        }

        public DataTable SelectById(string branchNo, string shopId)
        {
            return DBHelper.GetData("select * from t_sys_branch_shopid where branch_no = @branch_no and shopid = @shopid",
                new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@shopid", shopId ?? string.Empty));
        }

        /// <summary>
        /// The registrations whose store number, store name or shop id matches the keyword (with %), of the
        /// stores the operator may see (DataGrantBranch).
        /// </summary>
        public PagingBase SelectAll(PagingBase page, string keyword, Dictionary<string, string> dataGrantConditions)
        {
            string sql = "select s.branch_no, b.branch_name, s.shopid, s.other, s.oper_date from t_sys_branch_shopid s left join t_bd_branch_info b on b.branch_no = s.branch_no "
                + "where (s.branch_no like @keyword or b.branch_name like @keyword or s.shopid like @keyword)";
            // A null keyword becomes %, which matches every row; a keyword without % matches only
            // whole values.
            var param = new List<SqlParameter> { new SqlParameter("@keyword", keyword ?? "%") };
            string branches;
            // Without a DataGrantBranch entry no store filter is added.
            if (dataGrantConditions != null && dataGrantConditions.TryGetValue("DataGrantBranch", out branches))
            {
                // The list may come quoted: "'0001', '0002'" gives 0001 and 0002, which become
                // @gb0 and @gb1 in "in (@gb0, @gb1)". A list that yields no store adds 1 = 0, so
                // nothing is returned.
                var list = branches.Split(',').Select(b => b.Trim().Trim('\'')).Where(b => b.Length > 0).ToList();
                sql += list.Count == 0 ? " and 1 = 0" : " and s.branch_no in (" + string.Join(", ", list.Select((b, i) => "@gb" + i)) + ")";
                param.AddRange(list.Select((b, i) => new SqlParameter("@gb" + i, b)));
            }
            PagingHelper.Fill(page, sql, "branch_no", param.ToArray());
            return page;
        }

        /// <summary>Registers the store's shop id unless the store or the shop id is registered already.</summary>
        public bool CheckAndInsert(t_sys_branch_shopid model)
        {
            // If either the store or the shop id is already registered, the call returns false and
            // writes nothing.
            if (CheckBranch(model.branch_no) || Exists(model.shopid))
            {
                return false;
            }
            return DBHelper.ExecuteSql("insert into t_sys_branch_shopid (branch_no, shopid, other, oper_date) values (@branch_no, @shopid, @other, @oper_date)",
                new SqlParameter("@branch_no", model.branch_no), new SqlParameter("@shopid", model.shopid),
                new SqlParameter("@other", (object)model.other ?? DBNull.Value), new SqlParameter("@oper_date", model.oper_date ?? DateTime.Now)) > 0;
        }

        /// <summary>Changes the store's shop id and memo.</summary>
        public int UpdatePart(t_sys_branch_shopid model)
        {
            // Keyed on branch_no alone, since CheckAndInsert lets a store hold only one row; the
            // store itself cannot be changed here.
            return DBHelper.ExecuteSql("update t_sys_branch_shopid set shopid = @shopid, other = @other, oper_date = @oper_date where branch_no = @branch_no",
                new SqlParameter("@shopid", model.shopid), new SqlParameter("@other", (object)model.other ?? DBNull.Value),
                new SqlParameter("@oper_date", model.oper_date ?? DateTime.Now), new SqlParameter("@branch_no", model.branch_no));
        }

        public int DeletePart(string branchNo, string shopId)
        {
            // Both values must match, so a store paired with a different shop id is left alone and
            // 0 is returned.
            return DBHelper.ExecuteSql("delete from t_sys_branch_shopid where branch_no = @branch_no and shopid = @shopid",
                new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@shopid", shopId ?? string.Empty));
        }
    }
}
