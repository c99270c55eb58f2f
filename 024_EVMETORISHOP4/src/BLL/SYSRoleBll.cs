using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 角色: roles (t_sys_role; branch is the kind of store the role is for: 1 head office, 2 area, 3 own
    /// store ...) and their rights on each menu (t_sys_role_grant grant0 ... grant12).
    /// </summary>
    public class SYSRoleBll
    {
        private const int GrantCount = 13;

        #region 角色

        public DataTable SelectRole()
        {
            return DBHelper.GetData("select * from t_sys_role order by role_id");
        }

        public DataTable SelectRole(string roleId)
        {
            return DBHelper.GetData("select * from t_sys_role where role_id = @role_id", new SqlParameter("@role_id", roleId));
        }

        /// <summary>
        /// The other roles for the same kind of store (those a role may copy its rights from).
        /// </summary>
        public DataTable SelectRole1(string roleId, string branch)
        {
            return DBHelper.GetData("select * from t_sys_role where role_id <> @role_id and branch = @branch order by role_id",
                new SqlParameter("@role_id", roleId ?? string.Empty), new SqlParameter("@branch", branch ?? string.Empty));
        }

        public DataTable SelectRoleByBranch(string branch)
        {
            return DBHelper.GetData("select * from t_sys_role where branch = @branch order by role_id", new SqlParameter("@branch", branch ?? string.Empty));
        }

        /// <summary>The kinds of store the roles are for (column branch).</summary>
        public DataTable SelectBranch()
        {
            return DBHelper.GetData("select distinct branch from t_sys_role order by branch");
        }

        /// <summary>The kind of store of a role.</summary>
        public string SelectBranchByRoleId(string roleId)
        {
            object branch = DBHelper.GetSingle("select branch from t_sys_role where role_id = @role_id", new SqlParameter("@role_id", roleId ?? string.Empty));
            return branch == null ? string.Empty : branch.ToString().Trim();
        }

        /// <summary>The kind of store of each role of a list "002,003".</summary>
        public DataTable SelectBranchByRoleId1(string roleId)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("select role_id, branch from t_sys_role where role_id in (" + BdSql.In("r", BdSql.Split(roleId), ps) + ") order by role_id", ps.ToArray());
        }

        public bool Exists(string roleId)
        {
            // an operator's roles come as one list, "002,003": each must exist
            return (roleId ?? string.Empty).Split(',').All(id => Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_role where role_id = @role_id", new SqlParameter("@role_id", id.Trim()))) > 0);
        }

        public bool ExistsRoleByRoleId(string roleId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_oper_roles where role_id = @role_id", new SqlParameter("@role_id", roleId ?? string.Empty))) > 0;
        }

        public bool ExistRoleName(string roleName)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_role where role_name = @role_name", new SqlParameter("@role_name", roleName ?? string.Empty))) > 0;
        }

        public int InsertRole(t_sys_role role)
        {
            return DBHelper.ExecuteSql("insert into t_sys_role (role_id, role_name, branch, memo) values (@role_id, @role_name, @branch, @memo)", RoleParams(role));
        }

        public int Update(t_sys_role role)
        {
            return DBHelper.ExecuteSql("update t_sys_role set role_name = @role_name, branch = @branch, memo = @memo where role_id = @role_id", RoleParams(role));
        }

        private static SqlParameter[] RoleParams(t_sys_role role)
        {
            return new[]
            {
                new SqlParameter("@role_id", role.role_id), new SqlParameter("@role_name", role.role_name),
                new SqlParameter("@branch", role.branch), new SqlParameter("@memo", role.memo)
            };
        }

        #endregion

        #region 权限

        /// <summary>The role's rights, null when it has none.</summary>
        public DataTable SelectGrantRightByRoleId(string roleId)
        {
            DataTable dt = DBHelper.GetData("select * from t_sys_role_grant where role_id = @role_id", new SqlParameter("@role_id", roleId ?? string.Empty));
            return dt.Rows.Count == 0 ? null : dt;
        }

        /// <summary>The modules (menu_id, menu_name).</summary>
        public DataTable SelectRoleMouduleByRoleId(string roleId)
        {
            return DBHelper.GetData("select menu_id, menu_name from t_sys_menu where menu_type = 'MODU' order by menu_order, menu_id");
        }

        /// <summary>
        /// The modules and pages of a module ("%%" all): grant0 ... grant12 '1' where the menu has that right
        /// (t_sys_menu_grant), g0 ... g12 the role's grant of it ('0' where it has none).
        /// </summary>
        public DataTable GetRightByRoleAndMoudle(string roleId, string moduleId)
        {
            string grants = string.Join(", ", Enumerable.Range(0, GrantCount).Select(i => "case when exists (select 1 from t_sys_menu_grant mg where mg.menu_id = m.menu_id and mg.grant_id = "
                + i + ") then '1' else '0' end as grant" + i + ", isnull(g.grant" + i + ", '0') as g" + i));
            string module = (moduleId ?? string.Empty).Replace("%", string.Empty);
            return DBHelper.GetData("select m.menu_id, m.menu_name, m.menu_type, " + grants + " from t_sys_menu m left join t_sys_role_grant g on g.menu_id = m.menu_id "
                + "and g.role_id = @role_id where (@module = '' or left(m.menu_id, 1) = left(@module, 1)) order by m.menu_id",
                new SqlParameter("@role_id", roleId ?? string.Empty), new SqlParameter("@module", module));
        }

        /// <summary>
        /// Sets the role's rights: each key is a menu, its value the page's right names (grant0 ... grant12) joined
        /// with ',', a name with '-' taking that right away. Returns the rows written.
        /// </summary>
        public int SetRight(Hashtable rights, string roleId)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DictionaryEntry entry in rights)
            {
                string menuId = entry.Key.ToString();
                statements.Add(Statement("insert into t_sys_role_grant (role_id, menu_id) select @role_id, @menu_id where not exists "
                    + "(select 1 from t_sys_role_grant where role_id = @role_id and menu_id = @menu_id)",
                    new SqlParameter("@role_id", roleId), new SqlParameter("@menu_id", menuId)));
                foreach (string grant in Convert.ToString(entry.Value).Split(',').Select(g => g.Trim()).Where(g => g.Length > 0))
                {
                    int number;
                    if (!int.TryParse(grant.TrimStart('-').Replace("grant", string.Empty), out number) || number < 0 || number >= GrantCount)
                    {
                        continue;
                    }
                    statements.Add(Statement("update t_sys_role_grant set grant" + number + " = @value where role_id = @role_id and menu_id = @menu_id",
                        new SqlParameter("@value", grant.StartsWith("-") ? "0" : "1"), new SqlParameter("@role_id", roleId), new SqlParameter("@menu_id", menuId)));
                }
            }
            return DBHelper.ExecuteSqlTran(statements);
        }

        public int DelectRightByRole(string roleId)
        {
            // the page's 删除 of a role: its rights and the role
            return DBHelper.ExecuteSqlTran(new[]
            {
                Statement("delete from t_sys_role_grant where role_id = @role_id", new SqlParameter("@role_id", roleId)),
                Statement("delete from t_sys_role where role_id = @role_id", new SqlParameter("@role_id", roleId))
            });
        }

        /// <summary>The target role's rights become those of the source role.</summary>
        public bool CopyGrantRight(string srcRoleId, string roleId)
        {
            return DBHelper.ExecuteSqlTran(CopyStatements(srcRoleId, roleId)) >= 0;
        }

        /// <summary>Adds a role with the rights of an existing one.</summary>
        public bool InsetCopyGrantRight(t_sys_role role, string srcRoleId, string roleId)
        {
            role.role_id = roleId;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                Statement("insert into t_sys_role (role_id, role_name, branch, memo) values (@role_id, @role_name, @branch, @memo)", RoleParams(role))
            };
            statements.AddRange(CopyStatements(srcRoleId, roleId));
            return DBHelper.ExecuteSqlTran(statements) > 0;
        }

        private static List<KeyValuePair<string, SqlParameter[]>> CopyStatements(string srcRoleId, string roleId)
        {
            string columns = "menu_id, " + string.Join(", ", Enumerable.Range(0, GrantCount).Select(i => "grant" + i));
            return new List<KeyValuePair<string, SqlParameter[]>>
            {
                Statement("delete from t_sys_role_grant where role_id = @role_id", new SqlParameter("@role_id", roleId)),
                Statement("insert into t_sys_role_grant (role_id, " + columns + ") select @role_id, " + columns + " from t_sys_role_grant where role_id = @src_role_id",
                    new SqlParameter("@role_id", roleId), new SqlParameter("@src_role_id", srcRoleId))
            };
        }

        #endregion

        private static KeyValuePair<string, SqlParameter[]> Statement(string sql, params SqlParameter[] param)
        {
            return new KeyValuePair<string, SqlParameter[]>(sql, param);
        }
    }
}
