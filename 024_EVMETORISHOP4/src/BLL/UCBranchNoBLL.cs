/*
 * Lists stores and warehouses for the branch picker, one page at a time. Every public overload
 * passes only the kind, login branch, code, flag, query, page and area on to Select, with an empty
 * area where the overload has none. Select builds the SQL, adds its parameters and fills the page.
 * GetBranchArea and GetRoleIDByOperID are plain lookups for the picker's tree and the operator's
 * roles.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 机构选择: the store picker. Stores have four-character numbers, their warehouses six (the store's
    /// number and two more); the kind (BranchCls) picks stores, warehouses or both. A store other than the
    /// head office (0000) sees itself and its warehouses. With flag "Y" (the picker's query button) the
    /// query text filters numbers and names, else the code typed in the field does.
    /// </summary>
    public static class UCBranchNoBLL
    {
        /// <summary>
        /// The kinds listed here keep only numbers longer than four characters, that is,
        /// warehouses.
        /// </summary>
        private static readonly BranchCls[] Warehouses = { BranchCls.AllStoreHouse, BranchCls.AllStoreNoJm, BranchCls.AllStoreNoAll, BranchCls.W };
        /// <summary>
        /// The kinds listed here have no length limit; any other kind keeps four-character stores
        /// only.
        /// </summary>
        private static readonly BranchCls[] Everything = { BranchCls.All, BranchCls.AllBranchOrAll };

        public static PagingBase GetBranchNo(UCType ucType, BranchCls branchCls, string branchNo, string code, string flag, string query, string operId, string tradeType,
            PagingBase page, string branchArea)
        {
            return Select(branchCls, branchNo, code, flag, query, page, branchArea);
        }

        public static PagingBase GetBranchNo(UCType ucType, string pageName, BranchCls branchCls, string branchNo, string code, string flag, string query, string operId,
            string tradeType, PagingBase page, string branchArea)
        {
            return Select(branchCls, branchNo, code, flag, query, page, branchArea);
        }

        public static PagingBase GetBranchNo(UCType ucType, string pageName, BranchCls branchCls, string branchNo, string code, string flag, string query, string operId,
            string tradeType, PagingBase page)
        {
            return Select(branchCls, branchNo, code, flag, query, page, string.Empty);
        }

        public static PagingBase GetBranchNo(BranchCls branchCls, string branchNo, string code, string flag, string query, string operId, string tradeType, PagingBase page,
            string branchArea)
        {
            return Select(branchCls, branchNo, code, flag, query, page, branchArea);
        }

        /// <summary>The stores that send goods for an order (the same picker, without an area).</summary>
        public static PagingBase GetWOrderBranchNo(UCType ucType, string pageName, BranchCls branchCls, string branchNo, string code, string flag, string query,
            string operId, string tradeType, PagingBase page)
        {
            return Select(branchCls, branchNo, code, flag, query, page, string.Empty);
        }

        private static PagingBase Select(BranchCls branchCls, string branchNo, string code, string flag, string query, PagingBase page, string branchArea)
        {
            string sql = "select branch_no, branch_name, trade_type, branch_clsno from t_bd_branch_info where 1 = 1";
            var param = new List<SqlParameter>();
            if (Warehouses.Contains(branchCls))
            {
                sql += " and len(branch_no) > 4";
            }
            else if (!Everything.Contains(branchCls))
            {
                sql += " and len(branch_no) = 4";
            }
            // These two kinds also drop the head office.
            if (branchCls == BranchCls.HasNotHQ || branchCls == BranchCls.AllBranchExceptStore)
            {
                sql += " and branch_no <> '0000'";
            }
            // The login branch is a prefix match, so login 0101 sees 0101 and warehouses such as
            // 010101. Head office or no login adds no limit.
            if (!string.IsNullOrEmpty(branchNo) && branchNo != "0000")
            {
                sql += " and branch_no like @branch_no";
                param.Add(new SqlParameter("@branch_no", branchNo + "%"));
            }
            if (!string.IsNullOrEmpty(branchArea))
            {
                // The area is matched as a prefix of branch_clsno.
                sql += " and branch_clsno like @area";
                param.Add(new SqlParameter("@area", branchArea + "%"));
            }
            // With flag Y the query text matches anywhere in number or name (%text%). Otherwise
            // the typed code matches only at the start (text%).
            string text = flag == "Y" ? query : code;
            if (!string.IsNullOrEmpty(text))
            {
                sql += " and (branch_no like @text or branch_name like @text)";
                param.Add(new SqlParameter("@text", (flag == "Y" ? "%" : string.Empty) + text + "%"));
            }
            // The query is wrapped so that row_number gives a rownum in branch_no order, which
            // Fill uses as its sort key.
            PagingHelper.Fill(page, "select row_number() over (order by branch_no) as rownum, s.* from (" + sql + ") s", "rownum", param.ToArray());
            return page;
        }

        /// <summary>The store areas (t_bd_branch_area), for the picker's tree.</summary>
        public static DataTable GetBranchArea()
        {
            return DBHelper.GetData("select branch_clsno, branch_clsname, branch_flag, branch_cls_parent, branch_display_flag from t_bd_branch_area order by branch_clsno");
        }

        /// <summary>The operator's roles, joined with ','.</summary>
        public static string GetRoleIDByOperID(string operId)
        {
            DataTable dt = DBHelper.GetData("select role_id from t_sys_oper_roles where oper_id = @oper_id order by role_id", new SqlParameter("@oper_id", operId ?? string.Empty));
            // Roles are trimmed and sorted. No role gives an empty string, and a null operator id
            // is looked up as empty.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()));
        }
    }
}
