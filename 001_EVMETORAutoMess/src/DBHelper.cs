/*
 * Static ADO.NET helpers for SQL Server that share one connection string built from GlobalVar
 * settings. Most methods open a connection for one call and close it before returning. The
 * overloads without a CommandType default to text commands, and the parameterized ones build their
 * command through GetCommand. GetReader hands its open connection to the returned reader, so it
 * stays open until the caller closes that reader. The ADO region runs raw SQL text, plus one
 * stored procedure that reports an updated-row count through an output parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EVMETOR.AutoMess
{
    public class DBHelper
    {
        /// <summary>
        /// A static initializer runs once, when the type is first used, so later changes to
        /// GlobalVar do not reach it. A null GlobalVar value makes Trim throw there, and the
        /// failure surfaces as a TypeInitializationException. Connect Timeout is in seconds, and
        /// Application Name labels the session on the server.
        /// </summary>
        private static string CONN_STRING =
        "Data Source=" + GlobalVar.ServerName.Trim() + ";"
                      + "Initial Catalog=" + GlobalVar.DataBase.Trim() + ";"
                      + "User ID=" + GlobalVar.DbLogin.Trim() + ";"
                      + "Password=" + GlobalVar.DbPassword.Trim() + ";"
                      + "Connect Timeout=5;Workstation ID= "+System.Net.Dns.GetHostName().Trim() + ";Application Name=MMSSENDER";

        /// <summary>
        /// Returns the number of affected rows. The using block disposes the connection even when
        /// ExecuteNonQuery throws.
        /// </summary>
        public static int ExecuteCommand(string sql, CommandType commandType, params SqlParameter[] param)
        {
            using (SqlConnection conn = new SqlConnection(CONN_STRING))
            {
                SqlCommand command = GetCommand(sql, commandType, param);
                command.Connection = conn;
                conn.Open();
                int cnt = command.ExecuteNonQuery();
                // A SqlParameter can belong to only one command's collection at a time, so
                // clearing it lets the caller pass the same parameter objects to another call.
                command.Parameters.Clear();
                conn.Close();
                command.Dispose();
                command = null;
                return cnt;
            }
        }

        public static int ExecuteCommand(string sql, params SqlParameter[] param)
        {
            return DBHelper.ExecuteCommand(sql, CommandType.Text, param);
        }

        /// <summary>
        /// 返回首行首列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static object GetScalar(string sql, CommandType commandType, params SqlParameter[] param)
        {
            using (SqlConnection conn = new SqlConnection(CONN_STRING))
            {
                SqlCommand command = GetCommand(sql, commandType, param);
                command.Connection = conn;
                conn.Open();
                // ExecuteScalar yields the first column of the first row, or null when the query
                // returns no rows.
                object cnt = command.ExecuteScalar();
                command.Parameters.Clear();
                conn.Close();
                command.Dispose();
                command = null;
                return cnt;
            }
        }

        /// <summary>
        /// 返回首行首列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static object GetScalar(string sql, params SqlParameter[] param)
        {
            return DBHelper.GetScalar(sql, CommandType.Text, param);

        }

        /// <summary>
        /// 返回数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataTable GetDataSet(string sql, CommandType commandType, params SqlParameter[] param)
        {
            // SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards,
            // which is why no Open call is made here.
            using (SqlConnection conn = new SqlConnection(CONN_STRING))
            {
                SqlCommand command = GetCommand(sql, commandType, param);
                command.Connection = conn;
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = command;
                DataSet ds = new DataSet();
                adapter.Fill(ds, "Table");
                command.Parameters.Clear();
                command.Dispose();
                command = null;

                // Fill names the first result set "Table"; any further result sets are added as
                // Table1, Table2 and so on, but only the first is returned.
                return ds.Tables["Table"];
            }
        }

        /// <summary>
        /// 返回数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataTable GetDataSet(string sql, params SqlParameter[] param)
        {
            return DBHelper.GetDataSet(sql, CommandType.Text, param);
        }

        /// <summary>
        /// 返回阅读器
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static SqlDataReader GetReader(string sql, CommandType commandType, params SqlParameter[] param)
        {
            // No using block here, because CommandBehavior.CloseConnection ties the connection's
            // life to the reader. The caller must close or dispose the reader, or the connection
            // stays open.
            SqlConnection conn = new SqlConnection(CONN_STRING);
            SqlCommand command = GetCommand(sql, commandType, param);
            command.Connection = conn;
            SqlDataReader reader = null;
            try
            {
                conn.Open();
                reader = command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SqlException ex)
            {
                // On a SqlException the connection is closed before the exception is rethrown,
                // since no reader exists yet to close it. Other exception types leave this method
                // without that step.
                conn.Close();
                throw ex;
            }
            return reader;
        }

        /// <summary>
        /// 返回阅读器
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static SqlDataReader GetReader(string sql, params SqlParameter[] param)
        {
            return DBHelper.GetReader(sql, CommandType.Text, param);
        }

        /// <summary>
        /// A null or empty param array leaves the command with no parameters.
        /// </summary>
        private static SqlCommand GetCommand(string sql, CommandType commandType, params SqlParameter[] param)
        {
            SqlCommand command = new SqlCommand();
            command.CommandText = sql;
            command.CommandType = commandType;
            if (param != null && param.Length > 0)
            {
                command.Parameters.AddRange(param);
            }
            return command;
        }

        #region ADO 获取方式

        /// <summary>
        /// 返回数据集
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static DataSet GetData(string sqlStr, string tableName)
        {
            // Fill adds the result under the given tableName in a new DataSet.
            SqlConnection connection = new SqlConnection(CONN_STRING);
            connection.Open();
            SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlStr, connection);
            DataSet ds = new DataSet();
            dataAdapter.Fill(ds, tableName);
            dataAdapter.Dispose();
            connection.Close();
            return ds;
        }

        /// <summary>
        /// 返回执行行数
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static int UpdateData(string sqlStr)
        {
            // Runs raw SQL text with no parameters and returns the number of affected rows.
            int cnt = 0;

            SqlConnection connection = new SqlConnection(CONN_STRING);
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            command.CommandText = sqlStr;
            try
            {
                cnt = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            command.Dispose();
            connection.Close();
            return cnt;
        }

        /// <summary>
        /// 调用存储过程 类型，旧物品编号，新物品编号
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <param name="Para1"></param>
        /// <param name="Para2"></param>
        /// <param name="Para3"></param>
        /// <returns></returns>
        public static int spUpdateData(string sqlStr, string Para1, string Para2, string Para3)
        {
            // sqlStr is treated as a stored procedure name. The three strings are bound in order
            // to @inType, @inOldItemNo and @inNewItemNo, and the count returned is whatever the
            // procedure writes into the output parameter @uprows.
            int cnt = 0;

            SqlConnection connection = new SqlConnection(CONN_STRING);
            connection.Open();
            SqlCommand command = connection.CreateCommand();
            command.CommandText = sqlStr;
            SqlParameter param = command.Parameters.Add("@uprows",
            SqlDbType.Int);
            param.Direction = ParameterDirection.Output;
            command.Parameters.AddWithValue("@inType", Para1);
            command.Parameters.AddWithValue(
                "@inOldItemNo", Para2);
            command.Parameters.AddWithValue(
                "@inNewItemNo", Para3);
            command.CommandType = CommandType.StoredProcedure;
            try
            {
                command.ExecuteNonQuery();
                // The output value can only be read after execution. If the procedure never sets
                // @uprows, the value is DBNull and Convert.ToInt32 throws.
                cnt = Convert.ToInt32(command.Parameters["@uprows"].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            command.Dispose();
            connection.Close();
            return cnt;
        }

        #endregion
    }
}
