using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Domain.Common.Implement;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 通用业务: settings (system, per store, rebate), names, rights of an operator on a menu, sheet numbers
    /// and the checks the pages make before they save.
    /// </summary>
    public partial class CommonBLL
    {
        #region 参数

        public static string GetSystemValue(string sysVarId)
        {
            return PubClass.GetSystemValue(sysVarId);
        }

        public static string GetSystemValue(string sysVarId, string defValue)
        {
            return PubClass.GetSystemValue(sysVarId, defValue);
        }

        /// <summary>
        /// The rows of t_sys_system with the given ids, or all of them when the list is empty.
        /// </summary>
        public static DataTable GetSystemValue(List<string> sysVarIds)
        {
            if (sysVarIds == null || sysVarIds.Count == 0)
            {
                return DBHelper.GetData("select * from t_sys_system");
            }
            var param = sysVarIds.Select((id, i) => new SqlParameter("@id" + i, id)).ToArray();
            return DBHelper.GetData("select * from t_sys_system where sys_var_id in (" + string.Join(", ", param.Select(p => p.ParameterName)) + ")", param);
        }

        public static bool SetSystemValue(string sysVarId, string sysVarValue)
        {
            return PubClass.SetSystemValue(sysVarId, sysVarValue);
        }

        /// <summary>
        /// 门店参数 (t_sys_branch_option) of one store.
        /// </summary>
        public static string GetBranchPaySystemValue(string branchNo, string varId)
        {
            return GetBranchPaySystemValue(branchNo, varId, string.Empty);
        }

        public static string GetBranchPaySystemValue(string branchNo, string varId, string defValue)
        {
            object value = DBHelper.GetSingle("select var_value from t_sys_branch_option where branch_no = @branch_no and var_id = @var_id",
                new SqlParameter("@branch_no", branchNo), new SqlParameter("@var_id", varId));
            return value == null ? defValue : value.ToString().Trim();
        }

        public static bool SetBranchPaySystemValue(string branchNo, string varId, string varValue)
        {
            int rows = DBHelper.ExecuteSql("update t_sys_branch_option set var_value = @var_value where branch_no = @branch_no and var_id = @var_id",
                new SqlParameter("@var_value", varValue ?? string.Empty), new SqlParameter("@branch_no", branchNo), new SqlParameter("@var_id", varId));
            if (rows == 0)
            {
                rows = DBHelper.ExecuteSql("insert into t_sys_branch_option (branch_no, var_id, var_value) values (@branch_no, @var_id, @var_value)",
                    new SqlParameter("@branch_no", branchNo), new SqlParameter("@var_id", varId), new SqlParameter("@var_value", varValue ?? string.Empty));
            }
            return rows > 0;
        }

        /// <summary>
        /// 返利参数: the head office row (branch 0000) of t_vip_rebate_system_set.
        /// </summary>
        public static string GetRebateSystemValue(string sysVarId, string defValue)
        {
            object value = DBHelper.GetSingle("select sys_var_value from t_vip_rebate_system_set where sys_var_id = @sys_var_id and branch_no = '0000'",
                new SqlParameter("@sys_var_id", sysVarId));
            return value == null ? defValue : value.ToString().Trim();
        }

        public static bool SetRebateSystemValue(string sysVarId, string sysVarValue)
        {
            int rows = DBHelper.ExecuteSql("update t_vip_rebate_system_set set sys_var_value = @sys_var_value where sys_var_id = @sys_var_id and branch_no = '0000'",
                new SqlParameter("@sys_var_value", sysVarValue ?? string.Empty), new SqlParameter("@sys_var_id", sysVarId));
            if (rows == 0)
            {
                rows = DBHelper.ExecuteSql("insert into t_vip_rebate_system_set (sys_var_id, branch_no, sys_var_value) values (@sys_var_id, '0000', @sys_var_value)",
                    new SqlParameter("@sys_var_id", sysVarId), new SqlParameter("@sys_var_value", sysVarValue ?? string.Empty));
            }
            return rows > 0;
        }

        /// <summary>
        /// After the store payment settings change: the settings are marked changed so that the stores'
        /// POS load them again.
        /// </summary>
        public static void RefreshSystemSetting()
        {
            PubClass.UpdateSql();
        }

        /// <summary>
        /// Tells every store that a payment setting changed: one message per store in t_sys_mailmsg_info.
        /// </summary>
        public static void InsertMobilePayMess(string message)
        {
            var gvar = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar;
            DBHelper.ExecuteSql("insert into t_sys_mailmsg_info (msg_branch, msg_subject, msg_detail, msg_from, oper_id, oper_date, com_flag) "
                + "select branch_no, @subject, @subject, @msg_from, @oper_id, @oper_date, '0' from t_bd_branch_info",
                new SqlParameter("@subject", message), new SqlParameter("@msg_from", gvar.LoginBranchNo),
                new SqlParameter("@oper_id", gvar.OperId), new SqlParameter("@oper_date", DateTime.Now));
        }

        /// <summary>服务费商品: the item the stores sell service fees under.</summary>
        public const string ServiceFeeItemNo = "FWF";

        /// <summary>
        /// 创建服务费商品 (服务费管理功能 turned on): the service fee item, a service without stock at price 0, once.
        /// </summary>
        public static void initServiceFeeItem()
        {
            DBHelper.ExecuteSql("insert into t_bd_item_info (item_no, item_subno, item_name, unit_no, price, base_price, sale_price, vip_price, combine_sta, measure_flag, status, display_flag, item_stock, build_date) "
                + "select @no, @no, @name, @unit, 0, 0, 0, 0, '0', '0', '1', '1', '0', @date where not exists (select 1 from t_bd_item_info where item_no = @no)",
                new SqlParameter("@no", ServiceFeeItemNo), new SqlParameter("@name", "服务费"), new SqlParameter("@unit", "次"), new SqlParameter("@date", DateTime.Now));
        }

        #endregion

        #region 名称与存在

        public static string GetMenuName(string menuId)
        {
            return PubClass.GetBaseName(menuId, BaseType.Menu);
        }

        public static string GetOperName(string operId)
        {
            return PubClass.GetBaseName(operId, BaseType.Oper);
        }

        /// <summary>主供应商存在</summary>
        public static bool ExistMain_Sup(string supcustNo)
        {
            return Count("select count(1) from t_bd_supcust_info where supcust_no = @no", supcustNo) > 0;
        }

        public static bool ExistBrand(string brandNo)
        {
            return Count("select count(1) from t_bd_item_brand where item_brand = @no", brandNo) > 0;
        }

        public static bool ExistCLS(string clsNo)
        {
            return Count("select count(1) from t_bd_item_cls where item_clsno = @no", clsNo) > 0;
        }

        private static int Count(string sql, string no)
        {
            return Convert.ToInt32(DBHelper.GetSingle(sql, new SqlParameter("@no", no ?? string.Empty)));
        }

        #endregion

        #region 权限

        /// <summary>
        /// 菜单权限: the grants (grant0 ... grant12) the operator's roles give on a menu, a grant counting when
        /// any role has it; null when no role of the operator has the menu.
        /// </summary>
        public static DataRow GetUserGrant(string menuId, string operId)
        {
            string grants = string.Join(", ", Enumerable.Range(0, 13).Select(i => "max(g.grant" + i + ") as grant" + i));
            DataTable dt = DBHelper.GetData("select g.menu_id, " + grants + " from t_sys_role_grant g inner join t_sys_oper_roles r on r.role_id = g.role_id "
                + "where r.oper_id = @oper_id and g.menu_id = @menu_id group by g.menu_id",
                new SqlParameter("@oper_id", operId), new SqlParameter("@menu_id", menuId));
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>
        /// 价格权限: the operator's price_grant holds one flag per EnOperGrant (in its order).
        /// </summary>
        public static bool GetUserGrant(string operId, EnOperGrant operGrant)
        {
            string flags = SIString.TryStr(DBHelper.GetSingle("select price_grant from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId)));
            int index = (int)operGrant;
            return flags.Length > index && flags[index] == '1';
        }

        /// <summary>
        /// The buttons of a menu (GRANT_ID, BUTTONS) whose grants the pages check.
        /// </summary>
        public static DataTable GetRightButtons(string menuId)
        {
            return DBHelper.GetData("select grant_id as GRANT_ID, buttons as BUTTONS from t_sys_menu_grant where menu_id = @menu_id order by grant_id",
                new SqlParameter("@menu_id", menuId));
        }

        #endregion

        #region 单据

        public static string GetSheetNo(string transNo, string branchNo)
        {
            return new SheetNoService().GetSheetNo(transNo, branchNo);
        }

        /// <summary>有赞单号</summary>
        public static string GetYZSheetNo(string branchNo)
        {
            return GetSheetNo("YZ", branchNo);
        }

        /// <summary>
        /// A temporary number for a sheet being entered by one operator: the type, the operator and the
        /// time to the millisecond.
        /// </summary>
        public static string GetTempSheetNo(string transNo, string operId)
        {
            return transNo + operId + DateTime.Now.ToString("yyMMddHHmmssfff");
        }

        /// <summary>
        /// The detail rows of a sheet.
        /// </summary>
        public static int SheetDetailCount(string transNo, string sheetNo)
        {
            string detail = SheetNoService.GetDetailTableName(transNo);
            if (string.IsNullOrEmpty(detail))
            {
                return 0;
            }
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from " + detail + " where sheet_no = @sheet_no", new SqlParameter("@sheet_no", sheetNo ?? string.Empty)));
        }

        #endregion
    }
}
