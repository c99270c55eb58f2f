using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 自定义权限: the menus a role may put on its operators' own desktop (t_sys_customize_grant, grant0).
    /// </summary>
    public class SYSCustomizeBll
    {
        /// <summary>
        /// The modules and pages of a module ("%%" all) with the role's grant0 on each ('0' where it has none).
        /// </summary>
        public DataTable GetRightByRoleAndMoudle(string roleId, string moduleId)
        {
            string module = (moduleId ?? string.Empty).Replace("%", string.Empty);
            return DBHelper.GetData("select m.menu_id, m.menu_name, m.menu_type, isnull(g.grant0, '0') as grant0 from t_sys_menu m left join t_sys_customize_grant g "
                + "on g.menu_id = m.menu_id and g.role_id = @role_id where (@module = '' or left(m.menu_id, 1) = left(@module, 1)) order by m.menu_id",
                new SqlParameter("@role_id", roleId ?? string.Empty), new SqlParameter("@module", module));
        }

        /// <summary>
        /// Each key a menu, its value its grant0 ("1" ticked, "0" not), as Customize's 权限保存 gives them.
        /// Returns the rows written.
        /// </summary>
        public int SetRight(Hashtable rights, string roleId)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DictionaryEntry entry in rights)
            {
                foreach (string grant in System.Convert.ToString(entry.Value).Split(',').Select(g => g.Trim()).Where(g => g == "0" || g == "1"))
                {
                    string menuId = entry.Key.ToString();
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_sys_customize_grant where role_id = @role_id and menu_id = @menu_id",
                        new[] { new SqlParameter("@role_id", roleId), new SqlParameter("@menu_id", menuId) }));
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_sys_customize_grant (role_id, menu_id, grant0) values (@role_id, @menu_id, @grant0)",
                        new[] { new SqlParameter("@role_id", roleId), new SqlParameter("@menu_id", menuId), new SqlParameter("@grant0", grant) }));
                }
            }
            return DBHelper.ExecuteSqlTran(statements);
        }

        /// <summary>The target role's menus become those of the source role.</summary>
        public bool CopyGrantRight(string srcRoleId, string roleId)
        {
            DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("delete from t_sys_customize_grant where role_id = @role_id", new[] { new SqlParameter("@role_id", roleId) }),
                new KeyValuePair<string, SqlParameter[]>("insert into t_sys_customize_grant (role_id, menu_id, grant0) select @role_id, menu_id, grant0 from t_sys_customize_grant where role_id = @src_role_id",
                    new[] { new SqlParameter("@role_id", roleId), new SqlParameter("@src_role_id", srcRoleId) })
            });
            return true;
        }
    }
}
