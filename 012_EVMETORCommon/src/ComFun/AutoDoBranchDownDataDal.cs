/*
 * Copies reference data from the server database into a local SQLite file used by a branch's POS
 * terminals. Create_ methods run CREATE TABLE statements through a SqlLiteHelper. Each matching
 * Down_ method reads rows through DBCommon.db and wraps every row as a SqlLiteTranParam that pairs
 * one parameterised INSERT OR IGNORE with that row's values, then passes the whole list to
 * ExecuteSqlTran. A table must exist before its Down_ method runs. Creation and download must also
 * see the same version field, because several schemas and insert column lists switch on it. The
 * other public methods answer single questions from the server or build connection and breakpoint
 * text.
 */
using EVMETOR.Common.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace EVMETOR.Common.ComFun
{

    /// <summary>
    /// 自动门店下载发送
    /// </summary>
    public class AutoDoBranchDownDataDal
    {
        /// <summary>
        /// Set only in the constructor and read by every version-dependent branch below. Each
        /// branch uses the same test: equal to eShop5 exactly, or equal to ESXN6 ignoring case.
        /// Within one instance the table a Create_ method builds and the columns the matching Down_
        /// method inserts therefore follow the same choice.
        /// </summary>
        private string version = string.Empty;
        public AutoDoBranchDownDataDal()
        {
            // The empty default fails both version tests, so with no Version setting the base
            // schemas and base column lists are used throughout.
            version = Gfunc.GetConfigValue("Version", "");
        }

        /// <summary>
        /// 获得所有门店信息数据
        /// </summary>
        /// <param name="branch_no">门店编号</param>
        /// <returns></returns>
        public DataTable GetAllBranchInfo(string branch_no="")
        {

            // Keeps branches whose number is exactly four characters, is not 0000, and whose
            // trade_type is not '2'. The argument is matched anywhere inside the number. With the
            // default empty string the pattern becomes '%%', which returns every such branch.
            // Example: "01" matches 0010 and 0100 but not 1100.
            string sql = "select branch_no,branch_name from t_bd_branch_info where LEN(branch_no)=4 and branch_no<>'0000' and trade_type<>'2' and branch_no like '%' + @branch_no + '%' ";
            // The cast and null-coalescing turn a null argument into an empty string, so a null
            // behaves exactly like the default and the parameter always carries a value.
            SqlParameter[] parameters = { new SqlParameter("@branch_no", (object)branch_no ?? "") };
            return DBCommon.db.GetData(sql, parameters);
        }

        /// <summary>
        /// 获得sqlit的连接字符串
        /// </summary>
        /// <param name="sqlitePath">文件路径</param>
        /// <returns></returns>
        public string GetSQLiteConnect(string sqlitePath)
        {
            // The path is concatenated as given, after "Data Source=". A semicolon inside it would
            // therefore end that key early and start a new key-value pair. The three fixed
            // settings always follow the path in the same order.
            return "Data Source=" + sqlitePath + ";NewDatabase=True;Emulator=True;Encoding=UTF8;";
        }

        /// <summary>
        /// 获取服务器posstatus信息
        /// </summary>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public DataTable GetPosStatusInfo(string branch_no)
        {
            // Returns one row per POS terminal registered on the server for the given branch. Only
            // the branch number and terminal id are read, and the branch is bound as a parameter,
            // with null turned into an empty string.
            string sql = @"select branch_no,pos_id from t_sys_pos_status where branch_no=@branch_no";
            SqlParameter[] parameters = { new SqlParameter("@branch_no", (object)branch_no ?? "") };
            return DBCommon.db.GetData(sql, parameters);
        }

        /// <summary>
        /// 创建SqlForDataLog
        /// </summary>
        /// <param name="sqlite"></param>
        public void CreateSqlForDataLog(SqlLiteHelper sqlite)
        {
            // In SQLite, com_no declared as integer primary key autoincrement is assigned
            // automatically in increasing order, and numbers freed by deletes are not reused. The
            // key columns are plain text; SQLite does not enforce the declared varchar lengths.
            string sql = @"CREATE TABLE t_sys_cm_data(
                                 com_no integer primary key autoincrement,
                                 key1 varchar(30),
                                 key2 varchar(30),
                                 key3 varchar(30),
                                 key4 varchar(30),
                                 key6 varchar(30),
                                 key7 varchar(30) )";
            // Plain CREATE TABLE, so SQLite rejects the statement when a table of this name
            // already exists in the file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 创建t_sys_pos_status
        /// </summary>
        public void Creat_t_sys_pos_status(SqlLiteHelper sqlite)
        {
            // flow_id is declared INTEGER PRIMARY KEY, which makes it the SQLite rowid.
            // Down_t_sys_pos_status copies the server's flow_id into it, so INSERT OR IGNORE skips
            // any row whose flow_id is already present. The status default is the three-character
            // text shown, not the number zero.
            string sql = @"CREATE TABLE t_sys_pos_status(
                                    flow_id integer PRIMARY KEY not null,
	                                branch_no varchar(8) NOT NULL,
	                                pos_id varchar(4) NOT NULL,
	                                pos_mac varchar(20) NULL,
	                                pos_desc varchar(20) NULL,
	                                pos_store varchar(6) NOT NULL,
	                                host_ip varchar(20) NULL,
	                                host_name varchar(20) NULL,
	                                oper_date varchar(8) NOT NULL,
	                                amount numeric(16, 4) NULL DEFAULT ((0)),
	                                order_qty decimal(6, 0) NULL DEFAULT ((0)),
	                                last_time datetime NOT NULL,
	                                last_cashier varchar(10) NOT NULL,
	                                status varchar(1) NULL DEFAULT ('(0)'),
	                                other varchar(20) NULL
                                 )";
            // As with the other plain CREATE TABLE calls, running this twice on the same file
            // fails on the second call.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 创建SqlForBreakpoint
        /// </summary>
        public void CreateSqlForBreakpoint(SqlLiteHelper sqlite)
        {
            // The composite key (branch_no, pos_id, com_table) allows one breakpoint row per
            // terminal and table. GetPointSql writes plain INSERT statements for this table, so a
            // second statement for the same three values violates the key.
            string sql = @"create table t_sys_cm_breakpoint ( 
                                 branch_no varchar(8) not null,
                                 pos_id varchar(4) not null,
                                 com_table varchar(40) not null,
                                 bk_sheetno varchar(40) null,
                                 bk_date varchar(10) null,
                                 bk_datetime datetime null,
                                 bk_flow decimal(16) null,
                                 constraint PK_T_SYS_CM_BREAKPOINT primary key  (branch_no, pos_id, com_table))";
            // Executed on the SQLite file only; the server is not touched by any Create_ method.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 获取表最大流水
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public long GetMaxFlowID(string tableName, long minFlowId)
        {
            // The query runs against the server. isnull turns the NULL that max() gives for no
            // matching rows into 0, so a table name with no data yields 0 here.
            string sql = "select isnull(max(com_no),0) from t_sys_cm_data where com_table = @tableName";
            SqlParameter[] parameters = { new SqlParameter("@tableName", (object)tableName ?? "") };
            // SIString.TryLong converts whatever GetSingle returns into a long before the
            // comparisons below.
            long ret = SIString.TryLong(DBCommon.db.GetSingle(sql, parameters));
            // Worked cases. minFlowId 500 with a server maximum of 300 returns 300 straight away.
            // minFlowId 100 with maximum 300 goes on to the second query, which looks only above
            // 100 and returns 300. Both at 300: nothing lies above 300, the second query gives 0,
            // and the fallback returns 300.
            if (minFlowId > ret)
            {
                return ret;
            }
            // minFlowId is a long, so it is written into the text as a number; the table name
            // stays a bound parameter.
            sql = string.Format("select isnull(max(com_no),0) from t_sys_cm_data where com_no > {0} and com_table = @tableName", minFlowId);
            // A new parameter array is built because the second query is sent separately from the
            // first.
            parameters = new SqlParameter[] { new SqlParameter("@tableName", (object)tableName ?? "") };
            ret = SIString.TryLong(DBCommon.db.GetSingle(sql, parameters));
            // Zero means no com_no above minFlowId was found, so minFlowId itself is returned as
            // the highest flow number.
            if (ret == 0) ret = minFlowId;
            return ret;
        }

        /// <summary>
        /// 获取最后更新信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public string GetLastModifyTime(string branchNo)
        {
            // Reads the newest modify_date among this branch's price rows on the server. With no
            // rows, max() returns NULL.
            string sql = "select max(modify_date) from t_pc_branch_price a where 1=1 and branch_no = @branchNo";
            SqlParameter[] parameters = { new SqlParameter("@branchNo", (object)branchNo ?? "") };
            // The raw scalar goes through SIString.TryDateTime, which yields a nullable DateTime.
            DateTime? retValue = SIString.TryDateTime(DBCommon.db.GetSingle(sql, parameters));
            // When no date comes back, null is returned. Passing that null on to GetPointSql
            // selects its shorter insert without bk_datetime.
            if (retValue == null) return null;
            // The "s" format gives the sortable pattern yyyy-MM-ddTHH:mm:ss. This text fits inside
            // the single-quoted bk_datetime value that GetPointSql builds.
            return retValue.Value.ToString("s");
        }

        /// <summary>
        /// 获取断点更新语句
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="posId"></param>
        /// <param name="tableName"></param>
        /// <param name="maxFlowId"></param>
        /// <returns></returns>
        public string GetPointSql(string branchNo, string posId, string tableName, long maxFlowId, string lastModifyDate = null)
        {
            // Returns statement text only; the caller decides where and when it runs.
            StringBuilder sql = new StringBuilder();
            // Only the branch price table records a time breakpoint, and only when a date is
            // supplied. Every other table, and a price call without a date, stores just bk_flow.
            if (tableName == "t_pc_branch_price" && lastModifyDate != null)
            {
                sql.Append("insert into t_sys_cm_breakpoint (branch_no,pos_Id,com_table,bk_datetime,bk_flow) ");
                // Values are placed between single quotes exactly as received, while maxFlowId is
                // left unquoted because it is numeric. pos_Id differs in case from the schema's
                // pos_id, but SQLite column names are case-insensitive.
                sql.AppendFormat(@"values ('{0}','{1}','{2}','{3}',{4}) ", branchNo, posId, tableName, lastModifyDate, maxFlowId);
            }
            else
            {
                sql.Append("insert into t_sys_cm_breakpoint (branch_no,pos_Id,com_table,bk_flow) ");
                // Example: branch 0001, terminal 01, table t_bd_item_info and maxFlowId 42 give
                // insert into t_sys_cm_breakpoint (branch_no,pos_Id,com_table,bk_flow) values
                // ('0001','01','t_bd_item_info',42).
                sql.AppendFormat(@"values ('{0}','{1}','{2}',{3}) ", branchNo, posId, tableName, maxFlowId);
            }
            return sql.ToString();
        }

        /// <summary>
        /// 下载POS工作站状态信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_sys_pos_status(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder sql = new StringBuilder();
            // INSERT OR IGNORE leaves any row whose flow_id already exists in SQLite unchanged. A
            // repeated download therefore keeps the first copy rather than refreshing it.
            sql.Append("insert or ignore into t_sys_pos_status(flow_id,branch_no,pos_id,pos_mac,pos_desc,pos_store,host_ip,host_name,oper_date,amount,order_qty,last_time,last_cashier,status,other)");
            // The VALUES list is matched to the column list by position. The SQLiteParameter array
            // below is matched to these placeholders by name, so adding a column means editing all
            // three in step.
            sql.Append(" values (@flow_id,@branch_no,@pos_id,@pos_mac,@pos_desc,@pos_store,@host_ip,@host_name,@oper_date,@amount,@order_qty,@last_time,@last_cashier,@status,@other)");
            StringBuilder condition = new StringBuilder();
            // Server query for every status row of the given branch. The 1=1 lets further AND
            // conditions be appended without changing the clause.
            condition.Append("select * from t_sys_pos_status a where 1=1 and a.branch_no = @branch_no ");
            // Runs before any SQLite work, so a server failure here leaves the local table
            // untouched.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString(), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            // When the result is null or has no rows, nothing is sent to SQLite and the method
            // only releases its references.
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    // Each row gets its own SqlLiteTranParam that shares the same insert text.
                    // Values are taken from the DataRow by column name, and a column missing from
                    // the server result makes the DataRow indexer throw.
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    param.param = new SQLiteParameter[] { 
                          new SQLiteParameter("@flow_id",dr["flow_id"]) ,
                          new SQLiteParameter("@branch_no",dr["branch_no"]) ,
                          new SQLiteParameter("@pos_id",dr["pos_id"]) ,
                          new SQLiteParameter("@pos_mac",dr["pos_mac"]) ,
                          new SQLiteParameter("@pos_desc",dr["pos_desc"]) ,
                          new SQLiteParameter("@pos_store", dr["pos_store"]) ,
                          new SQLiteParameter("@host_ip",dr["host_ip"]) ,
                          new SQLiteParameter("@host_name",dr["host_name"]) ,
                          new SQLiteParameter("@oper_date",dr["oper_date"]) ,
                          new SQLiteParameter("@amount",dr["amount"]) ,
                          new SQLiteParameter("@order_qty",dr["order_qty"]) ,
                          new SQLiteParameter("@last_time",dr["last_time"]) ,
                          new SQLiteParameter("@last_cashier",dr["last_cashier"]) ,
                          new SQLiteParameter("@status",dr["status"]) ,
                          new SQLiteParameter("@other",dr["other"]) };
                    listSqlLiteParam.Add(param);
                }
                // The complete list for this table is handed over in one ExecuteSqlTran call after
                // all rows are wrapped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            // The list is cleared only after ExecuteSqlTran has used it. The DataTable is disposed
            // last, once its rows have been copied into parameters.
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 创建t_sys_operator
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_operator(SqlLiteHelper sqlite)
        {
            // Base operator schema keyed on oper_id. SQLite accepts numeric(p,s) and sized varchar
            // as type names without enforcing precision or length.
            string sql = @"CREATE TABLE t_sys_operator(
	                            oper_id varchar(6) NOT NULL,
	                            oper_name nvarchar(20) NOT NULL,
	                            oper_pw varchar(50) NULL,
	                            oper_status varchar(4) NULL DEFAULT ('0'),
	                            oper_type varchar(4) NULL,
	                            last_time datetime NULL,
	                            output_rate numeric(3, 2) NULL DEFAULT ((1)),
	                            branch_no varchar(8) NULL,
	                            cashier_flag varchar(1) NULL DEFAULT ('0'),
	                            data_grant varchar(1) NULL DEFAULT ('0'),
	                            confirm_pw varchar(10) NULL,
	                            cashier_grant varchar(30) NULL,
	                            limit_discount numeric(3, 2) NULL DEFAULT ((1)),
	                            save_discount numeric(3, 2) NULL DEFAULT ((1)),
	                            contral_center varchar(1) NULL DEFAULT ('0'),
	                            price_grant varchar(10) NULL DEFAULT ('11111'),
	                            cashier_dct_one numeric(16, 4) NULL DEFAULT ((0)),
	                            cashier_dct_all numeric(16, 4) NULL DEFAULT ((0)),
	                            area_no varchar(6) NULL,
	                            discount_rate numeric(4, 2) NULL,
                             CONSTRAINT PK_T_SYS_OPERATOR PRIMARY KEY (oper_id)
                            ) ";
            // With the extended version value the table gains audit_flag. Down_t_sys_operator
            // inserts that column under the same test, so the two methods must run on one instance
            // for the insert to find the column.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                sql = @"CREATE TABLE t_sys_operator(
	                            oper_id varchar(6) NOT NULL,
	                            oper_name nvarchar(20) NOT NULL,
	                            oper_pw varchar(50) NULL,
	                            oper_status varchar(4) NULL DEFAULT ('0'),
	                            oper_type varchar(4) NULL,
	                            last_time datetime NULL,
	                            output_rate numeric(3, 2) NULL DEFAULT ((1)),
	                            branch_no varchar(8) NULL,
	                            cashier_flag varchar(1) NULL DEFAULT ('0'),
	                            data_grant varchar(1) NULL DEFAULT ('0'),
	                            confirm_pw varchar(10) NULL,
	                            cashier_grant varchar(30) NULL,
	                            limit_discount numeric(3, 2) NULL DEFAULT ((1)),
	                            save_discount numeric(3, 2) NULL DEFAULT ((1)),
	                            contral_center varchar(1) NULL DEFAULT ('0'),
	                            price_grant varchar(10) NULL DEFAULT ('11111'),
	                            cashier_dct_one numeric(16, 4) NULL DEFAULT ((0)),
	                            cashier_dct_all numeric(16, 4) NULL DEFAULT ((0)),
	                            area_no varchar(6) NULL,
	                            discount_rate numeric(4, 2) NULL,
                                audit_flag char(1) NULL DEFAULT ('0'),
                             CONSTRAINT PK_T_SYS_OPERATOR PRIMARY KEY (oper_id)
                            ) ";
            }

            // Either schema text is executed here. The only difference between the two versions is
            // the audit_flag column.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 生成营业员信息表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_saleman(SqlLiteHelper sqlite)
        {
            // The key is sale_id alone, so rows from different branches that share a sale_id
            // cannot both be stored. The 0.00 defaults apply only when an insert leaves a rate
            // column out.
            string sql = @"create table t_rm_saleman (
                                                branch_no varchar(8),
                                                sale_id varchar(6),
                                                sale_name nvarchar(20),
                                                sale_status varchar(1),
                                                memo varchar(20),
                                                return_rate numeric(5,4) default(0.00),
                                                sale_duty varchar(4),
                                                sale_duty_rate numeric(5,4) default(0.00),
                                                constraint pk_t_rm_saleman primary key(sale_id) )";
            // Plain CREATE TABLE; a second call on the same file is rejected by SQLite.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_oper_data_grant
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_oper_data_grant(SqlLiteHelper sqlite)
        {
            // Unlike the other Create_ methods this uses IF NOT EXISTS, so calling it on a file
            // that already has the table does nothing instead of failing. The key spans operator,
            // data type and data number together.
            string sql = @"create table if not exists t_sys_oper_data_grant (
                        oper_id varchar(6) NOT NULL,
	                    data_type char(1) NOT NULL,
	                    data_no char(6) NOT NULL,
                        data_grant char(1) NOT NULL,
	                    other varchar(20) NULL,
                        constraint pk_t_bd_item_brand primary key(oper_id,data_type,data_no))";
            // Executed on the SQLite file through the same helper as the other schema calls.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载收银员档
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_sys_operator(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Selects operators whose cashier_flag is '1' and that belong to this branch, to the
            // ALL marker, or have oper_id 1001 whatever their branch. The OR conditions act on one
            // table, so each matching server row is returned once.
            condition.Append("select * from t_sys_operator where 1=1 and (branch_no = @branch_no or branch_no = 'ALL' or oper_id = '1001') and cashier_flag = '1' ");
            StringBuilder sql = new StringBuilder();
            // The column list must match the schema Create_t_sys_operator chose. The extended
            // version appends audit_flag here and in the per-row parameter array.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                sql.Append("insert or ignore into t_sys_operator (oper_id,oper_name,oper_pw,oper_status,oper_type,last_time,output_rate,branch_no,cashier_flag,data_grant,confirm_pw,");
                sql.Append("cashier_grant,limit_discount,save_discount,contral_center,price_grant,cashier_dct_one,cashier_dct_all,area_no,discount_rate,audit_flag) ");
                sql.Append("values (@oper_id,@oper_name,@oper_pw,@oper_status,@oper_type,@last_time,@output_rate,@branch_no,@cashier_flag,@data_grant,@confirm_pw,");
                sql.Append("@cashier_grant,@limit_discount,@save_discount,@contral_center,@price_grant,@cashier_dct_one,@cashier_dct_all,@area_no,@discount_rate,@audit_flag) ");
            }
            else
            {

                sql.Append("insert or ignore into t_sys_operator (oper_id,oper_name,oper_pw,oper_status,oper_type,last_time,output_rate,branch_no,cashier_flag,data_grant,confirm_pw,");
                sql.Append("cashier_grant,limit_discount,save_discount,contral_center,price_grant,cashier_dct_one,cashier_dct_all,area_no,discount_rate) ");
                sql.Append("values (@oper_id,@oper_name,@oper_pw,@oper_status,@oper_type,@last_time,@output_rate,@branch_no,@cashier_flag,@data_grant,@confirm_pw,");
                sql.Append("@cashier_grant,@limit_discount,@save_discount,@contral_center,@price_grant,@cashier_dct_one,@cashier_dct_all,@area_no,@discount_rate) ");
            }
            // A null branch number becomes an empty string, which matches no branch but still lets
            // ALL and 1001 rows through.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString(), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // The version is tested again for each row so the parameter array always
                    // matches the insert text built above. The two arrays differ only by
                    // @audit_flag.
                    if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
                    {
                        param.param = new SQLiteParameter[]{
                       new SQLiteParameter("@oper_id",dr["oper_id"]),
                       new SQLiteParameter("@oper_name",dr["oper_name"]),
                       new SQLiteParameter("@oper_pw",dr["oper_pw"]),
                       new SQLiteParameter("@oper_status",dr["oper_status"]),
                       new SQLiteParameter("@oper_type",dr["oper_type"]),
                       new SQLiteParameter("@last_time",dr["last_time"]),
                       new SQLiteParameter("@output_rate",dr["output_rate"]),
                       new SQLiteParameter("@branch_no",dr["branch_no"]),
                       new SQLiteParameter("@cashier_flag",dr["cashier_flag"]),
                       new SQLiteParameter("@data_grant",dr["data_grant"]),
                       new SQLiteParameter("@confirm_pw",dr["confirm_pw"]),
                       new SQLiteParameter("@cashier_grant",dr["cashier_grant"]),
                       new SQLiteParameter("@limit_discount",dr["limit_discount"]),
                       new SQLiteParameter("@save_discount",dr["save_discount"]),
                       new SQLiteParameter("@contral_center",dr["contral_center"]),
                       new SQLiteParameter("@price_grant",dr["price_grant"]),
                       new SQLiteParameter("@cashier_dct_one",dr["cashier_dct_one"]),
                       new SQLiteParameter("@cashier_dct_all",dr["cashier_dct_all"]),
                       new SQLiteParameter("@area_no",dr["area_no"]),
                       new SQLiteParameter("@discount_rate",dr["discount_rate"]),
                        new SQLiteParameter("@audit_flag",dr["audit_flag"])};
                    }
                    else
                    {
                        param.param = new SQLiteParameter[]{
                       new SQLiteParameter("@oper_id",dr["oper_id"]),
                       new SQLiteParameter("@oper_name",dr["oper_name"]),
                       new SQLiteParameter("@oper_pw",dr["oper_pw"]),
                       new SQLiteParameter("@oper_status",dr["oper_status"]),
                       new SQLiteParameter("@oper_type",dr["oper_type"]),
                       new SQLiteParameter("@last_time",dr["last_time"]),
                       new SQLiteParameter("@output_rate",dr["output_rate"]),
                       new SQLiteParameter("@branch_no",dr["branch_no"]),
                       new SQLiteParameter("@cashier_flag",dr["cashier_flag"]),
                       new SQLiteParameter("@data_grant",dr["data_grant"]),
                       new SQLiteParameter("@confirm_pw",dr["confirm_pw"]),
                       new SQLiteParameter("@cashier_grant",dr["cashier_grant"]),
                       new SQLiteParameter("@limit_discount",dr["limit_discount"]),
                       new SQLiteParameter("@save_discount",dr["save_discount"]),
                       new SQLiteParameter("@contral_center",dr["contral_center"]),
                       new SQLiteParameter("@price_grant",dr["price_grant"]),
                       new SQLiteParameter("@cashier_dct_one",dr["cashier_dct_one"]),
                       new SQLiteParameter("@cashier_dct_all",dr["cashier_dct_all"]),
                       new SQLiteParameter("@area_no",dr["area_no"]),
                       new SQLiteParameter("@discount_rate",dr["discount_rate"])};
                    }
                    // Each wrapped row is collected; nothing is written to SQLite until the loop
                    // ends.
                    listSqlLiteParam.Add(param);
                }
                // Operators whose oper_id already exists locally are skipped by INSERT OR IGNORE,
                // so earlier local values win.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            // Both builders and the list are released once the insert has run. The DataTable
            // holding the server rows is disposed last.
            condition = null;
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 下载营业员信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_rm_saleman(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Both the branch's own staff and ALL staff are fetched. The local key is sale_id
            // only, so when both sets contain the same sale_id the row that comes first in the
            // result is kept and the other is ignored. The query has no ORDER BY, so that order is
            // not fixed.
            condition.Append("select * from t_rm_saleman where 1=1 and (branch_no = @branch_no or branch_no = 'ALL')");
            StringBuilder sql = new StringBuilder();
            // Every schema column is listed, so no local default is applied to these rows.
            sql.Append("insert or ignore into t_rm_saleman (branch_no,sale_id,sale_name,sale_status,memo,return_rate,sale_duty,sale_duty_rate)");
            sql.Append(" values (@branch_no,@sale_id,@sale_name,@sale_status,@memo,@return_rate,@sale_duty,@sale_duty_rate)");
            // The branch number is bound as a parameter. Null is sent as an empty string, which
            // still returns the ALL rows.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString(), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Rate values pass through unchanged. A NULL on the server is stored as NULL,
                    // because a column DEFAULT applies only when the column is left out of the
                    // insert.
                    param.param = new SQLiteParameter[]{
                       new SQLiteParameter("@branch_no",dr["branch_no"]),
                       new SQLiteParameter("@sale_id",dr["sale_id"]),
                       new SQLiteParameter("@sale_name",dr["sale_name"]),
                       new SQLiteParameter("@sale_status",dr["sale_status"]),
                       new SQLiteParameter("@memo",dr["memo"]),
                       new SQLiteParameter("@return_rate",dr["return_rate"]),
                       new SQLiteParameter("@sale_duty",dr["sale_duty"]),
                       new SQLiteParameter("@sale_duty_rate",dr["sale_duty_rate"])
                    };
                    listSqlLiteParam.Add(param);
                }
                // One ExecuteSqlTran call for all staff rows of the branch.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            // Only the insert builder is nulled here; condition stays referenced until the method
            // returns.
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 下载收银员职务
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_sys_oper_data_grant(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // The format string has no placeholder, so branch_no has no effect and every grant row
            // on the server is read.
            condition.AppendFormat("select * from t_sys_oper_data_grant where 1=1", branch_no);
            StringBuilder sql = new StringBuilder();
            // The other column is left out of the insert, so it stays NULL locally.
            sql.Append("insert or ignore into t_sys_oper_data_grant (oper_id,data_type,data_no,data_grant)");
            sql.Append(" values (@oper_id,@data_type,@data_no,@data_grant)");
            // Called without parameters because the query text contains none.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Four values per row, matching the four placeholders. Rows whose three key
                    // columns already exist locally are ignored.
                    param.param = new SQLiteParameter[]{
                       new SQLiteParameter("@oper_id",dr["oper_id"]),
                       new SQLiteParameter("@data_type",dr["data_type"]),
                       new SQLiteParameter("@data_no",dr["data_no"]),
                       new SQLiteParameter("@data_grant",dr["data_grant"])
                    };
                    listSqlLiteParam.Add(param);
                }
                // All grant rows go to SQLite in a single call.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// t_sys_system
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_system(SqlLiteHelper sqlite)
        {
            // One value per sys_var_id; the key stops the same variable from being stored twice.
            string sql = @"create table t_sys_system (
                                        sys_var_id varchar(20),
                                        sys_var_value varchar(40),
                                        constraint pk_t_sys_system primary key(sys_var_id) )";
            // Plain CREATE TABLE, run on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建门店参数表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_branch_option(SqlLiteHelper sqlite)
        {
            // The local table holds the options of a single branch. It has no branch_no column, so
            // var_id alone is the key.
            string sql = @"create table t_sys_branch_option (
                                        var_id varchar(24),
                                        var_value varchar(100),
                                        constraint pk_t_sys_branch_option primary key(var_id) )";
            // Executed once per new file; a second call fails because the table exists.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载POS系统参数
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_sys_system(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder sql = new StringBuilder();
            // A sys_var_id already present locally is kept, and the server value for it is
            // ignored.
            sql.Append("insert or ignore into t_sys_system (sys_var_id,sys_var_value) ");
            sql.Append("values (@sys_var_id,@sys_var_value)");
            StringBuilder condition = new StringBuilder();
            // Rows whose sys_ver_flag is '3' stay on the server. branch_no plays no part in this
            // query, so every branch receives the same set of system values.
            condition.AppendFormat("select sys_var_id,sys_var_value from t_sys_system where 1=1 and sys_ver_flag <> '3'");
            // No parameters are needed because the filter is a literal.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Two values per row, taken by column name from the reduced select list.
                    param.param = new SQLiteParameter[] { 
                          new SQLiteParameter("@sys_var_id",dr["sys_var_id"]) ,
                          new SQLiteParameter("@sys_var_value",dr["sys_var_value"]) };
                    listSqlLiteParam.Add(param);
                }
                // All system variables are written in one call.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            // Builders and list are released, then the server DataTable is disposed.
            condition = null;
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 下载门店参数
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_sys_branch_option(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("insert or ignore into t_sys_branch_option (var_id,var_value) ");
            sql.Append("values (@var_id,@var_value)");
            StringBuilder condition = new StringBuilder();
            // Only the given branch's options are fetched. branch_no is filtered on but not
            // copied, because the local table has no such column.
            condition.Append("select var_id,var_value from t_sys_branch_option where 1=1 and branch_no = @branch_no");
            // A null branch number is sent as an empty string.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString(), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Each option becomes one id/value pair. A var_id already present locally is
                    // kept.
                    param.param = new SQLiteParameter[] { 
                          new SQLiteParameter("@var_id",dr["var_id"]) ,
                          new SQLiteParameter("@var_value",dr["var_value"]) };
                    listSqlLiteParam.Add(param);
                }
                // One call writes every option of the branch.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 创建t_bd_branch_info
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_branch_info(SqlLiteHelper sqlite)
        {
            // Thirty-six columns keyed on branch_no. SQLite accepts the square-bracketed
            // constraint name. Several defaults apply only to columns an insert leaves out, and
            // Down_t_bd_branch_info supplies every column.
            string sql = @"CREATE TABLE t_bd_branch_info(
	                            branch_no varchar(8) NOT NULL,
	                            branch_name varchar(30) NOT NULL,
	                            branch_man varchar(16) NULL,
	                            property varchar(1) NULL,
	                            branch_clsno varchar(6) NULL,
	                            address varchar(40) NULL,
	                            zip varchar(10) NULL,
	                            branch_email varchar(40) NULL,
	                            branch_tel varchar(18) NULL,
	                            branch_fax varchar(18) NULL,
	                            area numeric(10, 2) NULL,
	                            display_flag varchar(1) NOT NULL DEFAULT ('1'),
	                            trade_type varchar(1) NULL DEFAULT ('1'),
	                            account varchar(1) NULL DEFAULT ('0'),
	                            indep_bal varchar(1) NULL DEFAULT ('0'),
	                            dc_no varchar(8) NULL,
	                            com_date_up datetime NULL,
	                            com_date_down datetime NULL,
	                            com_oper_up varchar(6) NULL,
	                            com_oper_down varchar(6) NULL,
	                            pi_limited numeric(18, 2) NULL,
	                            dec_rate numeric(18, 4) NULL DEFAULT ((0)),
	                            price_ratio numeric(18, 4) NULL,
	                            price_option varchar(1) NULL,
	                            vip_flag varchar(1) NULL,
	                            vip_quota numeric(16, 4) NULL,
	                            vip_type varchar(1) NULL DEFAULT ('0'),
	                            acc_flag varchar(1) NULL DEFAULT ('0'),
	                            query_local_flag varchar(1) NULL DEFAULT ('0'),
	                            operator_flag varchar(1) NULL DEFAULT ('0'),
	                            zbtg_flag varchar(1) NULL DEFAULT ('0'),
	                            com_init varchar(1) NULL DEFAULT ('0'),
	                            init_date datetime NULL,
	                            com_grant varchar(1) NULL DEFAULT ('1'),
	                            sysBranch_no varchar(4) NULL,
	                            branch_up varchar(8) NULL,
                             CONSTRAINT [PK_T_BD_BRANCH_INFO] PRIMARY KEY (branch_no)
                            ) ";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 下载门店信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_bd_branch_info(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder sql = new StringBuilder();
            // Lists all thirty-six schema columns across three appends. The VALUES text below must
            // keep the same order, because SQL pairs the two lists by position.
            sql.Append("insert or ignore into t_bd_branch_info(branch_no,branch_name,branch_man,property,branch_clsno,address,zip,branch_email,branch_tel,branch_fax,area,display_flag,");
            sql.Append("trade_type,account,indep_bal,dc_no,com_date_up,com_date_down,com_oper_up,com_oper_down,pi_limited,dec_rate,price_ratio,price_option,vip_flag,vip_quota,vip_type,");
            sql.Append("acc_flag,query_local_flag,operator_flag,zbtg_flag,com_init,init_date,com_grant,sysBranch_no,branch_up) ");
            sql.Append("values (@branch_no,@branch_name,@branch_man,@property,@branch_clsno,@address,@zip,@branch_email,@branch_tel,@branch_fax,@area,@display_flag,");
            sql.Append("@trade_type,@account,@indep_bal,@dc_no,@com_date_up,@com_date_down,@com_oper_up,@com_oper_down,@pi_limited,@dec_rate,@price_ratio,@price_option,@vip_flag,@vip_quota,@vip_type,");
            sql.Append("@acc_flag,@query_local_flag,@operator_flag,@zbtg_flag,@com_init,@init_date,@com_grant,@sysBranch_no,@branch_up) ");
            StringBuilder condition = new StringBuilder();
            // No filter: every branch on the server is copied whatever branch_no is passed.
            // GetAllBranchInfo, by contrast, keeps only four-character numbers.
            condition.Append("select * from t_bd_branch_info a where 1=1 ");
            // The whole branch table is read into memory in one call.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Values are copied raw by column name, so server NULLs stay NULL even where
                    // the local schema declares a default.
                    param.param = new SQLiteParameter[] { 
                          new SQLiteParameter("@branch_no",dr["branch_no"]) ,
                          new SQLiteParameter("@branch_name",dr["branch_name"]) ,
                          new SQLiteParameter("@branch_man",dr["branch_man"]) ,
                          new SQLiteParameter("@property",dr["property"]) ,
                          new SQLiteParameter("@branch_clsno",dr["branch_clsno"]) ,
                          new SQLiteParameter("@address",dr["address"]) ,
                          new SQLiteParameter("@zip",dr["zip"]) ,
                          new SQLiteParameter("@branch_email",dr["branch_email"]) ,
                          new SQLiteParameter("@branch_tel",dr["branch_tel"]) ,
                          new SQLiteParameter("@branch_fax",dr["branch_fax"]) ,
                          new SQLiteParameter("@area",dr["area"]) ,
                          new SQLiteParameter("@display_flag",dr["display_flag"]) ,
                          new SQLiteParameter("@trade_type",dr["trade_type"]) ,
                          new SQLiteParameter("@account",dr["account"]) ,
                          new SQLiteParameter("@indep_bal",dr["indep_bal"]) ,
                          new SQLiteParameter("@dc_no",dr["dc_no"]) ,
                          new SQLiteParameter("@com_date_up",dr["com_date_up"]) ,
                          new SQLiteParameter("@com_date_down",dr["com_date_down"]) ,
                          new SQLiteParameter("@com_oper_up",dr["com_oper_up"]) ,
                          new SQLiteParameter("@com_oper_down",dr["com_oper_down"]) ,
                          new SQLiteParameter("@pi_limited",dr["pi_limited"]) ,
                          new SQLiteParameter("@dec_rate",dr["dec_rate"]) ,
                          new SQLiteParameter("@price_ratio",dr["price_ratio"]) ,
                          new SQLiteParameter("@price_option",dr["price_option"]) ,
                          new SQLiteParameter("@vip_flag",dr["vip_flag"]) ,
                          new SQLiteParameter("@vip_quota",dr["vip_quota"]) ,
                          new SQLiteParameter("@vip_type",dr["vip_type"]) ,
                          new SQLiteParameter("@acc_flag",dr["acc_flag"]) ,
                          new SQLiteParameter("@query_local_flag",dr["query_local_flag"]) ,
                          new SQLiteParameter("@operator_flag",dr["operator_flag"]) ,
                          new SQLiteParameter("@zbtg_flag",dr["zbtg_flag"]) ,
                          new SQLiteParameter("@com_init",dr["com_init"]) ,
                          new SQLiteParameter("@init_date",dr["init_date"]) ,
                          new SQLiteParameter("@com_grant",dr["com_grant"]) ,
                          new SQLiteParameter("@sysBranch_no",dr["sysBranch_no"]) ,
                          new SQLiteParameter("@branch_up",dr["branch_up"]) };
                    // Rows collect in the list; the SQLite write happens once after the loop.
                    listSqlLiteParam.Add(param);
                }
                // A branch_no already present in SQLite is left as it is.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            // Cleanup order here differs from some other methods but releases the same objects:
            // list, DataTable, then builders.
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建t_bd_item_cls
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_cls(SqlLiteHelper sqlite)
        {
            // Keyed on item_clsno. cls_parent holds a parent class number with no foreign key, so
            // classes can be inserted in any order.
            string sql = @"create table t_bd_item_cls(
                                   item_clsno varchar(12),
                                   item_clsname nvarchar(20), 
                                   item_flag varchar(1),
                                   cls_parent varchar(12),
                                   display_flag varchar(1),
                                   return_rate numeric(5,4) default(0.00),
                                   comp_rate numeric(16,4) default(1.00),
                                   constraint pk_t_bd_item_cls primary key(item_clsno)
                                   )";
            // Plain CREATE TABLE; fails if the class table already exists.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_bd_item_brand
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_brand(SqlLiteHelper sqlite)
        {
            // This table has no primary key or unique constraint. INSERT OR IGNORE therefore has
            // nothing to conflict with, and each download adds the full brand list again.
            string sql = @"CREATE TABLE t_bd_item_brand(
	                        item_brand varchar(6) null,
	                        item_brandname nvarchar(50) null,
	                        item_flag varchar(1) null,
	                        brand_parent varchar(6) null,
	                        display_flag varchar(1) null,
	                        return_rate numeric(5, 4) null,
	                        comp_rate numeric(16, 4) null,
	                        trans_flag varchar(1) null
                              ) ";
            // Executed on the SQLite file like the other schema calls.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载商品分类信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_bd_item_cls(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Every item class on the server is read; the branch_no argument is not used in the
            // query.
            condition.Append("select * from t_bd_item_cls a where 1=1 ");
            StringBuilder sql = new StringBuilder();
            // All seven schema columns are filled, so the local 0.00 and 1.00 defaults apply only
            // to server NULLs left out elsewhere, not here.
            sql.Append("insert or ignore into t_bd_item_cls (item_clsno ,item_clsname ,item_flag ,cls_parent ,display_flag ,return_rate ,comp_rate) ");
            sql.Append("values ( @item_clsno ,@item_clsname ,@item_flag ,@cls_parent ,@display_flag ,@return_rate ,@comp_rate )");
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Values are taken by column name and passed through unchanged.
                    param.param = new SQLiteParameter[] { 
                          new SQLiteParameter("@item_clsno",dr["item_clsno"]),
                          new SQLiteParameter("@item_clsname",dr["item_clsname"]),
                          new SQLiteParameter("@item_flag",dr["item_flag"]),
                          new SQLiteParameter("@cls_parent",dr["cls_parent"]),
                          new SQLiteParameter("@display_flag",dr["display_flag"]),
                          new SQLiteParameter("@return_rate",dr["return_rate"]),
                          new SQLiteParameter("@comp_rate",dr["comp_rate"])};
                    listSqlLiteParam.Add(param);
                }
                // Classes whose item_clsno already exists locally are skipped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 下载商品品牌信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_bd_item_brand(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Reads every brand on the server; no filter is applied.
            condition.Append("select * from t_bd_item_brand ");
            StringBuilder sql = new StringBuilder();
            // Only brand code and name are copied; the other six schema columns stay NULL locally.
            sql.Append("insert or ignore into t_bd_item_brand (item_brand ,item_brandname) ");
            sql.Append("values ( @item_brand ,@item_brandname)");
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Two values per row, matching the two placeholders.
                    param.param = new SQLiteParameter[] { 
                       new SQLiteParameter("@item_brand",dr["item_brand"]) ,
                       new SQLiteParameter("@item_brandname",dr["item_brandname"]) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // One call writes all brands. Because the table has no key, repeated calls on the
                // same file store duplicate brand rows.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建t_bd_item_info
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_info(SqlLiteHelper sqlite)
        {
            // Base item schema keyed on item_no. item_subno, price, base_price, combine_sta and
            // status are NOT NULL. An explicit NULL for one of them from Down_t_bd_item_info
            // breaks that constraint, and under INSERT OR IGNORE SQLite skips that item rather
            // than using the default.
            string sql = @"CREATE TABLE t_bd_item_info(
                            item_no varchar(40) NOT NULL,
                            item_subno varchar(30) NOT NULL DEFAULT (0),
                            item_name varchar(60) NULL,
                            item_subname varchar(60) NULL,
                            item_clsno varchar(20),
                            item_brand varchar(20),
                            item_brandname varchar(20) NULL,
                            unit_no varchar(4) NULL,
                            item_size varchar(20) NULL,
                            price numeric(16, 4) NOT NULL DEFAULT (0),
                            base_price numeric(16, 4) NOT NULL DEFAULT (0),
                            sale_price numeric(16, 4) NULL DEFAULT (0),
                            vip_price numeric(16, 4) NULL DEFAULT (0),
                            combine_sta varchar(1) NOT NULL DEFAULT (0),
                            measure_flag varchar(1) NULL,
                            status varchar(1) NOT NULL DEFAULT (1),
                            sale_flag varchar(1) NULL DEFAULT (0),
                            display_flag varchar(1) NULL DEFAULT (1),
                            po_cycle smallint NULL DEFAULT (0),
                            so_cycle smallint NULL DEFAULT (0),
                            automin_flag varchar(1) NULL DEFAULT (1),
                            en_gift varchar(1) NULL DEFAULT (0),
                            change_price varchar(1) NULL DEFAULT (0),
                            en_dis varchar(1) NULL DEFAULT (0),
                            branch_price varchar(1) NULL DEFAULT (0),
                            item_com varchar(1) NULL DEFAULT (0),
                            purchase_tax numeric(4, 2) NULL DEFAULT (0.17),
                            sale_tax numeric(4, 2) NULL DEFAULT (0.17),
                            purchase_spec numeric(8, 2) NULL DEFAULT (1),
                            shipment_spec numeric(8, 2) NULL DEFAULT (1),
                            item_supcust varchar(60) NULL,
                            main_supcust varchar(8) NULL DEFAULT (0),
                            item_sup_flag varchar(1) NULL,
                            sup_rate numeric(16, 4) NULL,
                            item_stock varchar(1) NULL DEFAULT (0),
                            build_date datetime NULL,
                            abc varchar(1),
                            item_rem varchar(10) NULL,
                            sale_min_price numeric(16, 4) NULL DEFAULT (0),
                            vip_acc_flag varchar(1) NULL,
                            vip_acc_num numeric(16, 4) NULL,
                            dpfm_type varchar(1) NULL DEFAULT (0),
                            return_rate numeric(16, 4) NULL,
                            scheme_price numeric(16, 4) NULL DEFAULT (0),
                            vip_price2 numeric(16, 4) NULL,
                            vip_price3 numeric(16, 4) NULL,
                            vip_price4 numeric(16, 4) NULL,
                            vip_price5 numeric(16, 4) NULL,
                            valid_days numeric(16, 4) NULL,
                            product_area varchar(18) NULL,
                            memo varchar(200) NULL,
                            base_price1 numeric(16, 4) NULL,
                            base_price2 numeric(16, 4) NULL,
                            base_price3 numeric(16, 4) NULL,
                            base_price4 numeric(16, 4) NULL,
                            base_price5 numeric(16, 4) NULL,
                            base_price6 numeric(16, 4) NULL,
                            base_price7 numeric(16, 4) NULL,
                            base_price8 numeric(16, 4) NULL,
                            base_sn_flag varchar(1) NULL DEFAULT (0),
                            stock_type varchar(40) NULL,                            
                            CONSTRAINT PK_T_BD_ITEM_INFO PRIMARY KEY (item_no)
                            ) ";
            // The extended version adds not_sale_days and pro_code1 to pro_code6 after stock_type.
            // The key and all base columns stay the same.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                sql = @"CREATE TABLE t_bd_item_info(
                            item_no varchar(40) NOT NULL,
                            item_subno varchar(30) NOT NULL DEFAULT (0),
                            item_name varchar(60) NULL,
                            item_subname varchar(60) NULL,
                            item_clsno varchar(20),
                            item_brand varchar(20),
                            item_brandname varchar(20) NULL,
                            unit_no varchar(4) NULL,
                            item_size varchar(20) NULL,
                            price numeric(16, 4) NOT NULL DEFAULT (0),
                            base_price numeric(16, 4) NOT NULL DEFAULT (0),
                            sale_price numeric(16, 4) NULL DEFAULT (0),
                            vip_price numeric(16, 4) NULL DEFAULT (0),
                            combine_sta varchar(1) NOT NULL DEFAULT (0),
                            measure_flag varchar(1) NULL,
                            status varchar(1) NOT NULL DEFAULT (1),
                            sale_flag varchar(1) NULL DEFAULT (0),
                            display_flag varchar(1) NULL DEFAULT (1),
                            po_cycle smallint NULL DEFAULT (0),
                            so_cycle smallint NULL DEFAULT (0),
                            automin_flag varchar(1) NULL DEFAULT (1),
                            en_gift varchar(1) NULL DEFAULT (0),
                            change_price varchar(1) NULL DEFAULT (0),
                            en_dis varchar(1) NULL DEFAULT (0),
                            branch_price varchar(1) NULL DEFAULT (0),
                            item_com varchar(1) NULL DEFAULT (0),
                            purchase_tax numeric(4, 2) NULL DEFAULT (0.17),
                            sale_tax numeric(4, 2) NULL DEFAULT (0.17),
                            purchase_spec numeric(8, 2) NULL DEFAULT (1),
                            shipment_spec numeric(8, 2) NULL DEFAULT (1),
                            item_supcust varchar(60) NULL,
                            main_supcust varchar(8) NULL DEFAULT (0),
                            item_sup_flag varchar(1) NULL,
                            sup_rate numeric(16, 4) NULL,
                            item_stock varchar(1) NULL DEFAULT (0),
                            build_date datetime NULL,
                            abc varchar(1),
                            item_rem varchar(10) NULL,
                            sale_min_price numeric(16, 4) NULL DEFAULT (0),
                            vip_acc_flag varchar(1) NULL,
                            vip_acc_num numeric(16, 4) NULL,
                            dpfm_type varchar(1) NULL DEFAULT (0),
                            return_rate numeric(16, 4) NULL,
                            scheme_price numeric(16, 4) NULL DEFAULT (0),
                            vip_price2 numeric(16, 4) NULL,
                            vip_price3 numeric(16, 4) NULL,
                            vip_price4 numeric(16, 4) NULL,
                            vip_price5 numeric(16, 4) NULL,
                            valid_days numeric(16, 4) NULL,
                            product_area varchar(18) NULL,
                            memo varchar(200) NULL,
                            base_price1 numeric(16, 4) NULL,
                            base_price2 numeric(16, 4) NULL,
                            base_price3 numeric(16, 4) NULL,
                            base_price4 numeric(16, 4) NULL,
                            base_price5 numeric(16, 4) NULL,
                            base_price6 numeric(16, 4) NULL,
                            base_price7 numeric(16, 4) NULL,
                            base_price8 numeric(16, 4) NULL,
                            base_sn_flag varchar(1) NULL DEFAULT (0),
                            stock_type varchar(40) NULL,
                            not_sale_days smallint null,
                            pro_code1 varchar(6) NULL,
                            pro_code2 varchar(6) NULL,
                            pro_code3 varchar(6) NULL,
                            pro_code4 varchar(6) NULL,
                            pro_code5 varchar(6) NULL,
                            pro_code6 varchar(6) NULL,
                            CONSTRAINT PK_T_BD_ITEM_INFO PRIMARY KEY (item_no)
                            ) ";
            }



            // Whichever schema text was chosen is executed here.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_bd_item_update_flow
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_update_flow(SqlLiteHelper sqlite)
        {
            // flow_no is an autoincrement key, so SQLite numbers the rows itself. No other column
            // is unique.
            string sql = @"CREATE TABLE t_bd_item_update_flow(
	                                    flow_no integer primary key autoincrement,
	                                    old_itemno varchar(40) NULL,
	                                    new_itemno varchar(40) NULL,
	                                    item_name varchar(60) NULL,
	                                    oper_date datetime NULL,
	                                    oper_id varchar(6) NULL,
	                                    flag varchar(1) NOT NULL DEFAULT ('1'),
	                                    type varchar(1) NOT NULL DEFAULT ('1'),
	                                    memo varchar(20) NULL )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载商品更名档
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_bd_item_update_flow(SqlLiteHelper sqlite, string branch_no)
        {
            // Here sql holds the server query and condition holds the SQLite insert, the reverse
            // of the naming in most methods. Only rows with com_flag '1' are read.
            string sql = @"select * from t_bd_item_update_flow where com_flag='1' ";
            StringBuilder condition = new StringBuilder();
            // flow_no is not copied, so SQLite assigns fresh numbers. Since nothing else is
            // unique, INSERT OR IGNORE never skips a row, and each call appends the selected rows
            // again.
            condition.Append("insert or ignore into t_bd_item_update_flow (old_itemno,new_itemno,item_name,oper_date,oper_id,flag,type,memo) ");
            condition.Append(" values(@old_itemno,@new_itemno,@item_name,@oper_date,@oper_id,@flag,@type,@memo)");
            // No parameters; the filter is a literal, and branch_no is not used.
            DataTable dtTable = DBCommon.db.GetData(sql);
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    // Eight values per row, taken by column name.
                    param.param = new SQLiteParameter[] { 
                      new SQLiteParameter("@old_itemno",dr["old_itemno"]) ,
                      new SQLiteParameter("@new_itemno",dr["new_itemno"]) ,
                      new SQLiteParameter("@item_name",dr["item_name"]) ,
                      new SQLiteParameter("@oper_date",dr["oper_date"]) ,
                      new SQLiteParameter("@oper_id",dr["oper_id"]) ,
                      new SQLiteParameter("@flag",dr["flag"]) ,
                      new SQLiteParameter("@type",dr["type"]) ,
                      new SQLiteParameter("@memo",dr["memo"]) };
                    listSqlLiteParam.Add(param);
                }
                // All selected rename rows are written in one call.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            condition = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 下载商品信息
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_bd_item_info(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            condition.Append("select * from t_bd_item_info a where 1=1 ");
            StringBuilder sql = new StringBuilder();
            // The extended column list adds pro_code1 to pro_code6 but not not_sale_days, so that
            // column stays NULL locally even in the extended schema.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                sql.Append("insert or ignore into t_bd_item_info (item_no,item_subno,item_name,item_subname,item_clsno,item_brand,item_brandname,unit_no,item_size,price,base_price,sale_price,");
                sql.Append("vip_price,combine_sta,measure_flag,status,sale_flag,display_flag,po_cycle,so_cycle,automin_flag,en_gift,change_price,en_dis,branch_price,item_com,");
                sql.Append("purchase_tax,sale_tax,purchase_spec,shipment_spec,item_supcust,main_supcust,item_sup_flag,sup_rate,item_stock,build_date,abc,item_rem,sale_min_price,");
                sql.Append("vip_acc_flag,vip_acc_num,dpfm_type,return_rate,scheme_price,vip_price2,vip_price3,vip_price4,vip_price5,valid_days,");
                sql.Append("product_area,memo,base_price1,base_price2,base_price3,base_price4,base_price5,base_price6,base_price7,base_price8,base_sn_flag,stock_type,");
                sql.Append("pro_code1,pro_code2,pro_code3,pro_code4,pro_code5,pro_code6 )");
                sql.Append(" values(@item_no,@item_subno,@item_name,@item_subname,@item_clsno,@item_brand,@item_brandname,@unit_no,@item_size,@price,@base_price,@sale_price,");
                sql.Append("@vip_price,@combine_sta,@measure_flag,@status,@sale_flag,@display_flag,@po_cycle,@so_cycle,@automin_flag,@en_gift,@change_price,@en_dis,@branch_price,@item_com,");
                sql.Append("@purchase_tax,@sale_tax,@purchase_spec,@shipment_spec,@item_supcust,@main_supcust,@item_sup_flag,@sup_rate,@item_stock,@build_date,@abc,@item_rem,@sale_min_price,");
                sql.Append("@vip_acc_flag,@vip_acc_num,@dpfm_type,@return_rate,@scheme_price,@vip_price2,@vip_price3,@vip_price4,@vip_price5,@valid_days,");
                sql.Append("@product_area,@memo,@base_price1,@base_price2,@base_price3,@base_price4,@base_price5,@base_price6,@base_price7,@base_price8,@base_sn_flag,@stock_type,");
                sql.Append("@pro_code1,@pro_code2,@pro_code3,@pro_code4,@pro_code5,@pro_code6 )");
            }
            else
            {
                sql.Append("insert or ignore into t_bd_item_info (item_no,item_subno,item_name,item_subname,item_clsno,item_brand,item_brandname,unit_no,item_size,price,base_price,sale_price,");
                sql.Append("vip_price,combine_sta,measure_flag,status,sale_flag,display_flag,po_cycle,so_cycle,automin_flag,en_gift,change_price,en_dis,branch_price,item_com,");
                sql.Append("purchase_tax,sale_tax,purchase_spec,shipment_spec,item_supcust,main_supcust,item_sup_flag,sup_rate,item_stock,build_date,abc,item_rem,sale_min_price,");
                sql.Append("vip_acc_flag,vip_acc_num,dpfm_type,return_rate,scheme_price,vip_price2,vip_price3,vip_price4,vip_price5,valid_days,");
                sql.Append("product_area,memo,base_price1,base_price2,base_price3,base_price4,base_price5,base_price6,base_price7,base_price8,base_sn_flag,stock_type )");
                sql.Append(" values(@item_no,@item_subno,@item_name,@item_subname,@item_clsno,@item_brand,@item_brandname,@unit_no,@item_size,@price,@base_price,@sale_price,");
                sql.Append("@vip_price,@combine_sta,@measure_flag,@status,@sale_flag,@display_flag,@po_cycle,@so_cycle,@automin_flag,@en_gift,@change_price,@en_dis,@branch_price,@item_com,");
                sql.Append("@purchase_tax,@sale_tax,@purchase_spec,@shipment_spec,@item_supcust,@main_supcust,@item_sup_flag,@sup_rate,@item_stock,@build_date,@abc,@item_rem,@sale_min_price,");
                sql.Append("@vip_acc_flag,@vip_acc_num,@dpfm_type,@return_rate,@scheme_price,@vip_price2,@vip_price3,@vip_price4,@vip_price5,@valid_days,");
                sql.Append("@product_area,@memo,@base_price1,@base_price2,@base_price3,@base_price4,@base_price5,@base_price6,@base_price7,@base_price8,@base_sn_flag,@stock_type )");
            }


            // Counts all server items once. The number of pages is fixed from this count, and
            // TryInt falls back to 0 when the scalar cannot be converted.
            int count = SIString.TryInt(DBCommon.db.GetSingle("select count(*) from t_bd_item_info"), 0);
            // Each server read fetches at most this many rows, which keeps the whole item table
            // from being loaded into one DataTable.
            int pageSize = 100000;
            int i = 0;
            // Ceiling division. 250000 items give two full pages plus a remainder, so page is 3.
            // Exactly 200000 gives 2. Zero items give 0, the loop never runs, and the final flush
            // finds an empty list.
            int page = (count % pageSize == 0) ? (count / pageSize) : ((count / pageSize) + 1);
            // The inner query numbers rows by item_no, so each page reads a fixed slice of that
            // order. {0} is the starting row number and {1} the page size; both are integers
            // produced in this method.
            string sql2 = "SELECT top {1} item.* FROM (SELECT ROW_NUMBER() OVER(ORDER BY item_no) AS id,* FROM t_bd_item_info) AS item WHERE item.id>={0}";
            DataTable dtTable = null;
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            for (; i < page; i++)
            {
                // Page i starts at row number i*100000. For example, the third pass (i=2) asks for
                // the next 100000 rows numbered from 200000 upward.
                dtTable = DBCommon.db.GetData(string.Format(sql2, i * pageSize, pageSize));
                if (dtTable != null && dtTable.Rows.Count > 0)
                {
                    SqlLiteTranParam param = null;
                    // Rows from all pages feed the same list, so a batch can span a page boundary.
                    foreach (DataRow dr in dtTable.Rows)
                    {
                        param = new SqlLiteTranParam();
                        param.sql = sql.ToString();
                        // The per-row version test keeps the parameter array in line with the
                        // insert text chosen before the loop.
                        if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
                        {
                            // Only valid_days is passed through SIString.TryDec; every other value
                            // is copied raw. stock_type is listed last here while the insert lists
                            // it earlier, which does no harm because parameters bind by name.
                            param.param = new SQLiteParameter[] { 
                              new SQLiteParameter("@item_no",dr["item_no"]) ,
                              new SQLiteParameter("@item_subno",dr["item_subno"])  ,
                              new SQLiteParameter("@item_name",dr["item_name"])  ,
                              new SQLiteParameter("@item_subname",dr["item_subname"])  ,
                              new SQLiteParameter("@item_clsno",dr["item_clsno"])  ,
                              new SQLiteParameter("@item_brand",dr["item_brand"])  ,
                              new SQLiteParameter("@item_brandname",dr["item_brandname"])  ,
                              new SQLiteParameter("@unit_no",dr["unit_no"])  ,
                              new SQLiteParameter("@item_size",dr["item_size"])  ,
                              new SQLiteParameter("@price",dr["price"]) ,
                              new SQLiteParameter("@base_price",dr["base_price"])  ,
                              new SQLiteParameter("@sale_price",dr["sale_price"]) ,
                              new SQLiteParameter("@vip_price",dr["vip_price"]) ,
                              new SQLiteParameter("@combine_sta",dr["combine_sta"]) ,
                              new SQLiteParameter("@measure_flag",dr["measure_flag"]) ,
                              new SQLiteParameter("@status",dr["status"]) ,
                              new SQLiteParameter("@sale_flag",dr["sale_flag"]) ,
                              new SQLiteParameter("@display_flag",dr["display_flag"]) ,
                              new SQLiteParameter("@po_cycle",dr["po_cycle"]) ,
                              new SQLiteParameter("@so_cycle",dr["so_cycle"]) ,
                              new SQLiteParameter("@automin_flag",dr["automin_flag"]) ,
                              new SQLiteParameter("@en_gift",dr["en_gift"]) ,
                              new SQLiteParameter("@change_price",dr["change_price"]) ,
                              new SQLiteParameter("@en_dis",dr["en_dis"]) ,
                              new SQLiteParameter("@branch_price",dr["branch_price"]) ,
                              new SQLiteParameter("@item_com",dr["item_com"]) ,
                              new SQLiteParameter("@purchase_tax",dr["purchase_tax"]) ,
                              new SQLiteParameter("@sale_tax",dr["sale_tax"]) ,
                              new SQLiteParameter("@purchase_spec",dr["purchase_spec"]) ,
                              new SQLiteParameter("@shipment_spec",dr["shipment_spec"]) ,
                              new SQLiteParameter("@item_supcust",dr["item_supcust"]) ,
                              new SQLiteParameter("@main_supcust",dr["main_supcust"]) ,
                              new SQLiteParameter("@item_sup_flag",dr["item_sup_flag"]) ,
                              new SQLiteParameter("@sup_rate",dr["sup_rate"]) ,
                              new SQLiteParameter("@item_stock",dr["item_stock"]) ,
                              new SQLiteParameter("@build_date",dr["build_date"]) ,
                              new SQLiteParameter("@abc",dr["abc"]) ,
                              new SQLiteParameter("@item_rem",dr["item_rem"]) ,
                              new SQLiteParameter("@sale_min_price",dr["sale_min_price"]) ,
                              new SQLiteParameter("@vip_acc_flag",dr["vip_acc_flag"]) ,
                              new SQLiteParameter("@vip_acc_num",dr["vip_acc_num"]) ,
                              new SQLiteParameter("@dpfm_type",dr["dpfm_type"]) ,
                              new SQLiteParameter("@return_rate",dr["return_rate"]) ,
                              new SQLiteParameter("@scheme_price",dr["scheme_price"]) ,
                              new SQLiteParameter("@vip_price2",dr["vip_price2"]) ,
                              new SQLiteParameter("@vip_price3",dr["vip_price3"]) ,
                              new SQLiteParameter("@vip_price4",dr["vip_price4"]) ,
                              new SQLiteParameter("@vip_price5",dr["vip_price5"]) ,
                              new SQLiteParameter("@valid_days",SIString.TryDec(dr["valid_days"])) ,
                              new SQLiteParameter("@product_area",dr["product_area"]) ,
                              new SQLiteParameter("@memo",dr["memo"]) ,
                              new SQLiteParameter("@base_price1",dr["base_price1"]) ,
                              new SQLiteParameter("@base_price2",dr["base_price2"]) ,
                              new SQLiteParameter("@base_price3",dr["base_price3"]) ,
                              new SQLiteParameter("@base_price4",dr["base_price4"]) ,
                              new SQLiteParameter("@base_price5",dr["base_price5"]) ,
                              new SQLiteParameter("@base_price6",dr["base_price6"]) ,
                              new SQLiteParameter("@base_price7",dr["base_price7"]) ,
                              new SQLiteParameter("@base_price8",dr["base_price8"]) ,
                              new SQLiteParameter("@base_sn_flag",dr["base_sn_flag"]) ,
                              new SQLiteParameter("@pro_code1",dr["pro_code1"]) ,
                              new SQLiteParameter("@pro_code2",dr["pro_code2"]) ,
                              new SQLiteParameter("@pro_code3",dr["pro_code3"]) ,
                              new SQLiteParameter("@pro_code4",dr["pro_code4"]) ,
                              new SQLiteParameter("@pro_code5",dr["pro_code5"]) ,
                              new SQLiteParameter("@pro_code6",dr["pro_code6"]) ,
                              new SQLiteParameter("@stock_type",dr["stock_type"])
                            };
                        }
                        else
                        {
                            // Same values as the extended array without the six pro_code entries.
                            param.param = new SQLiteParameter[] { 
                              new SQLiteParameter("@item_no",dr["item_no"]) ,
                              new SQLiteParameter("@item_subno",dr["item_subno"])  ,
                              new SQLiteParameter("@item_name",dr["item_name"])  ,
                              new SQLiteParameter("@item_subname",dr["item_subname"])  ,
                              new SQLiteParameter("@item_clsno",dr["item_clsno"])  ,
                              new SQLiteParameter("@item_brand",dr["item_brand"])  ,
                              new SQLiteParameter("@item_brandname",dr["item_brandname"])  ,
                              new SQLiteParameter("@unit_no",dr["unit_no"])  ,
                              new SQLiteParameter("@item_size",dr["item_size"])  ,
                              new SQLiteParameter("@price",dr["price"]) ,
                              new SQLiteParameter("@base_price",dr["base_price"])  ,
                              new SQLiteParameter("@sale_price",dr["sale_price"]) ,
                              new SQLiteParameter("@vip_price",dr["vip_price"]) ,
                              new SQLiteParameter("@combine_sta",dr["combine_sta"]) ,
                              new SQLiteParameter("@measure_flag",dr["measure_flag"]) ,
                              new SQLiteParameter("@status",dr["status"]) ,
                              new SQLiteParameter("@sale_flag",dr["sale_flag"]) ,
                              new SQLiteParameter("@display_flag",dr["display_flag"]) ,
                              new SQLiteParameter("@po_cycle",dr["po_cycle"]) ,
                              new SQLiteParameter("@so_cycle",dr["so_cycle"]) ,
                              new SQLiteParameter("@automin_flag",dr["automin_flag"]) ,
                              new SQLiteParameter("@en_gift",dr["en_gift"]) ,
                              new SQLiteParameter("@change_price",dr["change_price"]) ,
                              new SQLiteParameter("@en_dis",dr["en_dis"]) ,
                              new SQLiteParameter("@branch_price",dr["branch_price"]) ,
                              new SQLiteParameter("@item_com",dr["item_com"]) ,
                              new SQLiteParameter("@purchase_tax",dr["purchase_tax"]) ,
                              new SQLiteParameter("@sale_tax",dr["sale_tax"]) ,
                              new SQLiteParameter("@purchase_spec",dr["purchase_spec"]) ,
                              new SQLiteParameter("@shipment_spec",dr["shipment_spec"]) ,
                              new SQLiteParameter("@item_supcust",dr["item_supcust"]) ,
                              new SQLiteParameter("@main_supcust",dr["main_supcust"]) ,
                              new SQLiteParameter("@item_sup_flag",dr["item_sup_flag"]) ,
                              new SQLiteParameter("@sup_rate",dr["sup_rate"]) ,
                              new SQLiteParameter("@item_stock",dr["item_stock"]) ,
                              new SQLiteParameter("@build_date",dr["build_date"]) ,
                              new SQLiteParameter("@abc",dr["abc"]) ,
                              new SQLiteParameter("@item_rem",dr["item_rem"]) ,
                              new SQLiteParameter("@sale_min_price",dr["sale_min_price"]) ,
                              new SQLiteParameter("@vip_acc_flag",dr["vip_acc_flag"]) ,
                              new SQLiteParameter("@vip_acc_num",dr["vip_acc_num"]) ,
                              new SQLiteParameter("@dpfm_type",dr["dpfm_type"]) ,
                              new SQLiteParameter("@return_rate",dr["return_rate"]) ,
                              new SQLiteParameter("@scheme_price",dr["scheme_price"]) ,
                              new SQLiteParameter("@vip_price2",dr["vip_price2"]) ,
                              new SQLiteParameter("@vip_price3",dr["vip_price3"]) ,
                              new SQLiteParameter("@vip_price4",dr["vip_price4"]) ,
                              new SQLiteParameter("@vip_price5",dr["vip_price5"]) ,
                              new SQLiteParameter("@valid_days",SIString.TryDec(dr["valid_days"])) ,
                              new SQLiteParameter("@product_area",dr["product_area"]) ,
                              new SQLiteParameter("@memo",dr["memo"]) ,
                              new SQLiteParameter("@base_price1",dr["base_price1"]) ,
                              new SQLiteParameter("@base_price2",dr["base_price2"]) ,
                              new SQLiteParameter("@base_price3",dr["base_price3"]) ,
                              new SQLiteParameter("@base_price4",dr["base_price4"]) ,
                              new SQLiteParameter("@base_price5",dr["base_price5"]) ,
                              new SQLiteParameter("@base_price6",dr["base_price6"]) ,
                              new SQLiteParameter("@base_price7",dr["base_price7"]) ,
                              new SQLiteParameter("@base_price8",dr["base_price8"]) ,
                              new SQLiteParameter("@base_sn_flag",dr["base_sn_flag"]) ,
                              new SQLiteParameter("@stock_type",dr["stock_type"])
                            };

                        }
                        listSqlLiteParam.Add(param);

                        //执行事物 五万条记录为一个事物，防止、事物太大导致太多内存占用
                        if (listSqlLiteParam.Count >= (5 * 10000))
                        {
                            // Example: 120000 items fill the list at 50000 and again at 100000.
                            // Each time the list is sent and replaced by a new one, and the last
                            // 20000 go through the call after the loop.
                            sqlite.ExecuteSqlTran(listSqlLiteParam);
                            listSqlLiteParam = new List<SqlLiteTranParam>();
                        }
                    }
                }
            }
            //执行剩余条数
            if (listSqlLiteParam.Count > 0)
            {
                // Sends the remainder. This also covers totals under 50000, where no batch was
                // sent inside the loop.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            //释放
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;

        }

        /// <summary>
        /// 生成t_pc_branch_price
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_pc_branch_price(SqlLiteHelper sqlite)
        {
            // Keyed on branch and item, so one item can carry a price per branch. The numeric
            // defaults apply only to columns an insert leaves out.
            string sql = @"create table t_pc_branch_price (
                                        branch_no  varchar(8),
                                        item_no    varchar(40),
                                        price      numeric(16,4) default(0),
                                        base_price numeric(16,4) default(0),
                                        sale_price numeric(16,4) default(0),
                                        vip_price  numeric(16,4) default(0),
                                        scheme_price numeric(16,4) default(0),
                                        vip_price2  numeric(16,4) default(0),
                                        vip_price3  numeric(16,4) default(0),
                                        vip_price4  numeric(16,4) default(0),
                                        vip_price5  numeric(16,4) default(0),
                                        price_list  varchar(20),
                                        sale_flag   varchar(1),
                                        constraint pk_t_pc_branch_price primary key(branch_no,item_no) )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载门店商品基准价格
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="branch_no"></param>
        public void Down_t_pc_branch_price(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Only the given branch's prices are selected. The text also serves as the source of
            // the count query below.
            condition.Append("select * from t_pc_branch_price a where 1=1 and branch_no = @branch_no ");
            StringBuilder sql = new StringBuilder();
            // All thirteen schema columns are listed, so server NULLs stay NULL rather than
            // becoming 0.
            sql.Append("insert or ignore into t_pc_branch_price (branch_no,item_no,price,base_price,sale_price,vip_price,scheme_price,vip_price2,vip_price3,vip_price4,vip_price5,price_list,sale_flag) ");
            sql.Append("values (@branch_no,@item_no,@price,@base_price,@sale_price,@vip_price,@scheme_price,@vip_price2,@vip_price3,@vip_price4,@vip_price5,@price_list,@sale_flag)");

            // The count query is made by replacing * with count(*) in the select above, giving
            // select count(*) from t_pc_branch_price a where 1=1 and branch_no = @branch_no. Any
            // other asterisk added to that text would be replaced too.
            int count = SIString.TryInt(DBCommon.db.GetSingle(condition.ToString().Replace("*", "count(*)"), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") }), 0);
            int pageSize = 100000;
            int i = 0;
            // Same ceiling division as the item download. For example, 150000 branch prices make 2
            // pages.
            int page = (count % pageSize == 0) ? (count / pageSize) : ((count / pageSize) + 1);
            // Row numbers run over this branch's prices only, because the branch filter sits
            // inside the numbered subquery. The order by branch_no,item_no keeps the pages stable.
            string sql2 = "SELECT top {1} pc.* FROM (SELECT ROW_NUMBER() OVER(ORDER BY branch_no,item_no) AS id,* FROM t_pc_branch_price where 1=1 and branch_no=@branch_no) AS pc WHERE pc.id>={0}";
            DataTable dtTable = null;
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            for (; i < page; i++)
            {
                // The branch parameter is bound again for every page query.
                dtTable = DBCommon.db.GetData(string.Format(sql2, i * pageSize, pageSize), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
                if (dtTable != null && dtTable.Rows.Count > 0)
                {
                    SqlLiteTranParam param = null;
                    foreach (DataRow dr in dtTable.Rows)
                    {
                        param = new SqlLiteTranParam();
                        param.sql = sql.ToString();
                        // Thirteen values per row, copied raw by column name.
                        param.param = new SQLiteParameter[] { 
                       new SQLiteParameter("@branch_no",dr["branch_no"]) ,
                       new SQLiteParameter("@item_no",dr["item_no"]) ,
                       new SQLiteParameter("@price",dr["price"]) ,
                       new SQLiteParameter("@base_price",dr["base_price"]) ,
                       new SQLiteParameter("@sale_price",dr["sale_price"]) ,
                       new SQLiteParameter("@vip_price",dr["vip_price"]) ,
                       new SQLiteParameter("@scheme_price",dr["scheme_price"]) ,
                       new SQLiteParameter("@vip_price2",dr["vip_price2"]) ,
                       new SQLiteParameter("@vip_price3",dr["vip_price3"]) ,
                       new SQLiteParameter("@vip_price4",dr["vip_price4"]) ,
                       new SQLiteParameter("@vip_price5",dr["vip_price5"]) ,
                       new SQLiteParameter("@price_list",dr["price_list"]) ,
                       new SQLiteParameter("@sale_flag",dr["sale_flag"]) 
                    };
                        listSqlLiteParam.Add(param);

                        //执行事物 五万条记录为一个事物，防止、事物太大导致太多内存占用
                        if (listSqlLiteParam.Count >= (5 * 10000))
                        {
                            // Same 50000-row batching as the item download. For example, 60000
                            // prices make one call inside the loop and one with 10000 after it.
                            sqlite.ExecuteSqlTran(listSqlLiteParam);
                            listSqlLiteParam = new List<SqlLiteTranParam>();
                        }
                    }
                }
            }
            //执行剩余条数
            if (listSqlLiteParam.Count > 0)
            {
                // Flushes what is left after the last page, or the whole set when there were fewer
                // than 50000 rows.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            //释放
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建t_bd_item_barcode
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_barcode(SqlLiteHelper sqlite)
        {
            // The composite key lets one item carry several barcodes, while inserting the same
            // item and barcode pair twice is ignored.
            string sql = @"create table t_bd_item_barcode(
                                        item_no      varchar(40),
                                        item_barcode varchar(40),
                                        constraint pk_t_bd_item_barcode primary key(item_no,item_barcode) )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载商品条码档
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_bd_item_barcode(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // Every barcode is read into a single DataTable. Unlike the item and price downloads
            // there is no paging, and all rows go to SQLite in one call.
            condition.Append("select a.item_no, a.item_barcode from t_bd_item_barcode a where 1=1 ");
            StringBuilder sql = new StringBuilder();
            // No space separates the closing parenthesis from values; SQLite parses the statement
            // either way.
            sql.Append("insert or ignore into t_bd_item_barcode (item_no, item_barcode)");
            sql.Append("values (@item_no, @item_barcode)");
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    param.param = new SQLiteParameter[] { 
                       new SQLiteParameter("@item_no",dr["item_no"]) ,
                       new SQLiteParameter("@item_barcode",dr["item_barcode"]) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Pairs already present locally are skipped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建t_bd_item_combsplit
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_item_combsplit(SqlLiteHelper sqlite)
        {
            // Keyed on bundle and component, so each component appears once per bundle.
            string sql = @"create table t_bd_item_combsplit (
                                 comb_item_no varchar(40),
                                 item_no varchar(40),
                                 item_qty numeric(16,4),
        			             relation_px varchar(1),
                                 constraint pk_t_bd_item_combsplit primary key(comb_item_no,item_no) )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载商品捆绑档
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_bd_item_combsplit(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // Every bundle row on the server is read; there is no branch filter.
            condition.Append("select * from t_bd_item_combsplit a where 1=1 ");
            StringBuilder sql = new StringBuilder();
            sql.Append("insert or ignore into t_bd_item_combsplit (comb_item_no,item_no,item_qty,relation_px) ");
            sql.Append("values (@comb_item_no,@item_no,@item_qty,@relation_px)");
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Four values per row. item_qty is copied without conversion.
                    param.param = new SQLiteParameter[] { 
                       new SQLiteParameter("@comb_item_no",dr["comb_item_no"]) ,
                       new SQLiteParameter("@item_no",dr["item_no"]) ,
                       new SQLiteParameter("@item_qty",dr["item_qty"]) ,
                       new SQLiteParameter("@relation_px",dr["relation_px"]) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Existing bundle and component pairs are left unchanged.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建购物满赠活动总表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_plan_rule(SqlLiteHelper sqlite)
        {
            // Keyed on rule_no plus range_flag. Down_t_rm_plan_master copies these two columns for
            // each plan, which ties a plan to one rule row.
            string sql = @"create table t_rm_plan_rule(
                                rule_no varchar(2) NOT NULL,
	                            range_flag varchar(1) NOT NULL,
	                            rule_describe varchar(200) NOT NULL,
	                            rule_condition varchar(100) NULL,
	                            rule_result varchar(100) NOT NULL,
	                            plu_flag varchar(1) NOT NULL,
                                constraint PK_T_RM_PLAN_RULE primary key(rule_no,range_flag)
                                )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 创建促销活动主表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_plan_master(SqlLiteHelper sqlite)
        {
            // Most columns are NOT NULL. Down_t_rm_plan_master feeds them through SIString
            // conversions with fallbacks, leaving only confirm_date and stop_date able to carry
            // NULL.
            string sql = @"create table t_rm_plan_master(
                                plan_no varchar(20) NOT NULL,
                                plan_name varchar(50) NOT NULL,
                                plan_memo varchar(200) NOT NULL,
                                begin_date datetime NOT NULL,
                                end_date datetime NOT NULL,
                                week varchar(7) NOT NULL,
                                vip_type varchar(6) NULL,
                                oper_date datetime NOT NULL,
                                oper_man varchar(6) NULL,
                                confirm_date datetime NULL,
                                confirm_man varchar(6) NULL,
                                stop_date datetime NULL,
                                stop_man varchar(6) NULL,
                                approve_flag varchar(1) NOT NULL,
                                rule_no varchar(2) NOT NULL,
                                range_flag varchar(1) NOT NULL,
                                constraint PK_T_RM_PLAN_MASTER primary key(plan_no)
                                )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 创建促销活动明细表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_plan_detail(SqlLiteHelper sqlite)
        {
            // Keyed on plan, row and rule parameter, so one plan row can hold several parameter
            // values.
            string sql = @"create table t_rm_plan_detail(
                                plan_no varchar(20) NOT NULL,
                                row_id numeric(14, 0) NOT NULL,
                                rule_para varchar(10) NOT NULL,
                                rule_val varchar(50) NULL,
                                constraint PK_T_RM_PLAN_MASTER primary key(plan_no,row_id,rule_para)
                                )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 下载促销活动总表数据
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_plan_master(SqlLiteHelper sqlite, string branch_no)
        {
            //下载门店最新修改选择的活动
            string needPlanNo = "select top 1 plan_no from t_rm_plan_master order by oper_date desc ";
            // Finds the plan with the latest oper_date across the whole server table, not only
            // this branch's plans.
            object planNo = DBCommon.db.GetSingle(needPlanNo);
            // With no plans at all the id becomes an empty string, so @plan_no still has a value
            // and the OR test simply matches nothing extra.
            if (planNo == null || planNo == DBNull.Value) planNo = "";

            StringBuilder condition = new StringBuilder();
            StringBuilder likenBranch = new StringBuilder();
            condition.AppendFormat("select * from t_rm_plan_master ");
            // A plan is copied when three things hold. It is approved or is the latest-edited plan
            // found above. getdate() has not passed the value dbo.fn_get_time returns for its
            // end_date. t_rm_plan_branch links it to this branch. An unapproved latest plan is
            // therefore still downloaded if it is linked and not expired.
            likenBranch.Append(" where 1=1 and (approve_flag = '1' or plan_no=@plan_no) and getdate()<=dbo.fn_get_time(end_date,1) and plan_no in (select plan_no from t_rm_plan_branch where branch_no =@branch_no) ");
            SqlParameter[] parameters = {
                                            new SqlParameter("@plan_no", planNo.ToString()),
                                            new SqlParameter("@branch_no", (object)branch_no ?? "")
                                        };
            // The two parts of the query are joined here and both parameters are bound.
            DataTable dtTable = DBCommon.db.GetData(condition.ToString() + likenBranch.ToString(), parameters);
            StringBuilder sql = new StringBuilder();
            sql.Append(@" INSERT OR IGNORE INTO t_rm_plan_master(plan_no,plan_name,plan_memo,begin_date,end_date,week,vip_type,oper_date,oper_man,confirm_date,confirm_man,stop_date,stop_man,approve_flag,rule_no,range_flag)
                                     VALUES (@plan_no,@plan_name,@plan_memo,@begin_date,@end_date,@week,@vip_type,@oper_date,@oper_man,@confirm_date,@confirm_man,@stop_date,@stop_man,@approve_flag,@rule_no,@range_flag)");

            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Text columns are trimmed after SIString.TryStr. begin_date, end_date and
                    // oper_date pass DateTime.Now as the TryDateTime fallback. confirm_date and
                    // stop_date keep DBNull, so an unconfirmed or unstopped plan stays NULL
                    // locally.
                    param.param = new SQLiteParameter[] { 
                           new SQLiteParameter("@plan_no",SIString.TryStr(dr["plan_no"]).Trim()) ,
                           new SQLiteParameter("@plan_name",SIString.TryStr(dr["plan_name"]).Trim()) ,
                           new SQLiteParameter("@plan_memo",SIString.TryStr(dr["plan_memo"]).Trim()) ,
                           new SQLiteParameter("@begin_date",SIString.TryDateTime(dr["begin_date"],DateTime.Now)) , 
                           new SQLiteParameter("@end_date",SIString.TryDateTime(dr["end_date"],DateTime.Now)) , 
                           new SQLiteParameter("@week",SIString.TryStr(dr["week"]).Trim()) , 
                           new SQLiteParameter("@vip_type",SIString.TryStr(dr["vip_type"]).Trim()) , 
                           new SQLiteParameter("@oper_date",SIString.TryDateTime(dr["oper_date"],DateTime.Now)) ,
                           new SQLiteParameter("@oper_man",SIString.TryStr(dr["oper_man"]).Trim()) , 
                           new SQLiteParameter("@confirm_date",dr["confirm_date"] == DBNull.Value ? (object)DBNull.Value : SIString.TryDateTime(dr["confirm_date"],DateTime.Now)) , 
                           new SQLiteParameter("@confirm_man",SIString.TryStr(dr["confirm_man"]).Trim()) , 
                           new SQLiteParameter("@stop_date",dr["stop_date"] == DBNull.Value ? (object)DBNull.Value : SIString.TryDateTime(dr["stop_date"],DateTime.Now)) , 
                           new SQLiteParameter("@stop_man",SIString.TryStr(dr["stop_man"]).Trim()) , 
                           new SQLiteParameter("@approve_flag",SIString.TryStr(dr["approve_flag"]).Trim()) , 
                           new SQLiteParameter("@rule_no",SIString.TryStr(dr["rule_no"]).Trim()) , 
                           new SQLiteParameter("@range_flag",SIString.TryStr(dr["range_flag"]).Trim()) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Plans whose plan_no already exists locally are skipped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
        }

        /// <summary>
        /// 下载促销活动明细表数据
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_plan_detail(SqlLiteHelper sqlite, string branch_no)
        {
            //下载门店最新修改选择的活动
            string needPlanNo = "select top 1 plan_no from t_rm_plan_master order by oper_date desc ";
            // Uses the same latest-plan lookup as Down_t_rm_plan_master, so detail rows are chosen
            // by the same rules as master rows.
            object planNo = DBCommon.db.GetSingle(needPlanNo);
            // An empty string keeps the parameter bound when no plan exists.
            if (planNo == null || planNo == DBNull.Value) planNo = "";

            StringBuilder condition = new StringBuilder();
            // This WHERE text repeats the master filter and is embedded in the query built next as
            // a subquery on t_rm_plan_master.
            condition.Append(" where 1=1 and (approve_flag = '1' or plan_no=@plan_no) and getdate()<=dbo.fn_get_time(end_date,1) and plan_no in (select plan_no from t_rm_plan_branch where branch_no =@branch_no) ");
            StringBuilder likenBranch = new StringBuilder();
            //剔除stop_flag的时段 
            likenBranch.AppendFormat("select * from t_rm_plan_detail where plan_no in (select plan_no from t_rm_plan_master {0}) and stop_flag = '0'", condition.ToString());
            SqlParameter[] parameters = {
                                            new SqlParameter("@plan_no", planNo.ToString()),
                                            new SqlParameter("@branch_no", (object)branch_no ?? "")
                                        };
            // Both parameters are referenced only inside the nested subquery. The outer query
            // itself adds just the stop_flag test.
            DataTable dtTable = DBCommon.db.GetData(likenBranch.ToString(), parameters);
            StringBuilder sql = new StringBuilder();
            sql.Append(" INSERT OR IGNORE INTO t_rm_plan_detail(plan_no,row_id,rule_para,rule_val) VALUES (@plan_no,@row_id,@rule_para,@rule_val) ");

            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // row_id is converted with SIString.TryInt; the other values are trimmed text.
                    // Rows that repeat plan, row and parameter are ignored by the key.
                    param.param = new SQLiteParameter[] { 
                           new SQLiteParameter("@plan_no",SIString.TryStr(dr["plan_no"]).Trim()) , 
                           new SQLiteParameter("@row_id",SIString.TryInt(dr["row_id"])) ,
                           new SQLiteParameter("@rule_para",SIString.TryStr(dr["rule_para"]).Trim()) , 
                           new SQLiteParameter("@rule_val",SIString.TryStr(dr["rule_val"]).Trim()) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // All detail rows for the selected plans are written in one call.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
        }

        /// <summary>
        /// 下载促销规则表
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_plan_rule(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // Every rule is read with no branch or plan filter. Plans refer to rules through
            // rule_no and range_flag.
            condition.AppendFormat(" select * from t_rm_plan_rule ");
            DataTable dtTable = DBCommon.db.GetData(condition.ToString());
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(" INSERT OR IGNORE INTO t_rm_plan_rule(rule_no,range_flag,rule_describe,rule_condition,rule_result,plu_flag) VALUES (@rule_no,@range_flag,@rule_describe,@rule_condition,@rule_result,@plu_flag) ");
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();

            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = sql.ToString();
                    // Each value is trimmed after SIString.TryStr, which also feeds the NOT NULL
                    // rule columns.
                    param.param = new SQLiteParameter[] {
                          new SQLiteParameter("@rule_no",SIString.TryStr(dr["rule_no"]).Trim()),
                          new SQLiteParameter("@range_flag",SIString.TryStr(dr["range_flag"]).Trim()) ,
                          new SQLiteParameter("@rule_describe",SIString.TryStr(dr["rule_describe"]).Trim()) , 
                          new SQLiteParameter("@rule_condition",SIString.TryStr(dr["rule_condition"]).Trim()) , 
                          new SQLiteParameter("@rule_result",SIString.TryStr(dr["rule_result"]).Trim()) , 
                          new SQLiteParameter("@plu_flag",SIString.TryStr(dr["plu_flag"]).Trim()) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Rules whose rule_no and range_flag already exist locally are skipped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
            condition = null;
            sql = null;
        }

        /// <summary>
        /// 创建主付款方法信息
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_bd_payment_info(SqlLiteHelper sqlite)
        {
            // Keyed on pay_way plus pay_flag, so one payment way can have a row for each flag
            // value.
            string sql = @"CREATE TABLE t_bd_payment_info(
	                                pay_way varchar(3) NOT NULL,
	                                pay_flag varchar(1) NOT NULL DEFAULT ('0'),
	                                pay_name varchar(20) NOT NULL,
	                                rate numeric(10, 4) NULL DEFAULT ((1)),
	                                default_amt numeric(16, 4) NULL DEFAULT ((0)),
	                                acc_flag varchar(1) NULL,
	                                jf_flag varchar(1) NULL,
	                                pay_memo varchar(30) NULL,
                                 CONSTRAINT PK_T_BD_PAYMENT_INFO PRIMARY KEY (pay_way,pay_flag)
                                ) ";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 下载付款方式
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_bd_payment_info(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // In this method condition holds the SQLite insert and sql holds the server query.
            condition.Append("insert or ignore into t_bd_payment_info (pay_way,pay_flag,pay_name,rate,default_amt,acc_flag,jf_flag,pay_memo) ");
            condition.Append(" values (@pay_way,@pay_flag,@pay_name,@rate,@default_amt,@acc_flag,@jf_flag,@pay_memo) ");
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from t_bd_payment_info where 1=1 ");
            // Every payment method on the server is read.
            DataTable dtTable = DBCommon.db.GetData(sql.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    // Eight values per row, copied raw by column name.
                    param.param = new SQLiteParameter[] { 
                         new SQLiteParameter("@pay_way",dr["pay_way"]) ,
                         new SQLiteParameter("@pay_flag",dr["pay_flag"]) ,
                         new SQLiteParameter("@pay_name",dr["pay_name"]) ,
                         new SQLiteParameter("@rate",dr["rate"]) ,
                         new SQLiteParameter("@default_amt",dr["default_amt"]) ,
                         new SQLiteParameter("@acc_flag",dr["acc_flag"]) ,
                         new SQLiteParameter("@jf_flag",dr["jf_flag"]) ,
                         new SQLiteParameter("@pay_memo",dr["pay_memo"]) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Existing pay_way and pay_flag pairs are kept as they are.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 创建t_bd_base_code
        /// </summary>
        public void Create_t_bd_base_code(SqlLiteHelper sqlite)
        {
            // Keyed on type_no plus code_id, so code ids repeat across types.
            string sql = @"create table t_bd_base_code (
                                type_no	varchar(2),
                                code_id	varchar(4),
                                code_name varchar(30),
                                english_name varchar(30),
                                code_type varchar(20),
                                memo varchar(255),
                                constraint pk_t_bd_base_code primary key(type_no,code_id) )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql.ToString());
        }

        /// <summary>
        /// 更新基本代码
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_bd_base_code(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // As with payment info, condition is the insert and sql is the server query.
            condition.Append("insert or ignore into t_bd_base_code (type_no,code_id,code_name,english_name,code_type,memo) ");
            condition.Append("values (@type_no,@code_id,@code_name,@english_name,@code_type,@memo)");
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from t_bd_base_code where 1=1 ");
            // The full base code table is read.
            DataTable dtTable = DBCommon.db.GetData(sql.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    param.param = new SQLiteParameter[] { 
                         new SQLiteParameter("@type_no",dr["type_no"]) ,
                         new SQLiteParameter("@code_id",dr["code_id"]) ,
                         new SQLiteParameter("@code_name",dr["code_name"]) ,
                         new SQLiteParameter("@english_name",dr["english_name"]) ,
                         new SQLiteParameter("@code_type",dr["code_type"]) ,
                         new SQLiteParameter("@memo",dr["memo"]) 
                    };
                    listSqlLiteParam.Add(param);
                }
                // Codes whose type_no and code_id already exist locally are skipped.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            condition = null;
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 创建t_rm_vip_type
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_vip_type(SqlLiteHelper sqlite)
        {
            // No primary key. INSERT OR IGNORE in Down_t_rm_vip_type has no constraint to trigger,
            // so every run adds all member types again.
            string sql = @"create table t_rm_vip_type (
                                type_id              varchar(2)           null,
                                type_name            varchar(30)          null,
                                sale_way             varchar(1)           null,
                                discount             numeric(5,4)         null,
                                oper_id              varchar(6)           null,
                                oper_date            datetime             null,
                                acc_flag             varchar(1)           null,
                                acc_amt              numeric(16,4)        null,
                                sale_amt             numeric(16,4)        null,
                                limit_times          numeric(16)          null,
                                card_type            varchar(40)          null,
                                ic_type              varchar(40)          null,
                                saving_flag          varchar(1)           null,
                                memo                 varchar(60)          null,
                                price_type           integer              null,
                                item_flag            varchar(1)           null,
                                update_acc           numeric(16,4)        null,
                                update_amt           numeric(16,4)        null
                  )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_rm_vip_discount
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_vip_discount(SqlLiteHelper sqlite)
        {
            // Three columns with no key; rows are only ever appended.
            string sql = @"create table t_rm_vip_discount (
                                vip_type varchar(2),
                                acc_num  numeric(6),
                                acc_disc numeric(3,2)
                 )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_rm_vip_info
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_vip_info(SqlLiteHelper sqlite)
        {
            // Base member schema with no key. change_amt defaults to 0 because the downloads never
            // supply it.
            string sql = @"create table t_rm_vip_info (
                                card_id              varchar(20)          null,
                                card_no              varchar(20)          null,
                                card_type            varchar(2)           null,
                                vip_name             nvarchar(20)           null,
                                vip_sex              varchar(2)           null,
                                vip_tel              varchar(20)          null,
                                mobile               varchar(20)          null,
                                vip_email            varchar(30)          null,
                                social_id            varchar(18)          null,
                                bth_flag             varchar(1)           null,
                                birthday             datetime             null,
                                vip_add              varchar(80)          null,
                                vip_zip              varchar(10)          null,
                                vip_tax              numeric(12,2)        null,
                                vip_start_date       datetime             null,
                                vip_end_date         datetime             null,
                                sav_start_date       datetime             null,
                                sav_end_date         datetime             null,
                                use_num              int                  null,
                                save_amt             numeric(12,2)        null,
                                residual_amt         varchar(40)          null,
                                consum_amt           numeric(12,2)        null,
                                consum_count         int                  null,
                                card_status          varchar(1)           null,
                                now_acc_num          numeric(10,2)        null,
                                acc_num              numeric(10,2)        null,
                                dec_num              numeric(10,2)        null,
                                branch_no            varchar(6)           null,
                                oper_date            datetime             null,
                                pass                 varchar(40)          null,
                                father_card          varchar(20)          null,
                                item_amt             numeric(12,2)        null,
                                source_card_id       varchar(20)          null,
                                marriage             varchar(20)          null,
                                duty                 varchar(20)          null,
                                degree               varchar(20)          null,
                                vip_credentials      varchar(1)           null,
                                vip_work             varchar(1)           null,
                                vip_intent           varchar(1)           null,
                                photo                varchar(128)         null,
                                picture_type         varchar(4)           null,
                                vip_add1             varchar(128)         null,
                                memo                 varchar(60)          null,
                                vip_add2             varchar(128)         null,
                                vip_spec_date1       datetime             null,
                                vip_spec_date2       datetime             null,
                                vip_spec_date3       datetime             null,
                                oper_id              varchar(6)           null,
                                modify_date          datetime             null,
                                com_flag             varchar(1)           null,
	                            homeplace            varchar(20)          NULL,
	                            reg_place            varchar(20)          NULL,
	                            live_place            varchar(20)         NULL,
	                            company varchar(40) NULL,
                                favor varchar(50) NULL,
                                change_amt numeric(16,4) default(0)
                                )";
            // The extended version appends sale_id. Down_t_rm_vip_info inserts that column under
            // the same version test.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                sql = @"create table t_rm_vip_info (
                                card_id              varchar(20)          null,
                                card_no              varchar(20)          null,
                                card_type            varchar(2)           null,
                                vip_name             nvarchar(20)           null,
                                vip_sex              varchar(2)           null,
                                vip_tel              varchar(20)          null,
                                mobile               varchar(20)          null,
                                vip_email            varchar(30)          null,
                                social_id            varchar(18)          null,
                                bth_flag             varchar(1)           null,
                                birthday             datetime             null,
                                vip_add              varchar(80)          null,
                                vip_zip              varchar(10)          null,
                                vip_tax              numeric(12,2)        null,
                                vip_start_date       datetime             null,
                                vip_end_date         datetime             null,
                                sav_start_date       datetime             null,
                                sav_end_date         datetime             null,
                                use_num              int                  null,
                                save_amt             numeric(12,2)        null,
                                residual_amt         varchar(40)          null,
                                consum_amt           numeric(12,2)        null,
                                consum_count         int                  null,
                                card_status          varchar(1)           null,
                                now_acc_num          numeric(10,2)        null,
                                acc_num              numeric(10,2)        null,
                                dec_num              numeric(10,2)        null,
                                branch_no            varchar(6)           null,
                                oper_date            datetime             null,
                                pass                 varchar(40)          null,
                                father_card          varchar(20)          null,
                                item_amt             numeric(12,2)        null,
                                source_card_id       varchar(20)          null,
                                marriage             varchar(20)          null,
                                duty                 varchar(20)          null,
                                degree               varchar(20)          null,
                                vip_credentials      varchar(1)           null,
                                vip_work             varchar(1)           null,
                                vip_intent           varchar(1)           null,
                                photo                varchar(128)         null,
                                picture_type         varchar(4)           null,
                                vip_add1             varchar(128)         null,
                                memo                 varchar(60)          null,
                                vip_add2             varchar(128)         null,
                                vip_spec_date1       datetime             null,
                                vip_spec_date2       datetime             null,
                                vip_spec_date3       datetime             null,
                                oper_id              varchar(6)           null,
                                modify_date          datetime             null,
                                com_flag             varchar(1)           null,
	                            homeplace            varchar(20)          NULL,
	                            reg_place            varchar(20)          NULL,
	                            live_place            varchar(20)         NULL,
	                            company varchar(40) NULL,
                                favor varchar(50) NULL,
                                change_amt numeric(16,4) default(0),
                                sale_id varchar(6) null
                                )";
            }

            // Whichever schema text was chosen is executed here.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 下载会员类型资料
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_vip_type(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // Eighteen columns in three appends. The VALUES list must follow the same order.
            condition.Append("insert or ignore into t_rm_vip_type (");
            condition.Append("type_id,type_name,sale_way,discount,oper_id,oper_date,acc_flag,acc_amt,sale_amt,limit_times,");
            condition.Append("card_type,ic_type,saving_flag,memo,price_type,item_flag,update_acc,update_amt)");
            condition.Append("values (@type_id,@type_name,@sale_way,@discount,@oper_id,@oper_date,@acc_flag,@acc_amt,@sale_amt,@limit_times,");
            condition.Append("@card_type,@ic_type,@saving_flag,@memo,@price_type,@item_flag,@update_acc,@update_amt)");
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from t_rm_vip_type where 1=1 ");
            // Every member type on the server is read.
            DataTable dtTable = DBCommon.db.GetData(sql.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    // Values are copied raw by column name.
                    param.param = new SQLiteParameter[] { 
                  new SQLiteParameter("@type_id",dr["type_id"]) ,
                  new SQLiteParameter("@type_name",dr["type_name"]) ,
                  new SQLiteParameter("@sale_way",dr["sale_way"]) ,
                  new SQLiteParameter("@discount",dr["discount"]) ,
                  new SQLiteParameter("@oper_id",dr["oper_id"]) ,
                  new SQLiteParameter("@oper_date",dr["oper_date"]) ,
                  new SQLiteParameter("@acc_flag",dr["acc_flag"]) ,
                  new SQLiteParameter("@acc_amt",dr["acc_amt"]) ,
                  new SQLiteParameter("@sale_amt",dr["sale_amt"]) ,
                  new SQLiteParameter("@limit_times",dr["limit_times"]) ,
                  new SQLiteParameter("@card_type",dr["card_type"]) ,
                  new SQLiteParameter("@ic_type",dr["ic_type"]) ,
                  new SQLiteParameter("@saving_flag",dr["saving_flag"]) ,
                  new SQLiteParameter("@memo",dr["memo"]) ,
                  new SQLiteParameter("@price_type",dr["price_type"]) ,
                  new SQLiteParameter("@item_flag",dr["item_flag"]) ,
                  new SQLiteParameter("@update_acc",dr["update_acc"]) ,
                  new SQLiteParameter("@update_amt",dr["update_amt"]) };
                    listSqlLiteParam.Add(param);
                }
                // All types are written in one call. Because the table has no key, a second call
                // duplicates them.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            condition = null;
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }


        /// <summary>
        /// 下载会员类型折扣
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_vip_discount(SqlLiteHelper sqlite)
        {
            StringBuilder condition = new StringBuilder();
            // Plain INSERT without OR IGNORE. The table has no key either, so every call appends
            // all discount rows.
            condition.Append("insert into t_rm_vip_discount (vip_type,acc_num,acc_disc) ");
            condition.Append("values (@vip_type,@acc_num,@acc_disc)");
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from t_rm_vip_discount where 1=1 ");
            // Every discount row on the server is read.
            DataTable dtTable = DBCommon.db.GetData(sql.ToString());
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    param.param = new SQLiteParameter[] { 
                 new SQLiteParameter("@vip_type",dr["vip_type"]) ,
                 new SQLiteParameter("@acc_num",dr["acc_num"]) ,
                 new SQLiteParameter("@acc_disc",dr["acc_disc"])  };
                    listSqlLiteParam.Add(param);
                }
                // One call writes all discount rows.
                sqlite.ExecuteSqlTran(listSqlLiteParam);
            }
            condition = null;
            sql = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }
        /// <summary>
        /// 获取是否会员店铺标志
        /// </summary>
        /// <param name="branchNo"></param>
        public static string GetIsVipOnly(string branchNo)
        {
            // The CASE turns both NULL and empty isviponly into '0'. len(branch_no)=4 limits the
            // lookup to four-character branch numbers. The method is static because it uses no
            // instance state.
            string sql = " select (case when isnull(isviponly,'0')='' then '0' else isnull(isviponly,'0') end) from t_bd_branch_info where branch_no = @branchNo and len(branch_no) = 4 ";
            SqlParameter[] parameters ={ 
                                           new SqlParameter("@branchNo",SqlDbType.VarChar) 
                                       };
            // The value is set after the parameter is created with an explicit VarChar type.
            parameters[0].Value = branchNo;
            // "0" is the fallback passed to TryStr for a missing result, and the text is trimmed.
            // Example: a branch flagged '1' returns "1", and a branch with a NULL flag returns
            // "0".
            return SIString.TryStr(DBCommon.db.GetSingle(sql, parameters), "0").Trim();
        }

        /// <summary>
        /// 下载会员信息资料
        /// </summary>
        /// <param name="sqlite"></param>
        public void Down_t_rm_vip_info(SqlLiteHelper sqlite, string branch_no)
        {
            StringBuilder condition = new StringBuilder();
            // Neither column list includes father_card, item_amt, source_card_id, marriage, duty,
            // degree, photo, modify_date, com_flag or change_amt. Those columns stay NULL, except
            // change_amt, which takes its default 0.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                condition.Append("insert or ignore into t_rm_vip_info (card_id,card_no,card_type,vip_name,vip_sex,vip_tel,mobile,vip_email,social_id,bth_flag,birthday, ");
                condition.Append("vip_add,vip_zip,vip_tax,vip_start_date,vip_end_date,sav_start_date,sav_end_date,use_num,save_amt,residual_amt,consum_amt,consum_count,");
                condition.Append("card_status,now_acc_num,acc_num,dec_num,branch_no,oper_date,pass,homeplace,reg_place,live_place,company,favor,memo,sale_id)");
                condition.Append(" values (@card_id,@card_no,@card_type,@vip_name,@vip_sex,@vip_tel,@mobile,@vip_email,@social_id,@bth_flag,@birthday, ");
                condition.Append("@vip_add,@vip_zip,@vip_tax,@vip_start_date,@vip_end_date,@sav_start_date,@sav_end_date,@use_num,@save_amt,@residual_amt,@consum_amt,@consum_count,");
                condition.Append("@card_status,@now_acc_num,@acc_num,@dec_num,@branch_no,@oper_date,@pass,@homeplace,@reg_place,@live_place,@company,@favor,@memo,@sale_id)");
            }
            else
            {
                condition.Append("insert or ignore into t_rm_vip_info (card_id,card_no,card_type,vip_name,vip_sex,vip_tel,mobile,vip_email,social_id,bth_flag,birthday, ");
                condition.Append("vip_add,vip_zip,vip_tax,vip_start_date,vip_end_date,sav_start_date,sav_end_date,use_num,save_amt,residual_amt,consum_amt,consum_count,");
                condition.Append("card_status,now_acc_num,acc_num,dec_num,branch_no,oper_date,pass,homeplace,reg_place,live_place,company,favor,memo)");
                condition.Append(" values (@card_id,@card_no,@card_type,@vip_name,@vip_sex,@vip_tel,@mobile,@vip_email,@social_id,@bth_flag,@birthday, ");
                condition.Append("@vip_add,@vip_zip,@vip_tax,@vip_start_date,@vip_end_date,@sav_start_date,@sav_end_date,@use_num,@save_amt,@residual_amt,@consum_amt,@consum_count,");
                condition.Append("@card_status,@now_acc_num,@acc_num,@dec_num,@branch_no,@oper_date,@pass,@homeplace,@reg_place,@live_place,@company,@favor,@memo)");
            }

            StringBuilder sql = new StringBuilder();
            // WITH(NOLOCK) is a SQL Server table hint that reads the member table without waiting
            // on writers' locks. The left join keeps members whose branch_no matches no branch,
            // and for those rows c.isviponly is NULL.
            sql.AppendFormat("select t_rm_vip_info.* from t_rm_vip_info WITH(NOLOCK)  left join t_bd_branch_info c on t_rm_vip_info.branch_no = c.branch_no where 1=1 ");
            // The branch's flag is read before the filter is chosen.
            string isViponly = GetIsVipOnly(branch_no);
            // Branch 0000 receives every member with no extra filter.
            if (branch_no != "0000")
            {
                // Flag "0": members of branches flagged '1' are left out, and members with no
                // matching branch are kept because isnull maps their NULL to '0'. Any other flag:
                // only this branch's own members. Example: branch 0003 flagged 1 gets members with
                // branch_no 0003, while branch 0004 flagged 0 gets everyone except 0003's members.
                if (isViponly == "0")
                    sql.Append(" and isnull(c.isviponly,'0')<>'1' ");
                else
                    sql.Append(" and c.isviponly='1' and t_rm_vip_info.branch_no=@branch_no ");
            }
            // @branch_no is always bound, even when the chosen filter does not reference it.
            DataTable dtTable = DBCommon.db.GetData(sql.ToString(), new SqlParameter[] { new SqlParameter("@branch_no", (object)branch_no ?? "") });
            List<SqlLiteTranParam> listSqlLiteParam = new List<SqlLiteTranParam>();
            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                SqlLiteTranParam param = null;
                foreach (DataRow dr in dtTable.Rows)
                {
                    param = new SqlLiteTranParam();
                    param.sql = condition.ToString();
                    // The per-row version test matches the parameter array to the insert text. The
                    // extended array adds @sale_id.
                    if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
                    {
                        param.param = new SQLiteParameter[] { 
                      new SQLiteParameter("@card_id",dr["card_id"]) ,
                      new SQLiteParameter("@card_no",dr["card_no"]) ,
                      new SQLiteParameter("@card_type",dr["card_type"]) ,
                      new SQLiteParameter("@vip_name",dr["vip_name"]) ,
                      new SQLiteParameter("@vip_sex",dr["vip_sex"]) ,
                      new SQLiteParameter("@vip_tel",dr["vip_tel"]) ,
                      new SQLiteParameter("@mobile",dr["mobile"]) ,
                      new SQLiteParameter("@vip_email",dr["vip_email"]) ,
                      new SQLiteParameter("@social_id",dr["social_id"]) ,
                      new SQLiteParameter("@bth_flag",dr["bth_flag"]) ,
                      new SQLiteParameter("@birthday",dr["birthday"]) ,
                      new SQLiteParameter("@vip_add",dr["vip_add"]) ,
                      new SQLiteParameter("@vip_zip",dr["vip_zip"]) ,
                      new SQLiteParameter("@vip_tax",dr["vip_tax"]) ,
                      new SQLiteParameter("@vip_start_date",dr["vip_start_date"]) ,
                      new SQLiteParameter("@vip_end_date",dr["vip_end_date"]) ,
                      new SQLiteParameter("@sav_start_date",dr["sav_start_date"]) ,
                      new SQLiteParameter("@sav_end_date",dr["sav_end_date"]) ,
                      new SQLiteParameter("@use_num",dr["use_num"]) ,
                      new SQLiteParameter("@save_amt",dr["save_amt"]) ,
                      new SQLiteParameter("@residual_amt",dr["residual_amt"]) ,
                      new SQLiteParameter("@consum_amt",dr["consum_amt"]) ,
                      new SQLiteParameter("@consum_count",dr["consum_count"]) ,
                      new SQLiteParameter("@card_status",dr["card_status"]) ,
                      new SQLiteParameter("@now_acc_num",dr["now_acc_num"]) ,
                      new SQLiteParameter("@acc_num",dr["acc_num"]) ,
                      new SQLiteParameter("@dec_num",dr["dec_num"]) ,
                      new SQLiteParameter("@branch_no",dr["branch_no"]) ,
                      new SQLiteParameter("@oper_date",dr["oper_date"]) ,
                      new SQLiteParameter("@pass",dr["pass"]) ,
                      new SQLiteParameter("@homeplace",dr["homeplace"]) ,
                      new SQLiteParameter("@reg_place",dr["reg_place"]) ,
                      new SQLiteParameter("@live_place",dr["live_place"]) ,
                      new SQLiteParameter("@company",dr["company"]) ,
                      new SQLiteParameter("@favor",dr["favor"]) ,
                      new SQLiteParameter("@memo",dr["memo"]) ,
                      new SQLiteParameter("@sale_id",dr["sale_id"]) };
                    }
                    else
                    {
                        param.param = new SQLiteParameter[] { 
                      new SQLiteParameter("@card_id",dr["card_id"]) ,
                      new SQLiteParameter("@card_no",dr["card_no"]) ,
                      new SQLiteParameter("@card_type",dr["card_type"]) ,
                      new SQLiteParameter("@vip_name",dr["vip_name"]) ,
                      new SQLiteParameter("@vip_sex",dr["vip_sex"]) ,
                      new SQLiteParameter("@vip_tel",dr["vip_tel"]) ,
                      new SQLiteParameter("@mobile",dr["mobile"]) ,
                      new SQLiteParameter("@vip_email",dr["vip_email"]) ,
                      new SQLiteParameter("@social_id",dr["social_id"]) ,
                      new SQLiteParameter("@bth_flag",dr["bth_flag"]) ,
                      new SQLiteParameter("@birthday",dr["birthday"]) ,
                      new SQLiteParameter("@vip_add",dr["vip_add"]) ,
                      new SQLiteParameter("@vip_zip",dr["vip_zip"]) ,
                      new SQLiteParameter("@vip_tax",dr["vip_tax"]) ,
                      new SQLiteParameter("@vip_start_date",dr["vip_start_date"]) ,
                      new SQLiteParameter("@vip_end_date",dr["vip_end_date"]) ,
                      new SQLiteParameter("@sav_start_date",dr["sav_start_date"]) ,
                      new SQLiteParameter("@sav_end_date",dr["sav_end_date"]) ,
                      new SQLiteParameter("@use_num",dr["use_num"]) ,
                      new SQLiteParameter("@save_amt",dr["save_amt"]) ,
                      new SQLiteParameter("@residual_amt",dr["residual_amt"]) ,
                      new SQLiteParameter("@consum_amt",dr["consum_amt"]) ,
                      new SQLiteParameter("@consum_count",dr["consum_count"]) ,
                      new SQLiteParameter("@card_status",dr["card_status"]) ,
                      new SQLiteParameter("@now_acc_num",dr["now_acc_num"]) ,
                      new SQLiteParameter("@acc_num",dr["acc_num"]) ,
                      new SQLiteParameter("@dec_num",dr["dec_num"]) ,
                      new SQLiteParameter("@branch_no",dr["branch_no"]) ,
                      new SQLiteParameter("@oper_date",dr["oper_date"]) ,
                      new SQLiteParameter("@pass",dr["pass"]) ,
                      new SQLiteParameter("@homeplace",dr["homeplace"]) ,
                      new SQLiteParameter("@reg_place",dr["reg_place"]) ,
                      new SQLiteParameter("@live_place",dr["live_place"]) ,
                      new SQLiteParameter("@company",dr["company"]) ,
                      new SQLiteParameter("@favor",dr["favor"]) ,
                      new SQLiteParameter("@memo",dr["memo"]) };
                    }
                    listSqlLiteParam.Add(param);

                    //执行事物 五万条记录为一个事物，防止、事物太大导致太多内存占用
                    if (listSqlLiteParam.Count >= (5 * 10000))
                    {
                        // The whole result already sits in one DataTable; batching only splits the
                        // SQLite writes. Example: 70000 members give one call of 50000 inside the
                        // loop and one of 20000 after it.
                        sqlite.ExecuteSqlTran(listSqlLiteParam);
                        listSqlLiteParam = new List<SqlLiteTranParam>();
                    }
                }
                // The remainder is sent inside the row check, so an empty result sends nothing.
                if (listSqlLiteParam.Count > 0)
                {
                    sqlite.ExecuteSqlTran(listSqlLiteParam);
                }
            }
            condition = null;
            if (listSqlLiteParam != null)
            {
                listSqlLiteParam.Clear();
                listSqlLiteParam = null;
            }
            if (dtTable != null) dtTable.Dispose();
        }

        /// <summary>
        /// 创建t_sys_plukey_item
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_plukey_item(SqlLiteHelper sqlite)
        {
            // The table is created only for the extended version value. For any other Version
            // setting the method does nothing.
            if (version == "eShop5" || version.ToLower() == "ESXN6".ToLower())
            {
                string sql = @"CREATE TABLE t_sys_plukey_item(
		                        item_no varchar(20) NOT NULL PRIMARY KEY,
		                        item_name varchar(50) NULL,
		                        memo varchar(50) NULL   )";
                sqlite.ExecuteSql(sql.ToString());
            }
        }

        /// <summary>
        /// 创建t_rm_balance
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_balance(SqlLiteHelper sqlite)
        {
            // SQLite accepts the bracketed identifiers. item_no is both NOT NULL and the key, so
            // each item appears once.
            string sql = @"CREATE TABLE t_rm_balance (
                            [flow] varchar(6)      NULL ,
                            [partno] varchar(6)    NULL ,
                            [id] varchar(6)        NULL ,
                            [item_no] varchar(13)  NOT NULL ,
                            [weighing] varchar(1)  NULL ,
                            [usedate] varchar(3)  NULL ,
                            [bartype] varchar(2)  NULL ,
                            [unit] varchar(1)  NULL ,
                            [tare] decimal(14, 4) NULL ,
                            [packtype] varchar(1)  NULL ,
                            [packweight] decimal(14, 4) NULL ,
                            [packerror] varchar(2)  NULL ,
                            [account] varchar(10)  NULL ,
                            [other1] varchar(10)  NULL ,
                            [other2] varchar(10)  NULL ,
                            [other3] varchar(10)  NULL ,
                            [other4] varchar(10)  NULL ,
                            [other5] varchar(10)  NULL ,
                            [other6] varchar(10)  NULL ,
                            [other7] varchar(10)  NULL ,
                            [other8] varchar(10)  NULL ,
                            constraint pk_t_sys_plukey primary key(item_no)
                            )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_rm_function
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_rm_function(SqlLiteHelper sqlite)
        {
            // Keyed on func_id, which is also NOT NULL.
            string sql = @"CREATE TABLE t_rm_function (
                            func_id	varchar(4) not null,
                            func_name varchar(20),
                            func_udname varchar(20),
                            pos_key	varchar(10),
                            flag	varchar(1),
                            type	varchar(1),
                            memo	varchar(255),
                            constraint pk_t_rm_function primary key(func_id) )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_error_info
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_error_info(SqlLiteHelper sqlite)
        {
            // flow_id is declared int in a table-level key, not INTEGER, so it is not a rowid
            // alias. SQLite will not fill it automatically, and an insert must supply it.
            string sql = @"CREATE TABLE t_sys_error_info(
                           flow_id int, 
                           error_no varchar(20),
                           error_info varchar(255),
                           constraint pk_t_sys_error_info primary key(flow_id))";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_mailmsg_info
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_mailmsg_info(SqlLiteHelper sqlite)
        {
            // flow_id is a column-level INTEGER primary key, so it is the rowid and SQLite assigns
            // it when an insert leaves it out.
            string sql = @"CREATE TABLE t_sys_mailmsg_info (
                            flow_id       INTEGER  primary key NOT NULL,
                            msg_from      varchar(6) null,
                            msg_branch    varchar(512) null,
                            msg_oper      varchar(512) null,
                            msg_subject   varchar(30) not null,
                            msg_detail    varchar(1024) null,
                            msg_type      varchar(1) not null,
                            msg_flag      varchar(1) not null,
                            oper_id       varchar(4) not null,
                            oper_date     datetime null,
                            com_flag      varchar(1) null )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_plukey
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_plukey(SqlLiteHelper sqlite)
        {
            // Keyed on item_no with a NOT NULL constraint.
            string sql = @"CREATE TABLE t_sys_plukey (
                            item_no varchar(20) not null,
                            item_name varchar(50) null,
                            plu_key varchar(1) null,
                            memo varchar(50) null,
                            constraint pk_t_sys_plukey primary key(item_no)
                            )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_pos_display
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_pos_display(SqlLiteHelper sqlite)
        {
            // flowid is a column-level INTEGER primary key and so the rowid, assigned
            // automatically when omitted. dev_name, dev_std and port_type must be supplied on
            // insert.
            string sql = @"CREATE TABLE t_sys_pos_display (
                                flowid      INTEGER primary key NOT NULL,
                                dev_name    varchar(60) not null,
                                dev_std     smallint  not null,
                                port_type   varchar(3) not null,
                                baudrate    numeric(8) null,
                                parity      varchar(1) null,
                                databit     smallint null,
                                stopbit     smallint null,
                                flag_dtr    smallint null,
                                flag_rts    smallint null,
                                disp_lines  smallint null,
                                disp_lang   varchar(4) null,
                                disp_length smallint null,
                                init_cmd    varchar(30) null,
                                disp_cmd_10 varchar(30) null,
                                disp_cmd_11 varchar(30) null,
                                disp_cmd_12 varchar(30) null,
                                disp_cmd_20 varchar(30) null,
                                disp_cmd_21 varchar(30) null,
                                disp_cmd_22 varchar(30) null,
                                disp_light  smallint default(0),
                                disp_black  varchar(40) null,
                                disp_price  varchar(40) null,
                                disp_total  varchar(40) null,
                                disp_paid   varchar(40) null,
                                disp_chge   varchar(40) null,
                                func_sound  smallint null,
                                sound_cmd1  varchar(40) null,
                                sound_cmd2  varchar(40) null,
                                sound_cmd3  varchar(40) null
                                )";
            // Plain CREATE TABLE on the SQLite file.
            sqlite.ExecuteSql(sql);
        }

        /// <summary>
        /// 创建t_sys_pos_printer
        /// </summary>
        /// <param name="sqlite"></param>
        public void Create_t_sys_pos_printer(SqlLiteHelper sqlite)
        {
            // Same device-row layout as the display table: flowid is the rowid, and dev_name,
            // dev_std and port_type are NOT NULL.
            string sql = @"CREATE TABLE t_sys_pos_printer (
                            flowid        INTEGER primary key NOT NULL,
                            dev_name      varchar(60) not null,
                            dev_std       smallint    not null,
                            port_type     varchar(3)  not null,
                            baudrate      numeric(8)  null,
                            parity        varchar(1)  null,
                            databit       smallint null,
                            stopbit       smallint null,
                            flag_dtr      smallint null,
                            flag_rts      smallint null,
                            printer_hz    varchar(1)  null,
                            printer_type  integer  null,
                            printer_delay integer  null,
                            printer_init  varchar(40) null,
                            printer_big   varchar(40) null,
                            printer_cut   varchar(40) null )";
            // Plain CREATE TABLE on the SQLite file; a second call fails because the table exists.
            sqlite.ExecuteSql(sql);
        }

    }
}
