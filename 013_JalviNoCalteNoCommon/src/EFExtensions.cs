/*
 * Runs raw SQL through an Entity Framework context and returns untyped results. The Database
 * overloads open the context's connection if needed and wrap the query in a read-uncommitted
 * transaction. They then fill a DataTable or DataSet, commit, and close the connection. The
 * DbContextTransaction overloads reuse an existing transaction and its connection, leaving both as
 * they found them. Every command times out after 360 seconds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace JalviNo.CalteNo.Common
{
    public static class EFExtensions
    {
        public static DataTable SqlQueryForDatatable(this System.Data.Entity.Database db, string sql, CommandType type = CommandType.Text, params SqlParameter[] param)
        {
            DataTable dtble;

            dtble = new DataTable();
            // The cast requires the context to use a SqlConnection; any other provider throws
            // InvalidCastException.
            SqlConnection conn = (SqlConnection)db.Connection;
            if (conn.State != ConnectionState.Open)
                conn.Open();
            // Read-uncommitted lets the query read rows that other transactions have not committed
            // yet, without waiting on their locks.
            using (SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = conn,
                        CommandType = type,
                        CommandText = sql,
                        Transaction = transaction,
                        CommandTimeout = 360
                    };

                    // Parameters are optional; a null or empty array adds none.
                    if (param != null && param.Count() > 0)
                        command.Parameters.AddRange(param.ToArray());

                    SqlDataAdapter dapter = new SqlDataAdapter(command);

                    dapter.Fill(dtble);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }

            if (conn.State == ConnectionState.Open)
                conn.Close();
            return dtble;
        }

        public static DataTable SqlQueryForDatatable(this System.Data.Entity.DbContextTransaction transaction, string sql, CommandType type = CommandType.Text, params SqlParameter[] param)
        {
            DataTable dtble = new DataTable();
            // The command is built on the transaction's own connection and enlisted in that
            // transaction. The query therefore sees the transaction's uncommitted changes, and
            // nothing is committed or closed here.
            DbCommand cmd = transaction.UnderlyingTransaction.Connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandType = type;
            cmd.Parameters.Clear();
            cmd.Transaction = transaction.UnderlyingTransaction;
            // Unlike the Database overloads, param is added without a null check, so it must be a
            // non-null array. Calling with no extra arguments passes an empty array.
            cmd.Parameters.AddRange(param);
            cmd.CommandTimeout = 360;
            // The cast requires the underlying command to come from SqlClient.
            SqlDataAdapter dapter = new SqlDataAdapter((SqlCommand)cmd);
            dapter.Fill(dtble);
            return dtble;
        }

        public static object SqlQueryForSingle(this System.Data.Entity.DbContextTransaction transaction, string sql, CommandType type = CommandType.Text, params SqlParameter[] param)
        {
            DbCommand cmd = transaction.UnderlyingTransaction.Connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandType = type;
            cmd.Parameters.Clear();
            cmd.Transaction = transaction.UnderlyingTransaction;
            cmd.Parameters.AddRange(param);
            cmd.CommandTimeout = 360;
            // ExecuteScalar returns the first column of the first row. It returns null when no
            // rows come back and DBNull for a SQL NULL.
            var result = cmd.ExecuteScalar();
            return result;
        }

        public static DataSet SqlQueryForDataSet(this System.Data.Entity.Database db, string sql, CommandType type = CommandType.Text, params SqlParameter[] param)
        {
            var dset = new DataSet();

            SqlConnection conn = (SqlConnection)db.Connection;
            if (conn.State != ConnectionState.Open)
                conn.Open();
            using (SqlTransaction transaction = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = conn,
                        CommandType = type,
                        CommandText = sql,
                        Transaction = transaction,
                        CommandTimeout = 360
                    };

                    if (param != null && param.Count() > 0)
                        command.Parameters.AddRange(param.ToArray());

                    SqlDataAdapter dapter = new SqlDataAdapter(command);

                    // Fill adds one table per result set, so a batch of several SELECT statements
                    // yields several tables.
                    dapter.Fill(dset);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }

            if (conn.State == ConnectionState.Open)
                conn.Close();
            return dset;
        }
    }
}
