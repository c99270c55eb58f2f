using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using GarriVio.Com;

namespace GarriVio.Dal
{
    /// <summary>
    /// 数据访问基础类(基于SQL Server数据库)
    /// The SQL Server counterpart of AccessDal.DBAccessHelper: one connection, opened by dbConnect
    /// and kept open until Close. Also serves the iShopFSMini tools (007), which call it through
    /// the static Instance.
    /// </summary>
    public class DbHelper
    {
        private static DbHelper _instance = new DbHelper();
        public static DbHelper Instance
        {
            get { return _instance; }
        }

        //数据库连接
        private SqlConnection _sqlConn = null;

        /// <summary>
        /// True while the connection made by dbConnect is open.
        /// </summary>
        public bool IsConnection
        {
            get { return _sqlConn != null && _sqlConn.State == ConnectionState.Open; }
        }

        /// <summary>
        /// 数据库连接. Port 1433 is left out of the address, as in FrmVersionSetup's own
        /// connection strings; the product id goes to the server as the application name.
        /// </summary>
        /// <returns>数据库连接是否成功</returns>
        public bool dbConnect(string ip, string port, string dbName, string user, string pwd, string productId)
        {
            Close();
            string server = (string.IsNullOrEmpty(port) || port == "1433") ? ip : ip + "," + port;
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = server;
            csb.InitialCatalog = dbName;
            csb.UserID = user;
            csb.Password = pwd;
            csb.ApplicationName = productId;
            csb.ConnectTimeout = 10;
            try
            {
                _sqlConn = new SqlConnection(csb.ConnectionString);
                _sqlConn.Open();
                return _sqlConn.State == ConnectionState.Open;
            }
            catch (SqlException ex)
            {
                // A refused login or an unreachable server is a failed connect, not an error.
                Gfunc.WriteLog("dbConnect:" + ex.Message);
                return false;
            }
        }

        //关闭数据库连接
        public void Close()
        {
            if (_sqlConn != null && _sqlConn.State != ConnectionState.Closed)
            {
                _sqlConn.Close();
            }
        }

        //运行Select查询返回DataTable
        public DataTable GetData(string sql, params SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, null, sql, cmdParms);
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds, "ds");
                cmd.Parameters.Clear();
                return ds.Tables[0];
            }
        }

        //运行Select查询返回DataReader (the caller closes it)
        public SqlDataReader GetReader(string sql, params SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, null, sql, cmdParms);
                SqlDataReader reader = cmd.ExecuteReader();
                cmd.Parameters.Clear();
                return reader;
            }
        }

        //运行Select查询返回Object; no row and NULL both give null
        public object GetSingle(string sql, params SqlParameter[] cmdParms)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, null, sql, cmdParms);
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
                    return null;
                return obj;
            }
        }

        /// <summary>
        /// Runs the statements in one transaction and returns the rows changed; blank entries are
        /// skipped, any error rolls all back and is thrown.
        /// </summary>
        public int ExecuteSqlTran(List<string> sqlList)
        {
            Open();
            using (SqlTransaction tx = _sqlConn.BeginTransaction())
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = _sqlConn;
                cmd.Transaction = tx;
                try
                {
                    int count = 0;
                    foreach (string strsql in sqlList)
                    {
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            count += cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                    return count;
                }
                catch
                {
                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行一条事务处理, with the EffentNextType rules of DBAccessHelper.ExecuteOleDbTran:
        /// a check step must be a count( query, WhenHaveContine stops when it counts nothing,
        /// WhenNoHaveContine when it counts something, ExcuteEffectRows when a statement changes no
        /// row; stopping rolls all back and returns 0.
        /// </summary>
        public int ExecuteSqlTran(List<CommandInfo> cmdList)
        {
            Open();
            using (SqlTransaction tx = _sqlConn.BeginTransaction())
            {
                SqlCommand cmd = new SqlCommand();
                try
                {
                    int count = 0;
                    foreach (CommandInfo myDE in cmdList)
                    {
                        SqlParameter[] cmdParms = myDE.Parameters == null ? null : Array.ConvertAll(myDE.Parameters, p => (SqlParameter)p);
                        PrepareCommand(cmd, tx, myDE.CommandText, cmdParms);
                        if (myDE.EffentNextType == EffentNextType.WhenHaveContine || myDE.EffentNextType == EffentNextType.WhenNoHaveContine)
                        {
                            if (myDE.CommandText.ToLower().IndexOf("count(") == -1)
                            {
                                tx.Rollback();
                                return 0;
                            }
                            bool isHave = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                            cmd.Parameters.Clear();
                            if ((myDE.EffentNextType == EffentNextType.WhenHaveContine && !isHave)
                                || (myDE.EffentNextType == EffentNextType.WhenNoHaveContine && isHave))
                            {
                                tx.Rollback();
                                return 0;
                            }
                            continue;
                        }
                        int val = cmd.ExecuteNonQuery();
                        count += val;
                        cmd.Parameters.Clear();
                        if (myDE.EffentNextType == EffentNextType.ExcuteEffectRows && val == 0)
                        {
                            tx.Rollback();
                            return 0;
                        }
                    }
                    tx.Commit();
                    return count;
                }
                catch
                {
                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行存储过程, returning its reader (the caller closes it); output parameters are read
        /// after the reader is closed.
        /// </summary>
        public SqlDataReader RunProcedure(string storedProcName, IDataParameter[] parameters)
        {
            Open();
            SqlCommand cmd = new SqlCommand(storedProcName, _sqlConn);
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter parameter in parameters)
            {
                cmd.Parameters.Add(parameter);
            }
            return cmd.ExecuteReader();
        }

        private void Open()
        {
            if (_sqlConn == null)
            {
                throw new Exception("未指定数据库连接参数！");
            }
            if (_sqlConn.State != ConnectionState.Open)
            {
                _sqlConn.Open();
            }
        }

        /// <summary>
        /// Opens the connection on demand, binds the transaction and sends null input values as
        /// DBNull.Value.
        /// </summary>
        private void PrepareCommand(SqlCommand cmd, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            Open();
            cmd.Connection = _sqlConn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            if (trans != null)
                cmd.Transaction = trans;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }
    }
}
