/*
 * Reads and writes operators and the tables tied to them by oper_id: roles, data rights, service
 * rights and the computers they may use. Every query goes through DBHelper with SqlParameter
 * values, and lists of varying length, such as role ids or allowed stores, become numbered
 * parameters. Saves and deletes collect SQL/parameter pairs and hand the whole batch to
 * DBHelper.ExecuteSqlTran, so an operator and his child rows change together. Save and delete
 * methods leave their outcome text in AlterMessage, so the page must read it on the same instance
 * after the call that set it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 操作员: operators (t_sys_operator) with their roles (t_sys_oper_roles), data rights
    /// (t_sys_oper_data_grant: data_type 0 item classes, 1 brands), service rights
    /// (t_sys_oper_service_grant) and the computers they may log in from (t_sys_operator_mac).
    /// </summary>
    public class SYSOperatorBll
    {
        /// <summary>
        /// The message of the last save or delete, for the page to show.
        /// </summary>
        public string AlterMessage { get; set; }

        /// <summary>
        /// Ends in "where 1 = 1" so every caller can append its filters as " and ..." without
        /// checking whether a where clause exists. The left join keeps operators whose branch_no
        /// matches no store, with branch_name null, and b is the alias the store-type filter in
        /// Select relies on.
        /// </summary>
        private const string ListSql = "select o.oper_id, o.oper_name, o.oper_status, o.oper_type, o.branch_no, b.branch_name, o.area_no, o.mobile, o.last_time, "
            + "o.cashier_flag, o.salesman_flag, o.sale_flag from t_sys_operator o left join t_bd_branch_info b on b.branch_no = o.branch_no where 1 = 1";

        #region 查询

        public DataTable SelectOperatorById(string operId)
        {
            return DBHelper.GetData("select * from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
        }

        public bool Exists(string operId)
        {
            // count(1) always returns one row, so Count always has a number to convert.
            return Count("select count(1) from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId)) > 0;
        }

        /// <summary>
        /// Whether the operator's stored password (in its stored form) is the one given.
        /// </summary>
        public bool ExistsPwd(string operId, string operPw)
        {
            // A null password is compared as the empty string, so it matches only an operator
            // whose stored oper_pw is empty.
            return Count("select count(1) from t_sys_operator where oper_id = @oper_id and oper_pw = @oper_pw",
                new SqlParameter("@oper_id", operId), new SqlParameter("@oper_pw", operPw ?? string.Empty)) > 0;
        }

        public string GetOperatorName(string operId)
        {
            return PubClass.GetBaseName(operId, BaseType.Oper);
        }

        /// <summary>
        /// The operators other than operId (empty gives all), the ones a copy of operId's rights or columns can go
        /// to, and holding a role when one is given.
        /// </summary>
        public DataTable SelectOperators(string operId)
        {
            return SelectOperators(operId, string.Empty);
        }

        public DataTable SelectOperators(string operId, string roleId)
        {
            // Each filter is switched off by an empty value: "@oper_id = ''" is true for an empty
            // id, so no operator is left out, and an empty role likewise keeps everyone. Example:
            // ("1002", "") lists every operator but 1002, ordered by id. Nulls become empty first
            // so the comparisons never meet NULL.
            return DBHelper.GetData(ListSql + " and (@oper_id = '' or o.oper_id <> @oper_id) and (@role_id = '' or exists (select 1 from t_sys_oper_roles r "
                + "where r.oper_id = o.oper_id and r.role_id = @role_id)) order by o.oper_id",
                new SqlParameter("@oper_id", operId ?? string.Empty), new SqlParameter("@role_id", roleId ?? string.Empty));
        }

        /// <summary>
        /// The operator's roles (oper_id, role_id), only the given ones when a list of role ids is passed.
        /// </summary>
        public DataTable SelectOperatorRole(string operId)
        {
            return DBHelper.GetData("select r.oper_id, r.role_id, s.role_name from t_sys_oper_roles r left join t_sys_role s on s.role_id = r.role_id where r.oper_id = @oper_id",
                new SqlParameter("@oper_id", operId));
        }

        public DataTable SelectOperatorRole(string operId, string roleIds)
        {
            // Example: "R1, R2,," splits into "R1", " R2", "", ""; trimming and dropping the
            // empties leaves R1 and R2, which become "role_id in (@r0, @r1)". An empty or null
            // list adds no filter and returns every role of the operator.
            var roles = (roleIds ?? string.Empty).Split(',').Select(r => r.Trim()).Where(r => r.Length > 0).ToList();
            var param = new List<SqlParameter> { new SqlParameter("@oper_id", operId) };
            string sql = "select oper_id, role_id from t_sys_oper_roles where oper_id = @oper_id";
            if (roles.Count > 0)
            {
                sql += " and role_id in (" + string.Join(", ", roles.Select((r, i) => "@r" + i)) + ")";
                // Parameters are numbered with the same index as the placeholders above, so @r0
                // holds the first role and @r1 the second.
                param.AddRange(roles.Select((r, i) => new SqlParameter("@r" + i, r)));
            }
            return DBHelper.GetData(sql, param.ToArray());
        }

        /// <summary>
        /// One row: the operator's role ids and names, each joined with ','.
        /// </summary>
        public DataTable SelectOperRolesByOperId(string operId)
        {
            DataTable roles = SelectOperatorRole(operId);
            var dt = new DataTable();
            dt.Columns.Add("role_id");
            dt.Columns.Add("role_name");
            // With no roles the table keeps its two columns but has no rows, so callers must check
            // Rows.Count before reading row 0.
            if (roles.Rows.Count > 0)
            {
                // Both strings are built from the same rows in the same order, so the n-th id
                // lines up with the n-th name; a role missing from t_sys_role leaves an empty name
                // slot, e.g. ids "R1,R2" with names "N1,".
                dt.Rows.Add(string.Join(",", roles.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["role_id"]).Trim())),
                    string.Join(",", roles.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["role_name"]).Trim())));
            }
            return dt;
        }

        /// <summary>The operator's area (area_no, name).</summary>
        public DataTable SelectOperAreaByOperId(string operId)
        {
            // The inner join drops the row when area_no has no match in t_bd_branch_area, so an
            // empty table means either no area or an unknown one.
            return DBHelper.GetData("select o.area_no, a.branch_clsname from t_sys_operator o inner join t_bd_branch_area a on a.branch_clsno = o.area_no where o.oper_id = @oper_id",
                new SqlParameter("@oper_id", operId));
        }

        /// <summary>The operator's store (branch_no, name).</summary>
        public DataTable SelectBranchByOperId(string operId)
        {
            return DBHelper.GetData("select o.branch_no, b.branch_name from t_sys_operator o inner join t_bd_branch_info b on b.branch_no = o.branch_no where o.oper_id = @oper_id",
                new SqlParameter("@oper_id", operId));
        }

        public DataTable SelectDataGrantByOperId(string operId)
        {
            return DBHelper.GetData("select * from t_sys_oper_data_grant where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
        }

        /// <summary>The kind of the operator's data rights (0 item classes, 1 brands); "0" when he has none.</summary>
        public string SelectDataGrantTypeByOperId(string operId)
        {
            // max picks "1" when the operator holds rights of both kinds; the null check turns a
            // missing value into "0".
            object type = DBHelper.GetSingle("select max(data_type) from t_sys_oper_data_grant where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
            return type == null ? "0" : type.ToString().Trim();
        }

        public DataTable SelectServiceGrantByOperId(string operId)
        {
            return DBHelper.GetData("select * from t_sys_oper_service_grant where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
        }

        public DataTable SelectMacGrantByOperId(string operId)
        {
            return DBHelper.GetData("select * from t_sys_operator_mac where oper_id = @oper_id", new SqlParameter("@oper_id", operId));
        }

        /// <summary>
        /// The item classes (data_type 0) or brands (1) the operator may see, quoted and joined with ','
        /// for an "in" list; "ALL" for an operator with every right (1001, or data_grant 1).
        /// </summary>
        public string GetItemClsDataGrant(string operId)
        {
            return GetDataGrant(operId, "0");
        }

        public string GetItemBrandDataGrant(string operId)
        {
            return GetDataGrant(operId, "1");
        }

        private string GetDataGrant(string operId, string dataType)
        {
            // The operator's own data_grant flag is read first; "1" after trimming, or the id
            // 1001, skips the per-item lookup entirely.
            string dataGrant = SIString.TryStr(DBHelper.GetSingle("select data_grant from t_sys_operator where oper_id = @oper_id", new SqlParameter("@oper_id", operId))).Trim();
            if (operId == "1001" || dataGrant == "1")
            {
                return "ALL";
            }
            // Only rows of the asked kind whose data_grant is '1' are listed.
            DataTable dt = DBHelper.GetData("select data_no from t_sys_oper_data_grant where oper_id = @oper_id and data_type = @data_type and data_grant = '1'",
                new SqlParameter("@oper_id", operId), new SqlParameter("@data_type", dataType));
            // Each number is trimmed, its single quotes doubled and the whole wrapped in quotes so
            // the text fits an SQL in (...) list: rows 01 and O'K give "'01','O''K'". No rows give
            // the empty string, which callers must tell apart from "ALL".
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => "'" + Convert.ToString(r[0]).Trim().Replace("'", "''") + "'"));
        }

        /// <summary>The cashiers (cashier_flag 1) of a store, all stores when none is given.</summary>
        public DataTable SelectAllCashiers(string branchNo)
        {
            // An empty or null branchNo switches the store filter off through "@branch_no = ''".
            return DBHelper.GetData(ListSql + " and o.cashier_flag = '1' and (@branch_no = '' or o.branch_no = @branch_no) order by o.oper_id",
                new SqlParameter("@branch_no", branchNo ?? string.Empty));
        }

        public int SelectOperatorCount(string branchNo)
        {
            return Count("select count(1) from t_sys_operator where branch_no = @branch_no", new SqlParameter("@branch_no", branchNo));
        }

        /// <summary>
        /// The operators allowed to log in from the app (applongin_flag 1), leaving out the one given.
        /// </summary>
        public int CheckAppCount(string operId)
        {
            // A null id becomes empty, so every app-enabled operator with a non-empty id is
            // counted.
            return Count("select count(1) from t_sys_operator where applongin_flag = '1' and oper_id <> @oper_id", new SqlParameter("@oper_id", operId ?? string.Empty));
        }

        #endregion

        #region 分页查询

        public void SelectAll(PagingBase page, Dictionary<string, string> dataGrantConditions, string branchType)
        {
            // No extra filter: only the data-right and store-type limits applied in Select remain.
            Select(page, dataGrantConditions, branchType, string.Empty, new List<SqlParameter>());
        }

        /// <summary>Operators whose id or name contains the text.</summary>
        public void SelectQurey(string text, PagingBase page, Dictionary<string, string> dataGrantConditions, string branchType)
        {
            // The text is wrapped in % for a contains search, so % or _ typed by the user act as
            // LIKE wildcards; empty text gives "%%", which every oper_id matches.
            Select(page, dataGrantConditions, branchType, " and (o.oper_id like @text or o.oper_name like @text)",
                new List<SqlParameter> { new SqlParameter("@text", "%" + (text ?? string.Empty) + "%") });
        }

        /// <summary>The operators of a role, an area or a store (the node chosen in the tree).</summary>
        public void TVSelect(string roleId, string areaNo, string branchNo, PagingBase page, Dictionary<string, string> dataGrantConditions, string branchType)
        {
            // Each non-empty argument adds one more and-condition, so the filters narrow together;
            // with all three empty every operator is listed.
            string where = string.Empty;
            var param = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(roleId))
            {
                where += " and exists (select 1 from t_sys_oper_roles r where r.oper_id = o.oper_id and r.role_id = @role_id)";
                param.Add(new SqlParameter("@role_id", roleId));
            }
            if (!string.IsNullOrEmpty(areaNo))
            {
                where += " and o.area_no = @area_no";
                param.Add(new SqlParameter("@area_no", areaNo));
            }
            if (!string.IsNullOrEmpty(branchNo))
            {
                where += " and o.branch_no = @branch_no";
                param.Add(new SqlParameter("@branch_no", branchNo));
            }
            Select(page, dataGrantConditions, branchType, where, param);
        }

        /// <summary>
        /// Pages the operators. DataGrantBranch of the conditions (the stores the logged-in operator may see,
        /// a quoted list) limits them to those stores; a store type limits them to stores of that type.
        /// </summary>
        private static void Select(PagingBase page, Dictionary<string, string> dataGrantConditions, string branchType, string where, List<SqlParameter> param)
        {
            string branches;
            // A missing key means no store limit; a key present with no usable store adds "1 = 0",
            // so an operator allowed no stores sees nothing rather than everything.
            if (dataGrantConditions != null && dataGrantConditions.TryGetValue("DataGrantBranch", out branches))
            {
                // The value arrives as a quoted list; splitting, trimming spaces and then quotes
                // turns "'01', '02'" into 01 and 02, bound as @gb0 and @gb1.
                var list = branches.Split(',').Select(b => b.Trim().Trim('\'')).Where(b => b.Length > 0).ToList();
                where += list.Count == 0 ? " and 1 = 0" : " and o.branch_no in (" + string.Join(", ", list.Select((b, i) => "@gb" + i)) + ")";
                param.AddRange(list.Select((b, i) => new SqlParameter("@gb" + i, b)));
            }
            // "-1" and empty both mean any store type; trade_type is read from the joined store b,
            // so operators without a matching store drop out when a type is chosen.
            if (!string.IsNullOrEmpty(branchType) && branchType != "-1")
            {
                where += " and b.trade_type = @trade_type";
                param.Add(new SqlParameter("@trade_type", branchType));
            }
            // PagingHelper.Fill gets the finished SQL, oper_id as its key column and every
            // collected parameter; page is the only way the result leaves this method.
            PagingHelper.Fill(page, ListSql + where, "oper_id", param.ToArray());
        }

        #endregion

        #region 保存

        /// <summary>
        /// Adds an operator with his roles (rows with role_id), data and service rights and computers, all
        /// or nothing. Refused when the id is taken.
        /// </summary>
        public bool InsertOperator(t_sys_operator oper, DataTable roles, List<t_sys_oper_data_grant> dataGrants, List<t_sys_oper_service_grant> serviceGrants, DataTable macs)
        {
            // The id check runs before the batch, so a taken id is refused with a message instead
            // of the insert failing.
            if (Exists(oper.oper_id))
            {
                AlterMessage = "操作员编号[" + oper.oper_id + "]已存在!";
                return false;
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            // Column list and placeholders both come from OperColumns, and OperParams yields one
            // parameter per column in that order, so values always line up with columns.
            statements.Add(Statement("insert into t_sys_operator (" + string.Join(", ", OperColumns) + ") values (" + string.Join(", ", OperColumns.Select(c => "@" + c)) + ")",
                OperParams(oper)));
            // The operator row is queued first, so his child rows follow it in the same batch.
            AddGrants(statements, oper.oper_id, roles, dataGrants, serviceGrants, macs);
            DBHelper.ExecuteSqlTran(statements);
            AlterMessage = "保存成功!";
            return true;
        }

        /// <summary>
        /// Saves an operator and replaces his roles and rights. An empty password keeps the stored one.
        /// </summary>
        public bool UpdateOperator(t_sys_operator oper, string operId, DataTable roles, List<t_sys_oper_data_grant> dataGrants, List<t_sys_oper_service_grant> serviceGrants,
            DataTable macs, string dataGrantType)
        {
            // oper_id is never set, as it is the key; oper_pw is left out when the model's
            // password is null or empty, which keeps the stored one. Example: oper_pw "" gives a
            // set list from oper_name to Columnset_oper without oper_pw.
            var columns = OperColumns.Where(c => c != "oper_id" && (c != "oper_pw" || !string.IsNullOrEmpty(oper.oper_pw))).ToList();
            // The model's @oper_id is swapped for the operId argument, so the row updated is the
            // one being edited whatever id the model holds.
            var param = OperParams(oper).Where(p => p.ParameterName != "@oper_id").ToList();
            param.Add(new SqlParameter("@oper_id", operId));
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            // Parameters are kept only for @oper_id and the columns in the set list, so a dropped
            // password leaves no @oper_pw behind.
            statements.Add(Statement("update t_sys_operator set " + string.Join(", ", columns.Select(c => c + " = @" + c)) + " where oper_id = @oper_id",
                param.Where(p => p.ParameterName == "@oper_id" || columns.Contains(p.ParameterName.Substring(1))).ToArray()));
            // All four child tables are cleared and then refilled from the arguments, so a list
            // passed empty or null leaves the operator with none of that kind.
            foreach (string table in new[] { "t_sys_oper_roles", "t_sys_oper_data_grant", "t_sys_oper_service_grant", "t_sys_operator_mac" })
            {
                statements.Add(Statement("delete from " + table + " where oper_id = @oper_id", new SqlParameter("@oper_id", operId)));
            }
            AddGrants(statements, operId, roles, dataGrants, serviceGrants, macs);
            int rows = DBHelper.ExecuteSqlTran(statements);
            // A zero result from the batch is reported as a failed save.
            AlterMessage = rows > 0 ? "保存成功!" : "保存失败!";
            return rows > 0;
        }

        /// <summary>
        /// Shared by insert and update: each name must be a column of t_sys_operator and must stay
        /// index-for-index with the values in OperParams.
        /// </summary>
        private static readonly string[] OperColumns =
        {
            "oper_id", "oper_name", "oper_pw", "oper_status", "oper_type", "last_time", "output_rate", "branch_no", "cashier_flag", "data_grant", "service_grant",
            "confirm_pw", "cashier_grant", "save_discount", "price_grant", "cashier_dct_one", "cashier_dct_all", "area_no", "discount_rate", "approval_mac_flag",
            "stock_flag", "other_stock_flag", "get_licesence_flag", "audit_flag", "home_data_flag", "mobile", "buyer_flag", "salesman_flag", "sale_flag", "sale_id",
            "technician_flag", "technician_no", "super_grant_flag", "wxlongin_flag", "applongin_flag", "Decision_Flag", "mobile_grant", "openid",
            "Member_salesperson", "Columnset_oper"
        };

        private static SqlParameter[] OperParams(t_sys_operator o)
        {
            // Same order as OperColumns; adding or moving a column means changing both lists, or
            // values land in the wrong columns.
            object[] values =
            {
                o.oper_id, o.oper_name, o.oper_pw, o.oper_status, o.oper_type, o.last_time, o.output_rate, o.branch_no, o.cashier_flag, o.data_grant, o.service_grant,
                o.confirm_pw, o.cashier_grant, o.save_discount, o.price_grant, o.cashier_dct_one, o.cashier_dct_all, o.area_no, o.discount_rate, o.approval_mac_flag,
                o.stock_flag, o.other_stock_flag, o.get_licesence_flag, o.audit_flag, o.home_data_flag, o.mobile, o.buyer_flag, o.salesman_flag, o.sale_flag, o.sale_id,
                o.technician_flag, o.technician_no, o.super_grant_flag, o.wxlongin_flag, o.applongin_flag, o.Decision_Flag, o.mobile_grant, o.openid,
                o.Member_salesperson, o.Columnset_oper
            };
            // null becomes DBNull.Value because ADO.NET treats a parameter whose Value is null as
            // not supplied.
            return OperColumns.Select((c, i) => new SqlParameter("@" + c, values[i] ?? DBNull.Value)).ToArray();
        }

        /// <summary>
        /// Appends one insert per role, data right, service right and computer, all keyed by the
        /// operId argument rather than any id inside the rows; null inputs count as empty.
        /// </summary>
        private static void AddGrants(List<KeyValuePair<string, SqlParameter[]>> statements, string operId, DataTable roles, List<t_sys_oper_data_grant> dataGrants,
            List<t_sys_oper_service_grant> serviceGrants, DataTable macs)
        {
            // Role rows must have a role_id column; values are trimmed and inserted as given, so a
            // role listed twice is inserted twice.
            foreach (DataRow row in (roles ?? new DataTable()).Rows)
            {
                statements.Add(Statement("insert into t_sys_oper_roles (oper_id, role_id) values (@oper_id, @role_id)",
                    new SqlParameter("@oper_id", operId), new SqlParameter("@role_id", Convert.ToString(row["role_id"]).Trim())));
            }
            foreach (var g in dataGrants ?? new List<t_sys_oper_data_grant>())
            {
                statements.Add(Statement("insert into t_sys_oper_data_grant (oper_id, data_type, data_no, data_grant, other) values (@oper_id, @data_type, @data_no, @data_grant, @other)",
                    new SqlParameter("@oper_id", operId), new SqlParameter("@data_type", g.data_type), new SqlParameter("@data_no", g.data_no),
                    new SqlParameter("@data_grant", g.data_grant), new SqlParameter("@other", g.other)));
            }
            foreach (var g in serviceGrants ?? new List<t_sys_oper_service_grant>())
            {
                statements.Add(Statement("insert into t_sys_oper_service_grant (oper_id, data_type, data_no) values (@oper_id, @data_type, @data_no)",
                    new SqlParameter("@oper_id", operId), new SqlParameter("@data_type", g.data_type), new SqlParameter("@data_no", g.data_no)));
            }
            // Computer rows must have a mac_addr column, trimmed before insert.
            foreach (DataRow row in (macs ?? new DataTable()).Rows)
            {
                statements.Add(Statement("insert into t_sys_operator_mac (oper_id, mac_addr) values (@oper_id, @mac_addr)",
                    new SqlParameter("@oper_id", operId), new SqlParameter("@mac_addr", Convert.ToString(row["mac_addr"]).Trim())));
            }
        }

        public bool UpdatePwd(string operId, string operPw)
        {
            // operPw is written exactly as given, so it must already be in the stored form
            // ExistsPwd compares against; false means no operator had that id.
            return DBHelper.ExecuteSql("update t_sys_operator set oper_pw = @oper_pw where oper_id = @oper_id",
                new SqlParameter("@oper_pw", operPw), new SqlParameter("@oper_id", operId)) > 0;
        }

        public bool UpdateLastTime(string operId)
        {
            // The time comes from the application's clock through DateTime.Now, not from the
            // database server.
            return DBHelper.ExecuteSql("update t_sys_operator set last_time = @last_time where oper_id = @oper_id",
                new SqlParameter("@last_time", DateTime.Now), new SqlParameter("@oper_id", operId)) > 0;
        }

        /// <summary>
        /// Moves the operators of a store from one area to another.
        /// </summary>
        public bool UpdateUserAreaNo(string branchNo, string areaNo, string oldAreaNo)
        {
            // An empty or null oldAreaNo moves every operator of the store whatever his area;
            // otherwise only those in oldAreaNo move. Zero rows changed still returns true.
            return DBHelper.ExecuteSql("update t_sys_operator set area_no = @area_no where branch_no = @branch_no and (@old_area_no = '' or area_no = @old_area_no)",
                new SqlParameter("@area_no", areaNo), new SqlParameter("@branch_no", branchNo), new SqlParameter("@old_area_no", oldAreaNo ?? string.Empty)) >= 0;
        }

        /// <summary>
        /// Deletes an operator with his roles and rights. The administrator 1001 stays.
        /// </summary>
        public bool DelOperator(string operId)
        {
            // The exact id is checked before any statement is built.
            if (operId == "1001")
            {
                AlterMessage = "系统管理员不能删除!";
                return false;
            }
            // Child tables come first and t_sys_operator last, all in one batch, so no roles or
            // rights are left pointing at a removed operator.
            var statements = new[] { "t_sys_oper_roles", "t_sys_oper_data_grant", "t_sys_oper_service_grant", "t_sys_operator_mac", "t_sys_operator" }
                .Select(t => Statement("delete from " + t + " where oper_id = @oper_id", new SqlParameter("@oper_id", operId))).ToList();
            bool deleted = DBHelper.ExecuteSqlTran(statements) > 0;
            AlterMessage = deleted ? "删除成功!" : "删除失败!";
            return deleted;
        }

        /// <summary>
        /// Gives each target operator the roles and rights of the source operator, in place of his own.
        /// </summary>
        public bool CopyOperRightForMuti(string srcOperId, string[] operIds)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            // Targets that are empty or equal to the source are skipped: deleting the source's own
            // rows before copying would leave nothing to copy back.
            foreach (string operId in operIds.Where(o => !string.IsNullOrEmpty(o) && o != srcOperId))
            {
                foreach (var copy in new[]
                {
                    new[] { "t_sys_oper_roles", "role_id" },
                    new[] { "t_sys_oper_data_grant", "data_type, data_no, data_grant, other" },
                    new[] { "t_sys_oper_service_grant", "data_type, data_no" },
                })
                {
                    // Per table, the target's rows are deleted and rebuilt by insert...select from
                    // the source's rows, so a source with no rows leaves the target with none;
                    // computers in t_sys_operator_mac are not copied.
                    statements.Add(Statement("delete from " + copy[0] + " where oper_id = @oper_id", new SqlParameter("@oper_id", operId)));
                    statements.Add(Statement("insert into " + copy[0] + " (oper_id, " + copy[1] + ") select @oper_id, " + copy[1] + " from " + copy[0] + " where oper_id = @src_oper_id",
                        new SqlParameter("@oper_id", operId), new SqlParameter("@src_oper_id", srcOperId)));
                }
                // data_grant and price_grant come through subqueries; if the source id does not
                // exist, both become NULL on the target.
                statements.Add(Statement("update t_sys_operator set data_grant = (select data_grant from t_sys_operator where oper_id = @src_oper_id), "
                    + "price_grant = (select price_grant from t_sys_operator where oper_id = @src_oper_id) where oper_id = @oper_id",
                    new SqlParameter("@oper_id", operId), new SqlParameter("@src_oper_id", srcOperId)));
            }
            DBHelper.ExecuteSqlTran(statements);
            AlterMessage = "复制成功!";
            return true;
        }

        #endregion

        /// <summary>
        /// Pairs a statement with its parameters in the form ExecuteSqlTran takes.
        /// </summary>
        private static KeyValuePair<string, SqlParameter[]> Statement(string sql, params SqlParameter[] param)
        {
            return new KeyValuePair<string, SqlParameter[]>(sql, param);
        }

        /// <summary>
        /// Convert.ToInt32 expects the single number of a count query; every caller here selects
        /// count(1).
        /// </summary>
        private static int Count(string sql, params SqlParameter[] param)
        {
            return Convert.ToInt32(DBHelper.GetSingle(sql, param));
        }
    }
}
