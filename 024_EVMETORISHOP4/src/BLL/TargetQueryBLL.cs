/*
 * Reads and writes sales targets keyed by year_month, code_id, plan_type and time_type, and checks
 * that a code entered for a target exists and lies within the operator's reach. KeyWhere and the
 * parameters from Key are shared by the exists, update, delete and get calls. Values puts the same
 * four key parameters ahead of the other columns, so one array serves both insert and update. The
 * salesman and operator checks reuse ExistsBranchNo for each branch they find. Both list methods
 * share GrantWhere, which narrows each plan type by its own grant.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 销售目标 (t_da_sale_target). plan_type: 0 门店, 1 类别, 2 品牌, 3 营业员, 4 操作员, 5 会员;
    /// time_type: 0 月计划, 1 年计划, Z 活动计划 (a named date range in start_date..end_date).
    /// </summary>
    public static class TargetQueryBLL
    {
        /// <summary>
        /// All four columns form the key, so targets for the same code and month can differ by plan
        /// type and time type.
        /// </summary>
        private const string KeyWhere = " WHERE year_month = @year_month AND code_id = @code_id AND plan_type = @plan_type AND time_type = @time_type";

        private static SqlParameter[] Key(string yearMonth, string codeId, string planType, string timeType)
        {
            // Each key part is trimmed and a null part becomes an empty string, so a null argument
            // looks up an empty key instead of failing.
            return new[]
            {
                BdSql.P("@year_month", (yearMonth ?? "").Trim()), BdSql.P("@code_id", (codeId ?? "").Trim()),
                BdSql.P("@plan_type", (planType ?? "").Trim()), BdSql.P("@time_type", (timeType ?? "").Trim())
            };
        }

        private static SqlParameter[] Values(t_da_sale_target model)
        {
            var ps = new List<SqlParameter>(Key(model.Year_month, model.Code_id, model.Plan_type, model.Time_type));
            ps.Add(BdSql.P("@code_name", model.Code_name));
            ps.Add(BdSql.P("@sale_amt", model.Sale_amt));
            ps.Add(BdSql.P("@profit_amt", model.Profit_amt));
            ps.Add(BdSql.P("@memo", model.Memo));
            // Empty dates are passed as null.
            ps.Add(BdSql.P("@start_date", string.IsNullOrEmpty(model.start_date) ? null : model.start_date));
            ps.Add(BdSql.P("@end_date", string.IsNullOrEmpty(model.end_date) ? null : model.end_date));
            return ps.ToArray();
        }

        public static bool ExistsSaleTarget(string yearMonth, string codeId, string planType, string timeType)
        {
            // A null result counts as not existing; otherwise the count must be above 0.
            return DBHelper.GetSingle("SELECT COUNT(*) FROM t_da_sale_target" + KeyWhere, Key(yearMonth, codeId, planType, timeType)) is object n
                && System.Convert.ToInt32(n) > 0;
        }

        public static bool InsertSaleTarget(t_da_sale_target model)
        {
            return DBHelper.ExecuteSql(
                "INSERT INTO t_da_sale_target (year_month, code_id, plan_type, time_type, code_name, sale_amt, profit_amt, memo, start_date, end_date) " +
                "VALUES (@year_month, @code_id, @plan_type, @time_type, @code_name, @sale_amt, @profit_amt, @memo, @start_date, @end_date)",
                Values(model)) > 0;
        }

        public static bool UpdateSaleTarget(t_da_sale_target model)
        {
            // Only the non-key columns change; false means no row had that key.
            return DBHelper.ExecuteSql(
                "UPDATE t_da_sale_target SET code_name = @code_name, sale_amt = @sale_amt, profit_amt = @profit_amt, memo = @memo, " +
                "start_date = @start_date, end_date = @end_date" + KeyWhere, Values(model)) > 0;
        }

        public static bool DeleteSaleTarget(string yearMonth, string codeId, string planType, string timeType)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_da_sale_target" + KeyWhere, Key(yearMonth, codeId, planType, timeType)) > 0;
        }

        public static t_da_sale_target GetSaleTarget(string yearMonth, string codeId, string planType, string timeType)
        {
            // Dates come back as yyyy-mm-dd text (style 23) or null, and when no row matches, null
            // is returned.
            DataRow row = BdSql.First(DBHelper.GetData(
                "SELECT year_month, code_id, plan_type, time_type, code_name, sale_amt, profit_amt, memo, " +
                "CONVERT(varchar(10), start_date, 23) AS start_date, CONVERT(varchar(10), end_date, 23) AS end_date FROM t_da_sale_target" + KeyWhere,
                Key(yearMonth, codeId, planType, timeType)));
            if (row == null)
            {
                return null;
            }
            // Null amounts become 0.
            return new t_da_sale_target
            {
                Year_month = BdSql.Str(row["year_month"]),
                Code_id = BdSql.Str(row["code_id"]),
                Plan_type = BdSql.Str(row["plan_type"]),
                Time_type = BdSql.Str(row["time_type"]),
                Code_name = BdSql.Str(row["code_name"]),
                Sale_amt = row["sale_amt"] == System.DBNull.Value ? 0 : System.Convert.ToDecimal(row["sale_amt"]),
                Profit_amt = row["profit_amt"] == System.DBNull.Value ? 0 : System.Convert.ToDecimal(row["profit_amt"]),
                Memo = BdSql.Str(row["memo"]),
                start_date = BdSql.Str(row["start_date"]),
                end_date = BdSql.Str(row["end_date"])
            };
        }

        /// <summary>
        /// The branch exists and lies in the operator's reach: head office ("0000") reaches every branch, an area
        /// operator or a chain head (trade type 1) also the branches under it, any other login only itself.
        /// </summary>
        public static bool ExistsBranchNo(string branchNo, string loginBranchNo, string tradeType, bool isAreaOper, string operId)
        {
            string sql = "SELECT COUNT(*) FROM t_bd_branch_info WHERE branch_no = @branch_no";
            // Login 0000 or operator id 1001 skips the reach limit. Example: login 0102 with trade
            // type 1 reaches 0102 and every branch whose branch_header is 0102, while login 0103
            // with any other trade type reaches only 0103.
            if ((operId ?? "").Trim() != "1001" && (loginBranchNo ?? "").Trim() != "0000")
            {
                sql += (isAreaOper || tradeType == "1")
                    ? " AND (branch_no = @login OR branch_header = @login)"
                    : " AND branch_no = @login";
            }
            // The count is 0 both when the branch does not exist and when it is out of reach, and
            // either case gives false.
            return System.Convert.ToInt32(DBHelper.GetSingle(sql, BdSql.P("@branch_no", (branchNo ?? "").Trim()),
                BdSql.P("@login", (loginBranchNo ?? "").Trim()))) > 0;
        }

        public static bool ExistsCLS(string clsNo)
        {
            // Class and brand numbers are only checked to exist, with no reach limit.
            return System.Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_item_cls WHERE item_clsno = @no",
                BdSql.P("@no", (clsNo ?? "").Trim()))) > 0;
        }

        public static bool ExistsBrand(string brandNo)
        {
            return System.Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_item_brand WHERE item_brand = @no",
                BdSql.P("@no", (brandNo ?? "").Trim()))) > 0;
        }

        /// <summary>营业员 of a branch in the operator's reach (see <see cref="ExistsBranchNo"/>).</summary>
        public static bool ExistsSaleID(string saleId, string loginBranchNo, string tradeType, bool isAreaOper, string operId)
        {
            // A salesman id can appear in several branches. The first branch in reach returns
            // true, and each row checked costs one more query.
            DataTable dt = DBHelper.GetData("SELECT branch_no FROM t_rm_saleman WHERE sale_id = @id", BdSql.P("@id", (saleId ?? "").Trim()));
            foreach (DataRow row in dt.Rows)
            {
                if (ExistsBranchNo(BdSql.Str(row["branch_no"]), loginBranchNo, tradeType, isAreaOper, operId)) return true;
            }
            return false;
        }

        /// <summary>操作员 of a branch in the operator's reach (see <see cref="ExistsBranchNo"/>).</summary>
        public static bool ExistsOperator(string operatorId, string loginBranchNo, string tradeType, bool isAreaOper, string operId)
        {
            // As with salesmen, an operator found in any branch in reach is enough.
            DataTable dt = DBHelper.GetData("SELECT branch_no FROM t_sys_operator WHERE oper_id = @id", BdSql.P("@id", (operatorId ?? "").Trim()));
            foreach (DataRow row in dt.Rows)
            {
                if (ExistsBranchNo(BdSql.Str(row["branch_no"]), loginBranchNo, tradeType, isAreaOper, operId)) return true;
            }
            return false;
        }

        /// <summary>
        /// Targets of one plan type ("9" = all but 会员), limited to the granted branches (for branch targets), classes and
        /// brands, and to a keyword on code or name. Head office sees every target.
        /// </summary>
        public static void GetSellAim(PagingBase page, string planType, string grantBranch, string itemCls, string brand, string keyword, bool isHeadOffice)
        {
            var ps = new List<SqlParameter>();
            string sql = "SELECT year_month, code_id, code_name, plan_type, time_type, sale_amt, profit_amt, memo, start_date, end_date " +
                         "FROM t_da_sale_target WHERE plan_type <> '5'";
            // Head office passes no branch grant, which lifts the limit only on branch targets;
            // class and brand grants still apply.
            sql += GrantWhere(planType, isHeadOffice ? null : grantBranch, itemCls, brand, keyword, ps);
            PagingHelper.Fill(page, sql, "year_month DESC, code_id", ps.ToArray());
        }

        /// <summary>会员 (plan type 5) targets and, with type "9", all of them; the same grant limits as <see cref="GetSellAim"/>.</summary>
        public static void GetSellAim5(PagingBase page, string planType, string grantBranch, string itemCls, string brand, string keyword)
        {
            var ps = new List<SqlParameter>();
            string sql = "SELECT year_month, code_id, code_name, plan_type, time_type, sale_amt, profit_amt, memo, start_date, end_date " +
                         "FROM t_da_sale_target WHERE 1 = 1";
            sql += GrantWhere(planType, grantBranch, itemCls, brand, keyword, ps);
            PagingHelper.Fill(page, sql, "year_month DESC, code_id", ps.ToArray());
        }

        private static string GrantWhere(string planType, string grantBranch, string itemCls, string brand, string keyword, List<SqlParameter> ps)
        {
            string where = "";
            // Type 9 or an empty type means every plan type the caller's base query allows.
            if (!string.IsNullOrEmpty(planType) && planType != "9")
            {
                where += " AND plan_type = @plan_type";
                ps.Add(BdSql.P("@plan_type", planType));
            }
            // Each grant limits only targets of its own plan type and lets the others through.
            // Example: grant 0101,0102 keeps branch targets for those two codes, while class,
            // brand and salesman targets pass unchanged.
            if (!string.IsNullOrEmpty(grantBranch))
            {
                where += " AND (plan_type <> '0' OR code_id IN (" + BdSql.In("gb", BdSql.Split(grantBranch), ps) + "))";
            }
            if (!string.IsNullOrEmpty(itemCls))
            {
                where += " AND (plan_type <> '1' OR code_id IN (" + BdSql.In("gc", BdSql.Split(itemCls), ps) + "))";
            }
            if (!string.IsNullOrEmpty(brand))
            {
                where += " AND (plan_type <> '2' OR code_id IN (" + BdSql.In("gr", BdSql.Split(brand), ps) + "))";
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                where += " AND (code_id LIKE @kw OR code_name LIKE @kw)";
                // The keyword matches anywhere in code or name, and any % or _ in it acts as a
                // wildcard.
                ps.Add(BdSql.P("@kw", "%" + keyword + "%"));
            }
            return where;
        }
    }
}
