using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 货位选择: the places of the stores (t_bd_item_place), a store other than the head office (0000) seeing
    /// its own only. With flag "Y" (the picker's query button) the query text filters numbers and names, else
    /// the code typed in the field does; a parent place shows its children.
    /// </summary>
    public static class UCItemPlaceBLL
    {
        public static PagingBase GetItemPlace(UCType ucType, PlaceCls placeCls, string branchNo, string code, string flag, string query, string operId, PagingBase page,
            string areaBranchNo, string parentPlace, string tradeType, BranchCls branchCls)
        {
            string sql = "select p.place_no, p.place_name, p.parent_place, p.branch_no, b.branch_name, p.status, p.place_desc from t_bd_item_place p "
                + "left join t_bd_branch_info b on b.branch_no = p.branch_no where 1 = 1";
            var param = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(branchNo) && branchNo != "0000")
            {
                sql += " and p.branch_no like @branch_no";
                param.Add(new SqlParameter("@branch_no", branchNo + "%"));
            }
            if (!string.IsNullOrEmpty(parentPlace))
            {
                sql += " and p.parent_place = @parent_place";
                param.Add(new SqlParameter("@parent_place", parentPlace));
            }
            string text = flag == "Y" ? query : code;
            if (!string.IsNullOrEmpty(text))
            {
                sql += " and (p.place_no like @text or p.place_name like @text)";
                param.Add(new SqlParameter("@text", (flag == "Y" ? "%" : string.Empty) + text + "%"));
            }
            PagingHelper.Fill(page, sql, "place_no", param.ToArray());
            return page;
        }

        /// <summary>All the places of the store (all stores for the head office), for the stock input page.</summary>
        public static DataTable GetItemPlaceAll(string branchNo, string areaNo, string tradeType, BranchCls branchCls)
        {
            return DBHelper.GetData("select place_no, place_name, parent_place, branch_no, status, place_desc from t_bd_item_place where (@branch_no = '0000' or branch_no like @branch_like) "
                + "order by place_no", new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@branch_like", (branchNo ?? string.Empty) + "%"));
        }
    }
}
