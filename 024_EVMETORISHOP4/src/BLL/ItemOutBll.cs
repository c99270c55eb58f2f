using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>商品停售/淘汰 carried to the components of a combined item.</summary>
    public class ItemOutBll
    {
        /// <summary>
        /// Gives the components of the combined item the same sale state at the branch ("0000": at every branch and
        /// in the archive); withArchive "1" also sets the components' own state.
        /// </summary>
        public int UpdateCombineItemSaleFlag(string branchNo, string combItemNo, string saleFlag, string withArchive)
        {
            string branch = (branchNo ?? "").Trim();
            int n = DBHelper.ExecuteSql("UPDATE t_pc_branch_price SET sale_flag = @flag WHERE item_no IN (SELECT item_no FROM t_bd_item_combsplit WHERE comb_item_no = @comb)"
                + " AND (@branch = '0000' OR branch_no = @branch)", P("@flag", saleFlag), P("@comb", (combItemNo ?? "").Trim()), P("@branch", branch));
            if (withArchive == "1" && branch == "0000")
            {
                n += DBHelper.ExecuteSql("UPDATE t_bd_item_info SET sale_flag = @flag, modify_date = GETDATE() WHERE item_no IN (SELECT item_no FROM t_bd_item_combsplit WHERE comb_item_no = @comb)",
                    P("@flag", saleFlag), P("@comb", (combItemNo ?? "").Trim()));
            }
            return n;
        }
    }
}
