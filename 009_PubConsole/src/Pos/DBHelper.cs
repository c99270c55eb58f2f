/*
 * Runs SQL through whatever ADO.NET provider factory it is given, and reads system parameters on
 * top of that. Every DBHelper call except the transactional ExecuteSql opens a fresh connection
 * from the connection string and disposes it when done, so nothing stays open between calls.
 * GCommonBll looks a setting up for the branch first, then system-wide, then falls back to the
 * caller's default.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace PubConsole
{
    /// <summary>
    /// 数据库访问：服务器库（SQL Server）与本地库（SQLite）共用，参数名以 @ 开头
    /// </summary>
    public class DBHelper
    {
        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;

        public DBHelper(DbProviderFactory factory, string connectionString)
        {
            _factory = factory;
            _connectionString = connectionString;
        }

        public DbConnection Open()
        {
            var conn = _factory.CreateConnection();
            conn.ConnectionString = _connectionString;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Each dictionary entry becomes a parameter named exactly by its key, so keys must carry
        /// the @ prefix used in the SQL. Null values are sent as DBNull.
        /// </summary>
        private DbCommand Command(DbConnection conn, string sql, IDictionary<string, object> p)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (p != null)
            {
                foreach (var kv in p)
                {
                    var prm = cmd.CreateParameter();
                    prm.ParameterName = kv.Key;
                    prm.Value = kv.Value ?? System.DBNull.Value;
                    cmd.Parameters.Add(prm);
                }
            }
            return cmd;
        }

        public DataTable GetDataTable(string sql, IDictionary<string, object> p = null)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, p))
            using (var reader = cmd.ExecuteReader())
            {
                var dt = new DataTable();
                // Load reads the whole result before the reader and connection are disposed, so
                // the table stays usable afterwards.
                dt.Load(reader);
                return dt;
            }
        }

        public object GetSingle(string sql, IDictionary<string, object> p = null)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, p))
            {
                // Returns null when the query gives no rows, and DBNull when the first value is a
                // database null.
                return cmd.ExecuteScalar();
            }
        }

        public int ExecuteSql(string sql, IDictionary<string, object> p = null)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, p))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在调用方的事务中执行
        /// </summary>
        public int ExecuteSql(string sql, IDictionary<string, object> p, IDbTransaction trans)
        {
            // Runs on the transaction's own connection and never closes it. Commit, rollback and
            // disposal stay with the caller.
            using (var cmd = Command((DbConnection)trans.Connection, sql, p))
            {
                cmd.Transaction = (DbTransaction)trans;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 表中是否有该字段
        /// </summary>
        public bool ColumnExists(string tableName, string columnName)
        {
            try
            {
                // The 1=0 condition returns no rows but still yields the column list. Any provider
                // error, such as a missing table, gives false.
                return GetDataTable("select * from " + tableName + " where 1=0").Columns.Contains(columnName);
            }
            catch (DbException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 公共业务：系统参数
    /// </summary>
    public class GCommonBll
    {
        private readonly DBHelper _db;

        public GCommonBll(DBHelper db)
        {
            _db = db;
        }

        /// <summary>
        /// 取参数：门店参数 t_sys_branch_option 优先，其次系统参数 t_sys_system，都没有时取默认值
        /// </summary>
        public string GetSysParm(string branchNo, string key, string defValue)
        {
            // A null branch becomes an empty string. The same dictionary also serves the second
            // query, which uses only @key.
            var p = new Dictionary<string, object> { { "@branch_no", branchNo ?? "" }, { "@key", key } };
            var o = _db.GetSingle("select var_value from t_sys_branch_option where branch_no=@branch_no and var_id=@key", p);
            if (o == null || o == System.DBNull.Value)
            {
                o = _db.GetSingle("select sys_var_value from t_sys_system where sys_var_id=@key", p);
            }
            // When there is neither a branch row nor a system row, defValue is returned; a stored
            // value comes back trimmed.
            return o == null || o == System.DBNull.Value ? defValue : o.ToString().Trim();
        }
    }
}
