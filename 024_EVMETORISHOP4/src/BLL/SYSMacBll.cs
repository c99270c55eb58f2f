/*
 * Manages which computers may open the back office and which operators are bound to each, in
 * t_sys_mac and t_sys_operator_mac, through DBHelper. Page input arrives as strings. List turns an
 * operator list into distinct ids, and Macs turns a computer list into mac and remark pairs. Each
 * batch method maps its items to statements sent in one ExecuteSqlTran call. SelectAll and
 * SelectUsersByMac pass paged queries to PagingHelper.Fill, and SelectAll is narrowed to the
 * stores in the operator's DataGrantBranch condition.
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
    /// 硬件绑定: the computers the back office was opened from (t_sys_mac; approval_flag 1 approved) and the
    /// operators bound to each (t_sys_operator_mac). The page passes the computers it acts on as
    /// "mac,remark|mac,remark" and operator lists as numbers joined with ',' (quoted or not).
    /// </summary>
    public class SYSMacBll
    {
        /// <summary>
        /// Trims spaces and quotes and drops blanks and duplicates: "'1001', 1001,,1002" gives 1001
        /// and 1002.
        /// </summary>
        private static List<string> List(string values)
        {
            return (values ?? string.Empty).Split(',').Select(v => v.Trim().Trim('\'')).Where(v => v.Length > 0).Distinct().ToList();
        }

        private static IEnumerable<string[]> Macs(string macs)
        {
            // Each item splits on ',' into mac then remark, and items with a blank mac are
            // dropped: "AA,front desk|BB" gives [AA, front desk] and [BB]. Split always yields at
            // least one part, so m[0] exists.
            return (macs ?? string.Empty).Split('|').Select(m => m.Split(',')).Where(m => m[0].Trim().Length > 0);
        }

        /// <summary>The computers whose mark or remark is like the keyword (with %), of the stores the operator may see.</summary>
        public PagingBase SelectAll(PagingBase page, string keyword, Dictionary<string, string> dataGrantConditions)
        {
            // Matches the keyword against mac_addr, computer_name and remark; a null keyword
            // becomes %, which matches all.
            string sql = "select m.mac_addr, m.computer_name, m.approval_flag, m.branch_no, b.branch_name, m.remark, m.create_time, m.last_update_time, m.oper_id "
                + "from t_sys_mac m left join t_bd_branch_info b on b.branch_no = m.branch_no where (m.mac_addr like @keyword or m.computer_name like @keyword or m.remark like @keyword)";
            var param = new List<SqlParameter> { new SqlParameter("@keyword", keyword ?? "%") };
            string branches;
            if (dataGrantConditions != null && dataGrantConditions.TryGetValue("DataGrantBranch", out branches))
            {
                // Each granted store becomes a @gbN parameter, and a condition that names no store
                // adds 1 = 0, so nothing shows.
                var list = List(branches);
                sql += list.Count == 0 ? " and 1 = 0" : " and m.branch_no in (" + string.Join(", ", list.Select((b, i) => "@gb" + i)) + ")";
                param.AddRange(list.Select((b, i) => new SqlParameter("@gb" + i, b)));
            }
            // The most recently changed computers come first.
            PagingHelper.Fill(page, sql, "last_update_time desc", param.ToArray());
            return page;
        }

        /// <summary>The operators bound to the computer.</summary>
        public PagingBase SelectUsersByMac(PagingBase page, string mac, Dictionary<string, string> dataGrantConditions)
        {
            // The inner join leaves out bindings whose operator is no longer in t_sys_operator.
            PagingHelper.Fill(page, "select u.mac_addr, o.oper_id, o.oper_name, o.branch_no from t_sys_operator_mac u inner join t_sys_operator o on o.oper_id = u.oper_id "
                + "where u.mac_addr = @mac_addr", "oper_id", new SqlParameter("@mac_addr", mac ?? string.Empty));
            return page;
        }

        public void AddUsers(string mac, string operIds)
        {
            // The not exists test makes adding an operator who is already bound do nothing, and
            // the Distinct in List keeps one call from adding the same operator twice.
            DBHelper.ExecuteSqlTran(List(operIds).Select(o => new KeyValuePair<string, SqlParameter[]>("insert into t_sys_operator_mac (oper_id, mac_addr) select @oper_id, @mac_addr "
                + "where not exists (select 1 from t_sys_operator_mac where oper_id = @oper_id and mac_addr = @mac_addr)",
                new[] { new SqlParameter("@oper_id", o), new SqlParameter("@mac_addr", mac) })).ToList());
        }

        public void RemoveUsers(string mac, string operIds)
        {
            // One delete per distinct operator; an operator not bound to the computer matches no
            // row.
            DBHelper.ExecuteSqlTran(List(operIds).Select(o => new KeyValuePair<string, SqlParameter[]>("delete from t_sys_operator_mac where oper_id = @oper_id and mac_addr = @mac_addr",
                new[] { new SqlParameter("@oper_id", o), new SqlParameter("@mac_addr", mac) })).ToList());
        }

        /// <summary>Approves (or stops) the computers, keeping the remark entered beside each.</summary>
        public void ApproveMacs(string macs, bool approve)
        {
            // The remark is overwritten with the one sent beside the mac, or with an empty string
            // when none was sent, so "BB" alone clears BB's remark.
            DBHelper.ExecuteSqlTran(Macs(macs).Select(m => new KeyValuePair<string, SqlParameter[]>("update t_sys_mac set approval_flag = @flag, remark = @remark, "
                + "last_update_time = @now where mac_addr = @mac_addr", new[]
                {
                    new SqlParameter("@flag", approve ? 1 : 0), new SqlParameter("@remark", m.Length > 1 ? m[1].Trim() : string.Empty),
                    new SqlParameter("@now", DateTime.Now), new SqlParameter("@mac_addr", m[0].Trim())
                })).ToList());
        }

        public void UpdateMacRemark(string mac, string remark)
        {
            DBHelper.ExecuteSql("update t_sys_mac set remark = @remark, last_update_time = @now where mac_addr = @mac_addr",
                new SqlParameter("@remark", remark ?? string.Empty), new SqlParameter("@now", DateTime.Now), new SqlParameter("@mac_addr", mac));
        }

        /// <summary>Deletes the computers with their operator bindings.</summary>
        public void DelMac(string macs)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (string[] m in Macs(macs))
            {
                // For each mac the bindings are deleted before the computer row, so none is left
                // referring to a removed computer.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_sys_operator_mac where mac_addr = @mac_addr", new[] { new SqlParameter("@mac_addr", m[0].Trim()) }));
                statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_sys_mac where mac_addr = @mac_addr", new[] { new SqlParameter("@mac_addr", m[0].Trim()) }));
            }
            DBHelper.ExecuteSqlTran(statements);
        }

        /// <summary>The approved computers, for binding an operator to them.</summary>
        public DataTable GetApprovedMacs()
        {
            return DBHelper.GetData("select mac_addr, computer_name, branch_no, remark from t_sys_mac where approval_flag = 1 order by mac_addr");
        }
    }
}
