/*
 * A static data helper: most calls pass straight to EVMETOR.AutoMess.SqlHelper. The two methods
 * written here use its ConnectionString. Each of them opens its own connection, runs one command
 * and disposes it, so no connection outlives a call.
 */
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 001's SqlHelper (connection from GlobalVar), plus stored-procedure calls.
    /// </summary>
    public static class SqlHelper
    {
        public static int ExecuteSql(string SQLString) { return EVMETOR.AutoMess.SqlHelper.ExecuteSql(SQLString); }
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms) { return EVMETOR.AutoMess.SqlHelper.ExecuteSql(SQLString, cmdParms); }
        public static bool ExecuteSqlTran(string SQLString, params SqlParameter[] cmdParms) { return EVMETOR.AutoMess.SqlHelper.ExecuteSqlTran(SQLString, cmdParms); }
        public static object GetScalarTran(string SQLString, params SqlParameter[] cmdParms) { return EVMETOR.AutoMess.SqlHelper.GetScalarTran(SQLString, cmdParms); }

        /// <summary>
        /// The first column of the first row, in a transaction, with a command timeout of times seconds.
        /// </summary>
        public static object GetScalarTran(string SQLString, int times, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(EVMETOR.AutoMess.SqlHelper.ConnectionString))
            {
                conn.Open();
                // If ExecuteScalar throws, the transaction is disposed uncommitted and so rolled
                // back.
                using (SqlTransaction trans = conn.BeginTransaction())
                using (SqlCommand cmd = new SqlCommand(SQLString, conn, trans))
                {
                    // times is in seconds; 0 means no limit, as SqlCommand defines it.
                    cmd.CommandTimeout = times;
                    if (cmdParms != null)
                        cmd.Parameters.AddRange(cmdParms);
                    object obj = cmd.ExecuteScalar();
                    // Clearing detaches the caller's SqlParameter objects, which can belong to
                    // only one command at a time, so the caller can reuse them.
                    cmd.Parameters.Clear();
                    trans.Commit();
                    return obj;
                }
            }
        }
        public static bool Exists(string strSql, params SqlParameter[] cmdParms) { return EVMETOR.AutoMess.SqlHelper.Exists(strSql, cmdParms); }
        public static DataTable GetData(string SQLString, params SqlParameter[] cmdParms) { return EVMETOR.AutoMess.SqlHelper.GetData(SQLString, cmdParms); }

        /// <summary>
        /// Runs the stored procedure; output parameters are filled in place. Returns the rows affected.
        /// </summary>
        public static int RunProcedure(string storedProcName, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(EVMETOR.AutoMess.SqlHelper.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(storedProcName, conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }
                conn.Open();
                // The count SQL Server reports; a procedure with SET NOCOUNT ON gives -1. Output
                // values stay readable on the caller's parameter objects after the clear.
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
        }
    }
}
