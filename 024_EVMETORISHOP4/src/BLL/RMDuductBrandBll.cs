/*
 * Stores per-branch commission rates for goods brands in t_bd_duduct_brand_set, with one row per
 * branch and brand. Listing pages the rows joined to brand and branch names, and a single row is
 * read into the model. Saving replaces a row by deleting it and then inserting it. Copying takes
 * one branch's rows for a list of brands and writes them to another branch. Every write that needs
 * more than one statement goes through RmSql.Tran as a single batch.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 品牌提成设置 (t_bd_duduct_brand_set: the commission rate on a goods brand in a branch).
    /// </summary>
    public class RMDuductBrandBll
    {
        public PagingBase SelectAll(PagingBase pb, string keyWord, string branchNo, string tradeType, string loginBranch)
        {
            // An empty or null branchNo matches every branch through @p0 = ''. A null keyWord
            // becomes '%%', so every row that has a brand code passes the keyword filter. Pages
            // are ordered by branch_no, then item_brand.
            return RmSql.Page(pb, "select s.branch_no, b.branch_name, s.item_brand, c.item_brandname, s.brand_rate, s.memo from t_bd_duduct_brand_set s left join t_bd_item_brand c on c.item_brand = s.item_brand left join t_bd_branch_info b on b.branch_no = s.branch_no where (@p0 = '' or s.branch_no = @p0) and (s.item_brand like @p1 or c.item_brandname like @p1)",
                "branch_no, item_brand", branchNo ?? "", "%" + (keyWord ?? "") + "%");
        }

        public t_bd_duduct_brand_set GetItemSet(string branchNo, string brandNo)
        {
            return RmSql.Model<t_bd_duduct_brand_set>(BdSql.First(RmSql.Query("select * from t_bd_duduct_brand_set where branch_no = @p0 and item_brand = @p1", branchNo, brandNo)));
        }

        public int AddSet(t_bd_duduct_brand_set m)
        {
            string err = "";
            // Deleting before inserting turns the save into an upsert, so an existing rate for the
            // same branch and brand is replaced rather than duplicated. Only branch_no,
            // item_brand, brand_rate and memo are written. The bool from RmSql.Tran becomes 1 or
            // 0.
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_bd_duduct_brand_set where branch_no = @p0 and item_brand = @p1", m.branch_no, m.item_brand),
                RmSql.InsertOf("t_bd_duduct_brand_set", m, "branch_no", "item_brand", "brand_rate", "memo")
            }, ref err) ? 1 : 0;
        }

        public int DelSet(string branchNo, string brandNo)
        {
            return RmSql.Exec("delete from t_bd_duduct_brand_set where branch_no = @p0 and item_brand = @p1", branchNo, brandNo);
        }

        /// <summary>Gives the model's rate to each class of "a,b" in the branch; the brands set.</summary>
        public int ItemSetCopy(t_bd_duduct_brand_set m, string branchNo, string brandNos)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Each brand adds two statements, so the whole list is copied in one RmSql.Tran call.
            string[] list = BdSql.Split(brandNos);
            foreach (string brand in list)
            {
                // the copied branch's (m.branch_no) setting of the brand goes to branchNo
                st.Add(RmSql.St("delete from t_bd_duduct_brand_set where branch_no = @p0 and item_brand = @p1 and exists (select 1 from t_bd_duduct_brand_set where branch_no = @p2 and item_brand = @p1)", branchNo, brand, m.branch_no));
                // The exists test deletes the target row only when the source branch has that
                // brand, so a brand missing at the source keeps its current rate at the target.
                // The insert then copies the source row with @p0 as its branch. Example: copying
                // "A,B" from a branch that has only A replaces A at branchNo and leaves B as it
                // was.
                st.Add(RmSql.St("insert into t_bd_duduct_brand_set (branch_no, item_brand, brand_rate, memo) select @p0, item_brand, brand_rate, memo from t_bd_duduct_brand_set where branch_no = @p2 and item_brand = @p1", branchNo, brand, m.branch_no));
            }
            string err = "";
            // The result is the number of brands requested, not the number of rows copied; 0 means
            // RmSql.Tran reported failure.
            return RmSql.Tran(st, ref err) ? list.Length : 0;
        }
    }
}
