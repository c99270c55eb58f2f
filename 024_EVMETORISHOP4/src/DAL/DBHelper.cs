/*
 * Wraps ADO.NET for the rest of the code. Every call opens its own SqlConnection from
 * ConnectString and disposes it before returning. All commands are built by Command, which turns
 * null parameter values into DBNull. ExecuteSqlTran is the only path that runs several statements
 * on one connection inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace EVMETOR.ISHOP4.DAL
{
    /// <summary>
    /// 数据访问: plain ADO.NET access to the product database (connection string issESHOP5, decoded as the EF
    /// repository decodes it). Every statement takes its values as parameters.
    /// </summary>
    public static class DBHelper
    {
        public static string ConnectString
        {
            get
            {
                // Each read creates and disposes a repository only to take its connection string.
                using (var repository = new EvmetorRepository())
                {
                    return repository.Database.Connection.ConnectionString;
                }
            }
        }

        private static SqlCommand Command(SqlConnection conn, SqlTransaction tran, string sql, SqlParameter[] param)
        {
            var cmd = new SqlCommand(sql, conn, tran);
            if (param != null)
            {
                foreach (SqlParameter p in param)
                {
                    // SqlClient treats a parameter whose Value is null as not supplied, so it is
                    // replaced with DBNull to send SQL NULL; the caller's parameter object is
                    // changed in place.
                    if (p.Value == null) p.Value = DBNull.Value;
                    // A SqlParameter can belong to only one command's collection, so a parameter
                    // array cannot serve two commands.
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        public static DataTable GetData(string sql, params SqlParameter[] param)
        {
            using (var conn = new SqlConnection(ConnectString))
            using (var adapter = new SqlDataAdapter(Command(conn, null, sql, param)))
            {
                var dt = new DataTable();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                adapter.Fill(dt);
                return dt;
            }
        }

        public static object GetSingle(string sql, params SqlParameter[] param)
        {
            using (var conn = new SqlConnection(ConnectString))
            {
                conn.Open();
                object value = Command(conn, null, sql, param).ExecuteScalar();
                // ExecuteScalar gives null when there is no row, and DBNull is folded into null
                // too, so callers test only one case.
                return value == DBNull.Value ? null : value;
            }
        }

        public static int ExecuteSql(string sql, params SqlParameter[] param)
        {
            using (var conn = new SqlConnection(ConnectString))
            {
                conn.Open();
                return Command(conn, null, sql, param).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statements in one transaction: all of them or none.
        /// </summary>
        public static int ExecuteSqlTran(IEnumerable<KeyValuePair<string, SqlParameter[]>> statements)
        {
            using (var conn = new SqlConnection(ConnectString))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    int count = 0;
                    foreach (var statement in statements)
                    {
                        // Statements run in order on the same connection and transaction, and the
                        // result is the sum of the rows each one affected.
                        count += Command(conn, tran, statement.Key, statement.Value).ExecuteNonQuery();
                    }
                    // If any statement throws, Commit is never reached, and disposing the
                    // uncommitted transaction rolls back every earlier statement.
                    tran.Commit();
                    return count;
                }
            }
        }
    }
}
