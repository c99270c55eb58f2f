using System.Data.SqlClient;
using EVMETOR.Common;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 通用数据: the setting and price reads the business classes (PubClass, CommonBLL) and a few pages share.
    /// </summary>
    public static class CommonDAL
    {
        /// <summary>
        /// The trimmed value of a system setting (t_sys_system), or defValue when it is missing.
        /// </summary>
        public static string GetSystemValue(string sysVarId, string defValue)
        {
            object value = DBHelper.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @sys_var_id",
                new SqlParameter("@sys_var_id", sysVarId));
            return value == null ? defValue : value.ToString().Trim();
        }

        /// <summary>
        /// 进价: the supplier's contract price of the item when one is given and set (t_bd_supcust_item), else
        /// the store's purchase price (t_pc_branch_price), else the item's.
        /// </summary>
        public static decimal GetValidPrice(string itemNo, string supcustNo, string branchNo)
        {
            if (!string.IsNullOrEmpty(supcustNo))
            {
                decimal contract = SIString.TryDec(DBHelper.GetSingle("select appointed_price from t_bd_supcust_item where supcust_no = @supcust_no and item_no = @item_no",
                    new SqlParameter("@supcust_no", supcustNo), new SqlParameter("@item_no", itemNo)));
                if (contract > 0)
                {
                    return contract;
                }
            }
            object price = DBHelper.GetSingle("select price from t_pc_branch_price where branch_no = @branch_no and item_no = @item_no",
                new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@item_no", itemNo));
            if (price == null)
            {
                price = DBHelper.GetSingle("select price from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo));
            }
            return SIString.TryDec(price);
        }
    }
}
