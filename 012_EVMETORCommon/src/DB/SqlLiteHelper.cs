using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace EVMETOR.Common.DB
{
    /// <summary>
    /// One SQLite database file held open between OpenLite and CloseLite, as AutoDoBranchDownDataBll
    /// builds a branch's offline database table by table.
    /// </summary>
    public partial class SqlLiteHelper
    {
        private SQLiteConnection _conn;

        public string ConnectionString { get; set; }

        /// <summary>
        /// Opens ConnectionString; the file is created when it does not exist yet.
        /// </summary>
        public void OpenLite()
        {
            CloseLite();
            _conn = new SQLiteConnection(ConnectionString);
            _conn.Open();
        }

        /// <summary>
        /// Safe to call on a helper that was never opened or is already closed.
        /// </summary>
        public void CloseLite()
        {
            if (_conn == null)
                return;
            _conn.Close();
            _conn.Dispose();
            _conn = null;
        }

        /// <summary>
        /// Rows affected. Throws when the helper is not open.
        /// </summary>
        public int ExecuteSql(string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, _conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// All statements in one transaction: either every row is written or, on the first error,
        /// none is and the error is thrown.
        /// </summary>
        public int ExecuteSqlTran(List<SqlLiteTranParam> list)
        {
            int rows = 0;
            using (SQLiteTransaction tran = _conn.BeginTransaction())
            {
                try
                {
                    foreach (SqlLiteTranParam item in list)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(item.sql, _conn, tran))
                        {
                            if (item.param != null)
                                cmd.Parameters.AddRange(item.param);
                            rows += cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            return rows;
        }
    }
}
