using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 菜单: modules (menu_type "MODU"), their groups (t_sys_menu_sub, sub_id starting with the module's
    /// first character) and the pages of a group (menu_parent = sub_id). An operator sees the pages one of
    /// his roles opens (t_sys_role_grant.grant0 = '1'), and the modules and groups holding such a page;
    /// operator 1001 sees all. A menu with a trade_type list is shown to those store types only.
    /// </summary>
    public class SYSMenuBll
    {
        private const string Granted = "(@oper_id = '1001' or exists (select 1 from t_sys_role_grant g inner join t_sys_oper_roles r on r.role_id = g.role_id "
            + "where r.oper_id = @oper_id and g.grant0 = '1' and g.menu_id = p.menu_id))";

        private const string ForTrade = "(p.trade_type is null or p.trade_type = '' or charindex(@trade_type, p.trade_type) > 0)";

        public DataTable GetMenuById(string menuId)
        {
            return DBHelper.GetData("select * from t_sys_menu where menu_id = @menu_id", new SqlParameter("@menu_id", menuId));
        }

        public t_sys_menu GetMenuByids(string menuId)
        {
            List<t_sys_menu> list = ToList(GetMenuById(menuId));
            return list.Count == 0 ? null : list[0];
        }

        public bool Exists(string menuId)
        {
            return GetMenuById(menuId).Rows.Count > 0;
        }

        /// <summary>
        /// The modules (parent "MODU") or the pages of a group the operator may open.
        /// </summary>
        public IList<t_sys_menu> GetModuMenu(string operId, string tradeType, string parent)
        {
            string sql;
            if (parent == "MODU")
            {
                sql = "select m.* from t_sys_menu m where m.menu_type = 'MODU' and exists (select 1 from t_sys_menu p where p.menu_type <> 'MODU' "
                    + "and left(p.menu_id, 1) = left(m.menu_id, 1) and " + Granted + " and " + ForTrade + ") order by m.menu_order, m.menu_id";
            }
            else
            {
                sql = "select p.* from t_sys_menu p where p.menu_parent = @parent and " + Granted + " and " + ForTrade + " order by p.menu_order, p.menu_id";
            }
            return ToList(DBHelper.GetData(sql, Params(operId, tradeType, parent)));
        }

        /// <summary>
        /// The groups of a module (by its id or first character) that hold a page the operator may open.
        /// </summary>
        public IList<t_sys_menu_sub> GetSubMenu(string operId, string tradeType, string moduleId)
        {
            DataTable dt = DBHelper.GetData("select s.* from t_sys_menu_sub s where left(s.sub_id, 1) = left(@parent, 1) and exists "
                + "(select 1 from t_sys_menu p where p.menu_parent = s.sub_id and " + Granted + " and " + ForTrade + ") order by s.sub_order, s.sub_id",
                Params(operId, tradeType, moduleId));
            var list = new List<t_sys_menu_sub>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new t_sys_menu_sub
                {
                    sub_id = Convert.ToString(dr["sub_id"]).Trim(),
                    sub_name = Convert.ToString(dr["sub_name"]).Trim(),
                    sub_order = dr["sub_order"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["sub_order"])
                });
            }
            return list;
        }

        /// <summary>
        /// 快捷菜单: the pages of a module marked expl_flag that the operator may open.
        /// </summary>
        public IList<t_sys_menu> GetEXPLMenus(string operId, string tradeType, string moduleId)
        {
            return ToList(DBHelper.GetData("select p.* from t_sys_menu p where p.expl_flag = '1' and p.menu_type <> 'MODU' and left(p.menu_id, 1) = left(@parent, 1) and "
                + Granted + " and " + ForTrade + " order by p.menu_order, p.menu_id", Params(operId, tradeType, moduleId)));
        }

        private static SqlParameter[] Params(string operId, string tradeType, string parent)
        {
            return new[] { new SqlParameter("@oper_id", operId ?? string.Empty), new SqlParameter("@trade_type", tradeType ?? string.Empty), new SqlParameter("@parent", parent ?? string.Empty) };
        }

        private static List<t_sys_menu> ToList(DataTable dt)
        {
            var list = new List<t_sys_menu>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new t_sys_menu
                {
                    menu_id = Convert.ToString(dr["menu_id"]).Trim(),
                    menu_name = Convert.ToString(dr["menu_name"]),
                    menu_code = Convert.ToString(dr["menu_code"]),
                    menu_type = Convert.ToString(dr["menu_type"]).Trim(),
                    menu_parent = Convert.ToString(dr["menu_parent"]).Trim(),
                    menu_order = dr["menu_order"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["menu_order"]),
                    trade_type = Convert.ToString(dr["trade_type"]),
                    expl_flag = Convert.ToString(dr["expl_flag"])
                });
            }
            return list;
        }
    }
}
