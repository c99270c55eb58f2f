using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.PublicComponent;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 公共方法: system settings (t_sys_system and the message settings), the operation log, sheet numbers,
    /// item prices, names of base data and the display formats. DESDecrypt comes from the common library's
    /// PubClass.
    /// </summary>
    public class PubClass : JalviNo.CalteNo.Common.PubClass
    {
        #region 系统参数

        /// <summary>
        /// The trimmed value of a system setting, empty when it is missing.
        /// </summary>
        public static string GetSystemValue(string sysVarId)
        {
            return GetSystemValue(sysVarId, string.Empty);
        }

        public static string GetSystemValue(string sysVarId, string defValue)
        {
            object value = DBHelper.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @sys_var_id",
                new SqlParameter("@sys_var_id", sysVarId));
            return value == null ? defValue : value.ToString().Trim();
        }

        /// <summary>
        /// Writes a system setting, adding its row when the setting is new.
        /// </summary>
        public static bool SetSystemValue(string sysVarId, string sysVarValue)
        {
            return SetValue("t_sys_system", sysVarId, sysVarValue);
        }

        /// <summary>
        /// 短信参数: the settings of the message module (mess_t_sys_system).
        /// </summary>
        public static bool SetMessSystemValue(string sysVarId, string sysVarValue)
        {
            return SetValue("mess_t_sys_system", sysVarId, sysVarValue);
        }

        /// <summary>
        /// 花色尺码 (size and colour) switch; it is a system setting like the others.
        /// </summary>
        public static bool SetSCSystemValue(string sysVarId, string sysVarValue)
        {
            return SetSystemValue(sysVarId, sysVarValue);
        }

        /// <summary>
        /// 年份季节 switch; it is a system setting like the others.
        /// </summary>
        public static bool SetYearSeasonSystemValue(string sysVarId, string sysVarValue)
        {
            return SetSystemValue(sysVarId, sysVarValue);
        }

        private static bool SetValue(string table, string sysVarId, string sysVarValue)
        {
            int rows = DBHelper.ExecuteSql("update " + table + " set sys_var_value = @sys_var_value where sys_var_id = @sys_var_id",
                new SqlParameter("@sys_var_value", sysVarValue ?? string.Empty), new SqlParameter("@sys_var_id", sysVarId));
            if (rows == 0)
            {
                rows = DBHelper.ExecuteSql("insert into " + table + " (sys_var_id, sys_var_value) values (@sys_var_id, @sys_var_value)",
                    new SqlParameter("@sys_var_id", sysVarId), new SqlParameter("@sys_var_value", sysVarValue ?? string.Empty));
            }
            return rows > 0;
        }

        public static bool DeleteSystemValue(string sysVarId)
        {
            return DBHelper.ExecuteSql("delete from t_sys_system where sys_var_id = @sys_var_id", new SqlParameter("@sys_var_id", sysVarId)) > 0;
        }

        /// <summary>
        /// Fills the value of every key of the table from the system settings; keys without a setting keep
        /// the value they came with.
        /// </summary>
        public static Hashtable GetSysParms(Hashtable htParams)
        {
            var keys = new ArrayList(htParams.Keys);
            foreach (object key in keys)
            {
                object value = DBHelper.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @sys_var_id",
                    new SqlParameter("@sys_var_id", key.ToString()));
                if (value != null)
                {
                    htParams[key] = value.ToString().Trim();
                }
            }
            return htParams;
        }

        /// <summary>
        /// 8 or 9 coding rule of the items in use (item_pro_code8 / item_pro_code9 switched on).
        /// </summary>
        public static bool ExistsItemProCode8Or9()
        {
            return GetSystemValue("item_pro_code8", "0") == "1" || GetSystemValue("item_pro_code9", "0") == "1";
        }

        /// <summary>
        /// Marks the settings as changed (is_changed) so that the stores' POS download them again.
        /// </summary>
        public static void UpdateSql()
        {
            DBHelper.ExecuteSql("update t_sys_system set is_changed = '1'");
        }

        #endregion

        #region 日志

        /// <summary>
        /// 操作日志: one row of t_sys_operator_log for the logged-in operator and store.
        /// </summary>
        public static void GetOperLog(string transNo, string description, string modifyType, string modifyValues, string tableName)
        {
            GetOperLog(transNo, description, modifyType, modifyValues, tableName, string.Empty);
        }

        public static void GetOperLog(string transNo, string description, string modifyType, string modifyValues, string tableName, string memo)
        {
            GlobalVar gvar = GlobalContext.Gvar;
            DBHelper.ExecuteSql("insert into t_sys_operator_log (oper_date, oper_id, computer_name, trans_no, branch_no, description, memo, modify_type, modify_values, table_name) "
                + "values (@oper_date, @oper_id, @computer_name, @trans_no, @branch_no, @description, @memo, @modify_type, @modify_values, @table_name)",
                new SqlParameter("@oper_date", DateTime.Now),
                new SqlParameter("@oper_id", gvar == null ? string.Empty : gvar.OperId),
                new SqlParameter("@computer_name", Environment.MachineName.ToUpper()),
                new SqlParameter("@trans_no", transNo),
                new SqlParameter("@branch_no", gvar == null ? string.Empty : gvar.LoginBranchNo),
                new SqlParameter("@description", description),
                new SqlParameter("@memo", memo),
                new SqlParameter("@modify_type", modifyType),
                new SqlParameter("@modify_values", modifyValues),
                new SqlParameter("@table_name", tableName));
        }

        #endregion

        #region 单号

        /// <summary>
        /// The next number of a sheet type for the logged-in store.
        /// </summary>
        public static string GetSheetNo(string transNo)
        {
            GlobalVar gvar = GlobalContext.Gvar;
            return new SheetNoService().GetSheetNo(transNo, gvar.LoginBranchNo);
        }

        #endregion

        #region 格式

        public static string FormatPrice(object value)
        {
            return FormatNumber(value, "PriceMask", "#,###,###,##0.00");
        }

        public static string FormatAmount(object value)
        {
            return FormatNumber(value, "MoneyMask", "#,###,###,##0.00");
        }

        public static string FormatNum(object value)
        {
            return FormatNumber(value, "NumberMask", "#,###,###,##0");
        }

        public static string FormatRate(object value)
        {
            return FormatNumber(value, "RateMask", "#,###,###,##0.0000");
        }

        /// <summary>
        /// The number in the mask the system settings hold for its kind; the pages read these back as
        /// numbers, so the group separators are left out.
        /// </summary>
        private static string FormatNumber(object value, string maskId, string defMask)
        {
            string mask = GetSystemValue(maskId, defMask).Replace("#,###,###,##", "#########").Replace(",", "");
            return SIString.TryDec(value).ToString(mask, CultureInfo.InvariantCulture);
        }

        public static string FormatDate(object value)
        {
            DateTime? date = SIString.TryDateTime(value);
            return date.HasValue ? date.Value.ToString("yyyy-MM-dd") : string.Empty;
        }

        public static string FormatDateTime(object value)
        {
            DateTime? date = SIString.TryDateTime(value);
            return date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty;
        }

        /// <summary>
        /// Whether the text takes more than len bytes in GB2312 (a Chinese character counts two).
        /// </summary>
        public static bool IsOverChar(string text, int len)
        {
            return Encoding.GetEncoding("gb2312").GetByteCount(text ?? string.Empty) > len;
        }

        #endregion

        #region 基础资料

        /// <summary>
        /// The name of a base data code: operator, store or warehouse, store area, item, menu, role, supplier or
        /// customer, item class, brand, member level, member or visit subject. Empty when the code is unknown.
        /// </summary>
        public static string GetBaseName(string code, BaseType baseType)
        {
            string sql;
            switch (baseType)
            {
                case BaseType.User:
                case BaseType.USERS:
                case BaseType.Oper:
                case BaseType.employee:
                case BaseType.Man:
                case BaseType.Saleman:
                    sql = "select oper_name from t_sys_operator where oper_id = @no";
                    break;
                case BaseType.Branch:
                case BaseType.branch:
                case BaseType.BRANCH:
                case BaseType.Yz_Branch:
                case BaseType.BranchStm:
                case BaseType.BranchList:
                    sql = "select branch_name from t_bd_branch_info where branch_no = @no";
                    break;
                case BaseType.BranchArea:
                    sql = "select branch_clsname from t_bd_branch_area where branch_clsno = @no";
                    break;
                case BaseType.Item:
                case BaseType.ItemNo:
                case BaseType.ItemAttrName:
                case BaseType.貨号:
                case BaseType.VipItemInfo:
                    sql = "select item_name from t_bd_item_info where item_no = @no";
                    break;
                case BaseType.Menu:
                case BaseType.FrmMenu:
                case BaseType.单据类型:
                    sql = "select menu_name from t_sys_menu where menu_id = @no";
                    break;
                case BaseType.Role:
                    sql = "select role_name from t_sys_role where role_id = @no";
                    break;
                case BaseType.Supplier:
                case BaseType.Custom:
                case BaseType.SupplierOrCustom:
                    sql = "select sup_name from t_bd_supcust_info where supcust_no = @no";
                    break;
                case BaseType.ItemCls:
                    sql = "select item_clsname from t_bd_item_cls where item_clsno = @no";
                    break;
                case BaseType.Brand:
                case BaseType.TrandMark:
                    sql = "select item_brandname from t_bd_item_brand where item_brand = @no";
                    break;
                case BaseType.VipType:
                    sql = "select type_name from t_rm_vip_type where type_id = @no";
                    break;
                case BaseType.VipInfo:
                case BaseType.MemberName:
                    sql = "select vip_name from t_rm_vip_info where card_id = @no";
                    break;
                case BaseType.VisitSubject:
                    sql = "select visit_subject from t_rm_vip_visit_master where visit_subjectno = @no";
                    break;
                default:
                    return string.Empty;
            }
            object name = DBHelper.GetSingle(sql, new SqlParameter("@no", code ?? string.Empty));
            return name == null ? string.Empty : name.ToString().Trim();
        }

        /// <summary>
        /// Reads one field of the first row of table that matches filter (a condition starting with "and");
        /// false when no row matches.
        /// </summary>
        public static bool GetListCode(SqlTransaction tran, string table, string filter, string field, ref string result)
        {
            DataTable dt = DBHelper.GetData("select " + field + " from " + table + " where 1 = 1 " + filter);
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            result = SIString.TryStr(dt.Rows[0][0]).Trim();
            return true;
        }

        /// <summary>
        /// 助记码: the first letter of the pinyin of each Chinese character (GB2312 level-1 ranges); letters
        /// and digits stay, upper case.
        /// </summary>
        public static string getZJMCode(string text)
        {
            var sb = new StringBuilder();
            Encoding gb = Encoding.GetEncoding("gb2312");
            foreach (char c in text ?? string.Empty)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c)) sb.Append(char.ToUpper(c));
                    continue;
                }
                byte[] bytes = gb.GetBytes(c.ToString());
                if (bytes.Length < 2) continue;
                int code = bytes[0] * 256 + bytes[1];
                for (int i = ZjmStarts.Length - 1; i >= 0; i--)
                {
                    if (code >= ZjmStarts[i] && code < 0xD7FA)
                    {
                        sb.Append(ZjmLetters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }

        private static readonly int[] ZjmStarts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1 };
        private const string ZjmLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        #endregion

        #region 价格

        /// <summary>
        /// A price column of the item: the store's own price (t_pc_branch_price) when it has one, else the
        /// item's.
        /// </summary>
        public static decimal GetPrice(string itemNo, string priceColumn, string tradeType, string branchNo)
        {
            if (!Regex.IsMatch(priceColumn ?? string.Empty, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("price column", "priceColumn");
            }
            object price = DBHelper.GetSingle("select " + priceColumn + " from t_pc_branch_price where branch_no = @branch_no and item_no = @item_no",
                new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@item_no", itemNo));
            if (price == null)
            {
                price = DBHelper.GetSingle("select " + priceColumn + " from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo));
            }
            return SIString.TryDec(price);
        }

        /// <summary>零售价</summary>
        public static decimal GetSalePrice(string itemNo, string branchNo)
        {
            return GetPrice(itemNo, "sale_price", string.Empty, branchNo);
        }

        /// <summary>进价: the purchase price of the store, else of the item.</summary>
        public static decimal GetValidPrice(string itemNo, string supcustNo, string branchNo)
        {
            return GetPrice(itemNo, "price", string.Empty, branchNo);
        }

        /// <summary>批发价</summary>
        public static decimal GetBasePrice(string itemNo, string supcustNo, string branchNo)
        {
            return GetPrice(itemNo, "base_price", string.Empty, branchNo);
        }

        /// <summary>配送价 of the receiving store.</summary>
        public static decimal GetSchemePrice(string itemNo, string branchNo, string fromBranchNo, string loginBranchNo)
        {
            return GetPrice(itemNo, "scheme_price", string.Empty, string.IsNullOrEmpty(branchNo) ? loginBranchNo : branchNo);
        }

        /// <summary>
        /// 成本价: the average cost of the store's stock, else the purchase price.
        /// </summary>
        public static decimal GetAvgCost(string itemNo, string branchNo)
        {
            object cost = DBHelper.GetSingle("select avg_cost from t_im_branch_stock where branch_no = @branch_no and item_no = @item_no",
                new SqlParameter("@branch_no", branchNo ?? string.Empty), new SqlParameter("@item_no", itemNo));
            return cost == null ? GetValidPrice(itemNo, string.Empty, branchNo) : SIString.TryDec(cost);
        }

        /// <summary>主供应商 of the item.</summary>
        public static string GetItemMainSupcust(string itemNo)
        {
            object supcust = DBHelper.GetSingle("select main_supcust from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo));
            return supcust == null ? string.Empty : supcust.ToString().Trim();
        }

        #endregion
    }
}
