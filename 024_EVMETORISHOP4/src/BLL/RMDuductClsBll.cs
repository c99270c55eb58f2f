/*
 * Stores per-branch commission rates for goods classes in t_bd_duduct_cls_set, with one row per
 * branch and class. It pages the settings with class and branch names and reads one setting into
 * the model. Saving is a delete followed by an insert, and copying moves one branch's class
 * settings to another branch. Writes that need more than one statement are sent together through
 * RmSql.Tran.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 类别提成设置 (t_bd_duduct_cls_set: the commission rate on a goods class in a branch).
    /// </summary>
    public class RMDuductClsBll
    {
        public PagingBase SelectAll(PagingBase pb, string keyWord, string branchNo, string tradeType, string loginBranch)
        {
            // @p0 = '' turns off the branch filter when branchNo is empty or null. A null keyWord
            // becomes '%%', which every row with a class code matches. The page order is
            // branch_no, then item_clsno.
            return RmSql.Page(pb, "select s.branch_no, b.branch_name, s.item_clsno, c.item_clsname, s.cls_rate, s.memo from t_bd_duduct_cls_set s left join t_bd_item_cls c on c.item_clsno = s.item_clsno left join t_bd_branch_info b on b.branch_no = s.branch_no where (@p0 = '' or s.branch_no = @p0) and (s.item_clsno like @p1 or c.item_clsname like @p1)",
                "branch_no, item_clsno", branchNo ?? "", "%" + (keyWord ?? "") + "%");
        }

        public t_bd_duduct_cls_set GetItemSet(string branchNo, string clsNo)
        {
            return RmSql.Model<t_bd_duduct_cls_set>(BdSql.First(RmSql.Query("select * from t_bd_duduct_cls_set where branch_no = @p0 and item_clsno = @p1", branchNo, clsNo)));
        }

        public int AddSet(t_bd_duduct_cls_set m)
        {
            string err = "";
            // The delete-then-insert pair acts as an upsert on branch and class, so saving twice
            // leaves one row. Only four columns are inserted from the model. Success gives 1 and
            // failure gives 0.
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_bd_duduct_cls_set where branch_no = @p0 and item_clsno = @p1", m.branch_no, m.item_clsno),
                RmSql.InsertOf("t_bd_duduct_cls_set", m, "branch_no", "item_clsno", "cls_rate", "memo")
            }, ref err) ? 1 : 0;
        }

        public int DelSet(string branchNo, string clsNo)
        {
            return RmSql.Exec("delete from t_bd_duduct_cls_set where branch_no = @p0 and item_clsno = @p1", branchNo, clsNo);
        }

        /// <summary>Gives the model's rate to each class of "a,b" in the branch; the classes set.</summary>
        public int ItemSetCopy(t_bd_duduct_cls_set m, string branchNo, string clsNos)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Two statements are queued per class code, and all of them run in a single RmSql.Tran
            // call at the end.
            string[] list = BdSql.Split(clsNos);
            foreach (string cls in list)
            {
                // the copied branch's (m.branch_no) setting of the class goes to branchNo
                st.Add(RmSql.St("delete from t_bd_duduct_cls_set where branch_no = @p0 and item_clsno = @p1 and exists (select 1 from t_bd_duduct_cls_set where branch_no = @p2 and item_clsno = @p1)", branchNo, cls, m.branch_no));
                // The target row is removed only if the source branch has a setting for the class,
                // so classes unset at the source keep their rate in branchNo. The insert selects
                // the source row and swaps in the target branch. Example: copying "10,20" when the
                // source has only 10 overwrites 10 and leaves 20 untouched.
                st.Add(RmSql.St("insert into t_bd_duduct_cls_set (branch_no, item_clsno, cls_rate, memo) select @p0, item_clsno, cls_rate, memo from t_bd_duduct_cls_set where branch_no = @p2 and item_clsno = @p1", branchNo, cls, m.branch_no));
            }
            string err = "";
            // Returns the count of class codes passed in, whether or not each had a source row; 0
            // when the transaction fails.
            return RmSql.Tran(st, ref err) ? list.Length : 0;
        }
    }
}
