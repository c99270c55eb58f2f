/*
 * Reads and writes the stored-value grants in t_sys_saving_grant, which holds at most one row per
 * branch_no. The methods give a paged list with branch names, one branch's row, and insert, update
 * and delete keyed on branch_no. Insert calls Exists first so that a second grant for the same
 * branch is never written.
 */
using System;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 储值授权 (t_sys_saving_grant: how much a branch may take in stored-value recharges, and when).
    /// </summary>
    public class RMVipSaveGrantSetBll
    {
        public PagingBase GetData(PagingBase pb)
        {
            // The left join keeps grants whose branch_no has no branch row; their branch_name is
            // null.
            return RmSql.Page(pb, "select g.branch_no, b.branch_name, g.grant_type, g.grant_amt, g.begin_date, g.end_date from t_sys_saving_grant g left join t_bd_branch_info b on b.branch_no = g.branch_no", "branch_no");
        }

        public t_sys_saving_grant GetData(string branchNo)
        {
            return RmSql.Model<t_sys_saving_grant>(BdSql.First(RmSql.Query("select * from t_sys_saving_grant where branch_no = @p0", branchNo)));
        }

        public bool Exists(t_sys_saving_grant m)
        {
            return RmSql.Any("select 1 from t_sys_saving_grant where branch_no = @p0", m.branch_no);
        }

        /// <summary>Adds the branch's grant; a branch that has one is refused (0).</summary>
        public int Insert(t_sys_saving_grant m)
        {
            // A branch that already has a grant returns 0 without writing anything.
            return Exists(m) ? 0 : RmSql.Run(RmSql.InsertOf("t_sys_saving_grant", m, "branch_no", "grant_type", "grant_amt", "begin_date", "end_date"));
        }

        public int Update(t_sys_saving_grant m)
        {
            // branch_no only locates the row; the other four columns are overwritten.
            return RmSql.Run(RmSql.UpdateOf("t_sys_saving_grant", m, new[] { "branch_no" }, "grant_type", "grant_amt", "begin_date", "end_date"));
        }

        public int Delete(t_sys_saving_grant m)
        {
            return RmSql.Exec("delete from t_sys_saving_grant where branch_no = @p0", m.branch_no);
        }
    }
}
