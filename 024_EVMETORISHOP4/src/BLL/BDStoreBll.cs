using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 门店/仓库维护: the store pages work on the branch archive as BDBranchInfoBll does, and add the checks of a
    /// branch and its stores (6-character numbers under the branch's 4).
    /// </summary>
    public class BDStoreBll : BDBranchInfoBll
    {
        /// <summary>True when the branch keeps another store besides this one (a branch keeps at least one).</summary>
        public bool BranchExistStock(string branchNo, string storeNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND branch_no LIKE @branch AND branch_no <> @store",
                P("@branch", (branchNo ?? "").Trim() + "%"), P("@store", (storeNo ?? "").Trim()))) > 0;
        }

        /// <summary>True when the branch or store has stock rows or sheets.</summary>
        public bool CheckBusiness(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_im_branch_stock WHERE branch_no = @no) + (SELECT COUNT(1) FROM t_im_sheet_master WHERE branch_no = @no)",
                P("@no", (branchNo ?? "").Trim()))) > 0;
        }

        /// <summary>The branch's warehouses (StoreInfo deletes a branch with its one warehouse, and refuses one with several).</summary>
        public DataTable ExistsBranch(string branchNo)
        {
            string no = (branchNo ?? "").Trim();
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_no LIKE @branch AND LEN(branch_no) > 4 ORDER BY branch_no",
                P("@branch", (no.Length > 4 ? no.Substring(0, 4) : no) + "%"));
        }

        /// <summary>The branch's first store; "" when it has none.</summary>
        public string GetBranchStock(string branchNo)
        {
            return Str(DBHelper.GetSingle("SELECT MIN(branch_no) FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND branch_no LIKE @branch",
                P("@branch", (branchNo ?? "").Trim() + "%")));
        }

        /// <summary>
        /// The branches and stores under a branch (all for ""); for a key-word query (query "1") those whose number or
        /// name holds the text. One page, with the area name.
        /// </summary>
        public PagingBase GetBranchByID(string parent, string query, PagingBase page)
        {
            string text = (parent ?? "").Trim();
            string where = query == "1" ? "(b.branch_no LIKE @like OR b.branch_name LIKE @like)" : "b.branch_no LIKE @parent";
            PagingHelper.Fill(page, "SELECT b.branch_no, b.branch_name, b.branch_man, b.branch_tel, b.address, b.trade_type, b.branch_clsno, a.branch_clsname,"
                + " b.price_option, b.price_ratio, b.IsClose, b.isBranchPay, b.memo FROM t_bd_branch_info b LEFT JOIN t_bd_branch_area a ON a.branch_clsno = b.branch_clsno"
                + " WHERE " + where, "branch_no", P("@like", "%" + text + "%"), P("@parent", text + "%"));
            return page;
        }
    }
}
