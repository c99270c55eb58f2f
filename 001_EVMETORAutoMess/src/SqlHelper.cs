/*
 * Runs every SQL Server command on a fresh connection built from the GlobalVar settings, opening
 * and closing it per call. PrepareCommand is the shared step that opens the connection and binds
 * an optional transaction and the parameters; callers then execute, clear the parameters and
 * return. The transactional variants commit only after all statements succeed and roll back
 * otherwise, either rethrowing or logging and returning -1. The query variants fill a DataSet and
 * hand back its first table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 数据访问基础类（SQL Server），连接信息取自 GlobalVar
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// 连接字符串，每次调用时按 GlobalVar 的当前值生成
        /// </summary>
        public static string ConnectionString
        {
            // Rebuilt on every read, so changes to GlobalVar's server, database or login take
            // effect on the next call; a null GlobalVar value throws when trimmed.
            get
            {
                // Connect Timeout=5 makes an unreachable server fail within five seconds instead
                // of the default fifteen.
                return "Data Source=" + GlobalVar.ServerName.Trim() + ";"
                    + "Initial Catalog=" + GlobalVar.DataBase.Trim() + ";"
                    + "User ID=" + GlobalVar.DbLogin.Trim() + ";"
                    + "Password=" + GlobalVar.DbPassword.Trim() + ";"
                    + "Connect Timeout=5;Application Name=MMSSENDER";
            }
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            // Opening only when not already open lets the transactional callers, which open the
            // connection first, reuse it across several statements.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    // A parameter whose Value is null is not sent at all and SQL Server reports it
                    // as missing, so null is turned into DBNull.Value to send SQL NULL.
                    if (parm.Value == null)
                        parm.Value = DBNull.Value;
                    cmd.Parameters.Add(parm);
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                int rows = cmd.ExecuteNonQuery();
                // Clearing detaches the SqlParameter objects, because a parameter may belong to
                // only one command's collection and callers may reuse them.
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// 在事务中执行一条SQL语句，成功提交返回 true
        /// </summary>
        public static bool ExecuteSqlTran(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        PrepareCommand(cmd, conn, trans, SQLString, cmdParms);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        trans.Commit();
                        return true;
                    }
                    catch
                    {
                        // Rolls back and then rethrows, so the caller sees the original exception
                        // and no partial change is kept.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，返回影响的记录总数；出错回滚并返回 -1
        /// </summary>
        public static int ExecuteSqlTran(List<SqlTranParm> sqls, int type)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        int count = 0;
                        // One command is reused for every statement, and clearing its parameters
                        // after each keeps the next statement's parameters separate; e.g. two
                        // updates touching 3 and 2 rows return 5.
                        foreach (SqlTranParm item in sqls)
                        {
                            PrepareCommand(cmd, conn, trans, item.strSql, item.Parm);
                            count += cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        trans.Commit();
                        return count;
                    }
                    catch (Exception ex)
                    {
                        // On any failure all earlier statements are undone, the message goes to
                        // the error log and -1 is returned instead of throwing.
                        trans.Rollback();
                        Comm.ErrorLog.WriteErrorLog("批量执行SQL出错：" + ex.Message);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，返回最后一条语句的首行首列（新增的标识）；出错返回 -1
        /// </summary>
        public static int ExecuteSqlTranReturn(List<SqlTranParm> sqls)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        object obj = null;
                        for (int i = 0; i < sqls.Count; i++)
                        {
                            PrepareCommand(cmd, conn, trans, sqls[i].strSql, sqls[i].Parm);
                            // Only the last statement runs as a scalar, so for an insert followed
                            // by a select of the new identity, the id becomes the result.
                            if (i == sqls.Count - 1)
                                obj = cmd.ExecuteScalar();
                            else
                                cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        trans.Commit();
                        // A missing or NULL result maps to 0, and numeric types such as the
                        // decimal from SCOPE_IDENTITY go through Convert.ToInt32, so 42.0 gives
                        // 42.
                        return (obj == null || obj == DBNull.Value) ? 0 : Convert.ToInt32(obj);
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        Comm.ErrorLog.WriteErrorLog("批量执行SQL出错：" + ex.Message);
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 在事务中执行语句，返回首行首列
        /// </summary>
        public static object GetScalarTran(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        PrepareCommand(cmd, conn, trans, SQLString, cmdParms);
                        object obj = cmd.ExecuteScalar();
                        cmd.Parameters.Clear();
                        trans.Commit();
                        // Only DBNull is mapped to null here; an empty result set already yields
                        // null from ExecuteScalar.
                        return (obj == DBNull.Value) ? null : obj;
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 返回首行首列，无结果返回 null
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 返回首行首列，无结果返回 null
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                // ExecuteScalar gives null when no row comes back and DBNull when the first column
                // is NULL; both are reported as null.
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, DBNull.Value)))
                    return null;
                return obj;
            }
        }

        /// <summary>
        /// 是否存在记录（首行首列不为空且不为 0）
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult;
            if (obj == null)
                return false;
            // Results that are not integers count as existing: a count of 0 gives false, a count
            // of 3 gives true, and a name such as "abc" gives true.
            if (!int.TryParse(obj.ToString(), out cmdresult))
                return true;
            return cmdresult != 0;
        }

        /// <summary>
        /// 查询，返回 DataSet
        /// </summary>
        public static DataSet QueryDS(string SQLString)
        {
            return QueryDS(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 查询，返回 DataSet
        /// </summary>
        public static DataSet QueryDS(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // Fill names the first table "ds" and any further result sets ds1, ds2 and so
                    // on; the helpers below use only Tables[0].
                    da.Fill(ds, "ds");
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }

        /// <summary>
        /// 查询，返回第一个结果表
        /// </summary>
        public static DataTable Query(string SQLString)
        {
            // Throws if the statement returns no result set, because Tables is then empty.
            return QueryDS(SQLString).Tables[0];
        }

        /// <summary>
        /// 带参数查询，返回第一个结果表
        /// </summary>
        public static DataTable Query2(string SQLString, params SqlParameter[] cmdParms)
        {
            return QueryDS(SQLString, cmdParms).Tables[0];
        }

        /// <summary>
        /// 带参数查询，返回第一个结果表
        /// </summary>
        public static DataTable GetData(string SQLString, params SqlParameter[] cmdParms)
        {
            // Works exactly like Query2: it takes parameters and returns the first table.
            return QueryDS(SQLString, cmdParms).Tables[0];
        }
    }
}
