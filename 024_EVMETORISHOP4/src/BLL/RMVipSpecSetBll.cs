/*
 * Keeps stored-value plans as a master row per plan_no, with detail rows that list what each
 * balance pays for. Every write goes through Save, which builds one list of statements, and Tran
 * runs that list. Save always rewrites a plan whole: it deletes the plan and inserts it again.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 专项储值方案 (t_rm_vip_specsav_master: a plan of a branch, with its specific balances t_rm_vip_specsav_detail:
    /// check_flag, check_item_no/name the goods, classes or brands the balance pays for, pay_rate).
    /// </summary>
    public class RMVipSpecSetBll
    {
        /// <summary>
        /// Every plan read appends its own where clause to this select.
        /// </summary>
        private const string PlanSql = "select m.plan_no, m.plan_name, m.branch_no, b.branch_name from t_rm_vip_specsav_master m left join t_bd_branch_info b on b.branch_no = m.branch_no";

        public PagingBase GetData(PagingBase pb, string branchNo, string tradeType, bool isAreaOper, string operId, string queryBranchNo)
        {
            // An empty or 'ALL' queryBranchNo lists every plan, and a null one is made '' first.
            // For example, '0002' lists only that branch's plans.
            return RmSql.Page(pb, PlanSql + " where (@p0 = '' or @p0 = 'ALL' or m.branch_no = @p0)", "plan_no", string.IsNullOrEmpty(queryBranchNo) ? "" : queryBranchNo);
        }

        public t_rm_vip_specsav_master GetData(string planNo)
        {
            return RmSql.Model<t_rm_vip_specsav_master>(BdSql.First(RmSql.Query(PlanSql + " where m.plan_no = @p0", planNo)));
        }

        /// <summary>The plans of a branch (and those of every branch).</summary>
        public DataTable GetDataByBranchNo(string branchNo)
        {
            // Plans saved with no branch or with 'ALL' are shared, so branch '0002' sees its own
            // plans and these shared ones.
            return RmSql.Query(PlanSql + " where isnull(m.branch_no, '') in ('', 'ALL') or m.branch_no = @p0 order by m.plan_no", branchNo);
        }

        public DataTable GetVipSaveSetByID(string planNo)
        {
            return RmSql.Query(PlanSql + " where m.plan_no = @p0", planNo);
        }

        /// <summary>The plan's rows; check_flag_desc names the kind as 储值充值's grids show it (its GetCheckFlagDesc).</summary>
        public DataTable GetVipSaveSetSpec(string planNo)
        {
            return RmSql.Query("select d.plan_no, m.plan_name, d.row_id, d.spec_name, d.check_flag, case d.check_flag when 'C' then '类别' when 'B' then '品牌' when 'I' then '商品' when 'J' then '计次' when 'S' then '门店' else '' end check_flag_desc, d.check_item_no, d.check_item_name, d.pay_rate from t_rm_vip_specsav_detail d left join t_rm_vip_specsav_master m on m.plan_no = d.plan_no where d.plan_no = @p0 order by d.row_id", planNo);
        }

        /// <summary>A plan of the same name in the branch (another number) exists.</summary>
        public bool Exists(t_rm_vip_specsav_master m)
        {
            // The plan's own number is excluded, so saving a plan again under its unchanged name
            // is not a clash.
            return RmSql.Any("select 1 from t_rm_vip_specsav_master where plan_name = @p0 and isnull(branch_no, '') = @p1 and plan_no <> @p2", m.plan_name, m.branch_no ?? "", m.plan_no ?? "");
        }

        private static List<KeyValuePair<string, SqlParameter[]>> Save(t_rm_vip_specsav_master m, DataTable spec)
        {
            // Details are deleted before their master, and the master is inserted before its
            // details.
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_specsav_detail where plan_no = @p0", m.plan_no),
                RmSql.St("delete from t_rm_vip_specsav_master where plan_no = @p0", m.plan_no),
                RmSql.St("insert into t_rm_vip_specsav_master (plan_no, plan_name, branch_no) values (@p0, @p1, @p2)", m.plan_no, m.plan_name, m.branch_no)
            };
            int row = 0;
            foreach (DataRow r in (spec ?? new DataTable()).Rows)
            {
                // Reading a Deleted row's values throws in ADO.NET, so those rows are skipped.
                if (r.RowState == DataRowState.Deleted) continue;
                System.Func<string, string> s = c => spec.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
                // row_id is renumbered from 1 over the kept rows, so three rows with the middle
                // one deleted are saved as 1 and 2. A column that is missing is saved as ''.
                st.Add(RmSql.St("insert into t_rm_vip_specsav_detail (plan_no, row_id, spec_name, check_flag, check_item_no, check_item_name, pay_rate) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    m.plan_no, ++row, s("spec_name"), s("check_flag"), s("check_item_no"), s("check_item_name"), RmSql.Dec(s("pay_rate"))));
            }
            return st;
        }

        public int Insert(t_rm_vip_specsav_master m, DataTable spec)
        {
            if (string.IsNullOrEmpty(m.plan_no))
            {
                // The new number is the highest number plus one, padded to four digits. For
                // example, a highest number of '0012' gives 13, which is written '0013'.
                m.plan_no = (RmSql.Dec(RmSql.Scalar("select max(plan_no) from t_rm_vip_specsav_master")) + 1).ToString("0000");
            }
            string err = "";
            return RmSql.Tran(Save(m, spec), ref err) ? 1 : 0;
        }

        public int Update(t_rm_vip_specsav_master m, DataTable spec)
        {
            string err = "";
            // Update rebuilds the plan through Save, so the detail rows are replaced along with
            // the master.
            return RmSql.Tran(Save(m, spec), ref err) ? 1 : 0;
        }

        public int Delete(t_rm_vip_specsav_master m)
        {
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_specsav_detail where plan_no = @p0", m.plan_no),
                RmSql.St("delete from t_rm_vip_specsav_master where plan_no = @p0", m.plan_no)
            }, ref err) ? 1 : 0;
        }
    }
}
