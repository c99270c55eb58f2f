/*
 * Wraps a single OleDbConnection to a Jet (Access) database file and runs SQL against it. A caller
 * normally constructs the helper, calls dbConnect(path) to set the connection string and open the
 * connection, and then issues queries, commands or transactional batches that all share that one
 * connection field. Methods built on PrepareCommand open the connection themselves if it is not
 * open. The other methods, and every BeginTransaction call, expect it to be open already. Provider
 * errors come back re-wrapped as a plain Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Collections;

namespace GarriVio.AccessDal
{
    /// <summary>
    /// 数据访问基础类(基于Access数据库)
    /// 用户可以继承该类实现对Access数据库的访问。
    /// </summary>
    public class DBAccessHelper
    {
        //数据库连接
        private OleDbConnection _oleDbconn = null;
        /// <summary>
        /// Set only by dbConnect(path). dbConnect() refuses to run while this is null, so the
        /// connection built by the constructor cannot be opened through dbConnect() alone.
        /// </summary>
        private string _connectString = null;
        /// <summary>
        /// Exposes the shared connection, so outside code acts on the same open state that the
        /// methods here depend on.
        /// </summary>
        public OleDbConnection OleDbconn
        {
            get
            {
                return this._oleDbconn;
            }
        }
        /// <summary>
        /// Mono has no OLE DB: its OleDbConnection throws NotImplementedException from the
        /// constructor and again from the finalizer, which ends the process. There no connection
        /// is made, and dbConnect(path) reports that the Access file cannot be opened.
        /// </summary>
        private static readonly bool noOleDb = Type.GetType("Mono.Runtime") != null;

        //构造函数 默认指定源
        public DBAccessHelper()
        {
            // The default connection points at SCANINFO.mdb relative to the current directory and
            // is not opened here.
            if (!noOleDb)
            _oleDbconn = new OleDbConnection(@"Provider=Microsoft.Jet.OleDb.4.0;Data Source=SCANINFO.mdb");
        }

        /// <summary>
        /// Only closes the connection. The object itself is kept, and dbConnect() can open it
        /// again.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        //关闭数据库连接
        public void Close()
        {
            if (this._oleDbconn.State != ConnectionState.Closed)
            {
                this._oleDbconn.Close();
            }
        }

        #region 公有函数

        /// <summary>
        /// 数据库连接
        /// </summary>
        /// <param name="path">数据库文件路径格式(@"d:\test\a.mdb")</param>
        /// <returns>数据库连接是否成功</returns>
        public bool dbConnect(string path)
        {
            try
            {
                // Example: a path of d:\test\a.mdb gives "Provider=Microsoft.Jet.OleDb.4.0;Data
                // Source=d:\test\a.mdb".
                this._connectString = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + path;
                // The check sits before the constructor call, so no OleDbConnection is ever
                // created on Mono; the catch below passes this exception on to the caller.
                if (noOleDb) throw new NotSupportedException("ACCESS数据库(Jet OLEDB)在 Mono 下不可用");
                this._oleDbconn = new OleDbConnection(this._connectString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Opening happens in dbConnect(), so its true/false result and its exceptions are what
            // the caller gets.
            return dbConnect();
        }

       //数据库连接
        public bool dbConnect()
        {
            try
            {
                // Without a prior dbConnect(path) there is no string to apply, so this fails with
                // an exception rather than returning false.
                if (this._connectString == null)
                {
                    throw new Exception("未指定数据库连接参数！");
                }

                // ConnectionString cannot be changed on an open connection, so an open one is
                // closed before the string is reassigned.
                if (this._oleDbconn.State != ConnectionState.Closed)
                {
                    this._oleDbconn.Close();
                }

                this._oleDbconn.ConnectionString = this._connectString;
                this._oleDbconn.Open();

                // Open throws on failure, so false is returned only if Open completes without
                // reaching the Open state.
                if (this._oleDbconn.State != ConnectionState.Open)
                {
                    return false;
                }

                return true;

            }
            catch (OleDbException ex)
            {
                // The OleDbException is replaced by a plain Exception with the same message, so
                // callers cannot catch OleDbException or read its error list.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //运行Select查询返回DataTable
        public DataTable GetData(string OleDbString, string tableName)
        {
            // Fill opens the connection if it is closed and closes it again afterwards, leaving it
            // as it found it. The filled table is named tableName and is the first table in the
            // new DataSet.
            using (OleDbDataAdapter oledbda = new OleDbDataAdapter(OleDbString, this._oleDbconn))
            {
                DataSet ds = new DataSet();
                try
                {
                    oledbda.Fill(ds, tableName);
                    return ds.Tables[0];
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }


        //运行Select查询返回一个DataTable
        public DataTable GetData(string OleDbString, params OleDbParameter[] cmdParms)
        {
            // Unlike the overload above, PrepareCommand opens the connection and it stays open
            // after the fill. Every exception, not just OleDbException, is re-wrapped.
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    DataSet ds = new DataSet();
                    PrepareCommand(cmd, this._oleDbconn, null, OleDbString, cmdParms);
                    OleDbDataAdapter oledbda = new OleDbDataAdapter(cmd);
                    oledbda.Fill(ds, "ds");
                    // Clearing detaches the caller's OleDbParameter objects, since a parameter can
                    // belong to only one parameter collection at a time and the same array may be
                    // passed again.
                    cmd.Parameters.Clear();
                    return ds.Tables[0];
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        //运行Select查询返回Object
        public object GetSingle(string OleDbString)
        {
            using (OleDbCommand myCommand = new OleDbCommand(OleDbString, this._oleDbconn))
            {
                try
                {
                    // ExecuteScalar needs an open connection and nothing here opens it, so
                    // dbConnect or a PrepareCommand-based call must have run first.
                    object obj = myCommand.ExecuteScalar();
                    // Both "no row" (null) and a database NULL (DBNull) come back as null, so
                    // callers only need to test for null.
                    if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                    {
                        return null;
                    }
                    else
                    {
                        return obj;
                    }
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        //运行Select查询返回Object
        public object GetSingle(string OleDbString, OleDbParameter[] parms)
        {
            using (OleDbCommand myCommand = new OleDbCommand(OleDbString, this._oleDbconn))
            {
                try
                {
                    // A null array runs the statement without parameters. Unlike PrepareCommand,
                    // null Value entries are passed on as they are.
                    if (parms != null)
                        myCommand.Parameters.AddRange(parms);
                    object obj = myCommand.ExecuteScalar();
                    if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                    {
                        return null;
                    }
                    else
                    {
                        return obj;
                    }
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        //运行Select查询返回Object
        public object GetDataOleDbGet(string OleDbString, string content)
        {
            using (OleDbCommand myCommand = new OleDbCommand(OleDbString, this._oleDbconn))
            {
                // OLE DB binds parameters by position, so content fills the first placeholder in
                // the statement whatever name it uses. VarChar sends it as a string.
                OleDbParameter myParameter = new OleDbParameter("@content", System.Data.OleDb.OleDbType.VarChar);
                myParameter.Value = content;
                myCommand.Parameters.Add(myParameter);

                try
                {
                    object obj = myCommand.ExecuteScalar();
                    if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                    {
                        return null;
                    }
                    else
                    {
                        return obj;
                    }
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }


        //运行Select查询返回DataReader
        public OleDbDataReader GetReader(string strOleDb)
        {
            using (OleDbCommand myCommand = new OleDbCommand(strOleDb, this._oleDbconn))
            {
                try
                {
                    // The caller owns the returned reader and must close it; while it is open the
                    // connection cannot run another command. SingleResult asks for the first
                    // result set only.
                    return myCommand.ExecuteReader(CommandBehavior.SingleResult);
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        //运行Select查询返回DataReader
        public OleDbDataReader GetReader(string OleDbString, params OleDbParameter[] cmdParms)
        {
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    // PrepareCommand opens the connection if needed. Clearing the parameters after
                    // ExecuteReader lets the same parameter objects be added to another command.
                    PrepareCommand(cmd, this._oleDbconn, null, OleDbString, cmdParms);
                    OleDbDataReader myReader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                    cmd.Parameters.Clear();
                    return myReader;
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }


        }

        //执行查询语句，返回影响的记录数
        public int ExecuteOleDb(string OleDbString)
        {
            using (OleDbCommand cmd = new OleDbCommand(OleDbString, this._oleDbconn))
            {
                try
                {
                    // Returns the affected-row count from ExecuteNonQuery. The connection must
                    // already be open.
                    return cmd.ExecuteNonQuery();
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }


        //执行查询语句，返回影响的记录数
        public int ExecuteOleDb(string OleDbString, params OleDbParameter[] cmdParms)
        {
            using (OleDbCommand cmd = new OleDbCommand())
            {
                try
                {
                    // Same as the overload above, but it opens the connection through
                    // PrepareCommand and sends DBNull for null input values.
                    PrepareCommand(cmd, this._oleDbconn, null, OleDbString, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs each string as a statement on one command inside a single transaction and returns
        /// the sum of affected rows. The connection must be open before BeginTransaction.
        /// </summary>
        public int ExecuteOleDbTran(List<string> OleDbStringList)
        {
            using (OleDbCommand cmd = new OleDbCommand())
            {
                cmd.Connection = this._oleDbconn;
                OleDbTransaction tx = this._oleDbconn.BeginTransaction(IsolationLevel.ReadUncommitted);
                cmd.Transaction = tx;
                try
                {
                    int count = 0;
                    for (int n = 0; n < OleDbStringList.Count; n++)
                    {
                        string strsql = OleDbStringList[n];
                        // Entries whose trimmed length is 0 or 1, such as "" or ";", are skipped
                        // without error. For example, ["delete from goods", " ", ";"] runs only
                        // the first entry.
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            count += cmd.ExecuteNonQuery();
                        }
                    }
                    // Commit happens only after every statement has succeeded. An OleDbException
                    // rolls everything back and is rethrown as a plain Exception.
                    tx.Commit();
                    return count;
                }
                catch (OleDbException ex)
                {
                    tx.Rollback();
                    throw new Exception(ex.Message);
                }
            }
        }


        //执行查询语句，返回影响的记录数
        public int ExecuteOleDb(string OleDbString, string content)
        {
            // Uses the same positional binding as GetDataOleDbGet: content fills the statement's
            // first placeholder.
            using (OleDbCommand myCommand = new OleDbCommand(OleDbString, this._oleDbconn))
            {
                OleDbParameter myParameter = new OleDbParameter("@content", System.Data.OleDb.OleDbType.VarChar);
                myParameter.Value = content;
                myCommand.Parameters.Add(myParameter);
                try
                {
                    return myCommand.ExecuteNonQuery();
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        //在一个事务中执行多条带参数的语句
        public void ExecuteOleDbTran(Hashtable OleDbStringList)
        {
            // Each key is a statement and each value is its OleDbParameter[]; a value of any other
            // type throws InvalidCastException. Hashtable enumeration does not follow insertion
            // order, so the statements must not depend on running in a given order.
            using (OleDbTransaction tx = this._oleDbconn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                // One command object is reused for every statement. Clearing its parameters after
                // each run keeps the next statement from seeing the previous one's parameters.
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    foreach (DictionaryEntry myDE in OleDbStringList)
                    {
                        string cmdText = myDE.Key.ToString();
                        OleDbParameter[] cmdParms = (OleDbParameter[])myDE.Value;
                        PrepareCommand(cmd, this._oleDbconn, tx, cmdText, cmdParms);
                        int val = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                    }
                    tx.Commit();
                }
                catch (OleDbException ex)
                {
                    tx.Rollback();
                    throw new Exception(ex.Message);
                }
            }
        }
        /// <summary>
        /// 在一个事务中执行多条语句，上一条语句的输出参数值传给下一条语句的输入输出参数
        /// </summary>
        /// <param name="OleDbStringList">键为语句，值为其参数，按加入的顺序执行</param>
        public void ExecuteOleDbTranWithIndentity(System.Collections.Specialized.OrderedDictionary OleDbStringList)
        {
            // Unlike the Hashtable overload, OrderedDictionary enumerates in insertion order, and
            // the value chaining below relies on that order.
            using (OleDbTransaction tx = this._oleDbconn.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    // Carries the last Output parameter value forward. The first statement's
                    // InputOutput parameters get 0.
                    int indentity = 0;
                    foreach (DictionaryEntry myDE in OleDbStringList)
                    {
                        string cmdText = myDE.Key.ToString();
                        OleDbParameter[] cmdParms = (OleDbParameter[])myDE.Value;
                        foreach (OleDbParameter q in cmdParms)
                        {
                            // Example: if statement 1 has an Output parameter that comes back as
                            // 42, every InputOutput parameter of statement 2 is set to 42 before
                            // it runs.
                            if (q.Direction == ParameterDirection.InputOutput)
                            {
                                q.Value = indentity;
                            }
                        }
                        PrepareCommand(cmd, this._oleDbconn, tx, cmdText, cmdParms);
                        int val = cmd.ExecuteNonQuery();
                        foreach (OleDbParameter q in cmdParms)
                        {
                            // If a statement has several Output parameters, the last one in the
                            // array sets the value that is passed on.
                            if (q.Direction == ParameterDirection.Output)
                            {
                                indentity = Convert.ToInt32(q.Value);
                            }
                        }
                        cmd.Parameters.Clear();
                    }
                    tx.Commit();
                }
                catch (OleDbException ex)
                {
                    tx.Rollback();
                    throw new Exception(ex.Message);
                }
            }
        }
        /// <summary>
        /// 执行一条事务处理
        /// </summary>
        /// <param name="cmdList"></param>
        /// <returns></returns>
        public int ExecuteOleDbTran(List<CommandInfo> cmdList)
        {
            // Uses the provider's default isolation level, unlike the other transactional
            // overloads, which ask for ReadUncommitted.
            using (OleDbTransaction tx = this._oleDbconn.BeginTransaction())
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    int indentity = 0;
                    foreach (CommandInfo myDE in cmdList)
                    {
                        string cmdText = myDE.CommandText;
                        // Parameters is cast through object to OleDbParameter[]. A null value is
                        // allowed because PrepareCommand skips a null array; any other runtime
                        // type throws, and the catch turns that into a rollback.
                        OleDbParameter[] cmdParms = (OleDbParameter[])(object)myDE.Parameters;

                        PrepareCommand(cmd, this._oleDbconn, tx, cmdText, cmdParms);
                        // These two kinds are check statements. They run with ExecuteScalar, are
                        // not counted in the total, and decide whether the batch may go on.
                        if (myDE.EffentNextType == EffentNextType.WhenHaveContine || myDE.EffentNextType == EffentNextType.WhenNoHaveContine)
                        {
                            // A check must contain "count(" in any letter case. Otherwise the
                            // whole batch is rolled back and 0 is returned without running the
                            // check.
                            if (myDE.CommandText.ToLower().IndexOf("count(") == -1)
                            {
                                tx.Rollback();
                                return 0;
                            }

                            object obj = cmd.ExecuteScalar();
                            bool isHave = false;
                            // Example: a COUNT of 3 makes isHave true, so WhenHaveContine
                            // continues and WhenNoHaveContine rolls back. A COUNT of 0 does the
                            // reverse.
                            isHave = Convert.ToInt32(obj) > 0;

                            if (myDE.EffentNextType == EffentNextType.WhenHaveContine && !isHave)
                            {
                                tx.Rollback();
                                return 0;
                            }
                            if (myDE.EffentNextType == EffentNextType.WhenNoHaveContine && isHave)
                            {
                                tx.Rollback();
                                return 0;
                            }
                            cmd.Parameters.Clear();
                            continue;
                        }
                        int val = cmd.ExecuteNonQuery();
                        // Every other statement adds its affected rows to the returned total. For
                        // example, a delete of 5 rows followed by three single-row inserts returns
                        // 8.
                        indentity += val;
                        // ExcuteEffectRows demands at least one affected row, and a 0 rolls back
                        // the batch and returns 0. A 0 result can therefore mean either a
                        // rolled-back batch or a committed one that changed no rows.
                        if (myDE.EffentNextType == EffentNextType.ExcuteEffectRows && val== 0)
                        {
                            tx.Rollback();
                            return 0;
                        }
                        cmd.Parameters.Clear();
                    }
                    tx.Commit();
                    return indentity;
                }
                catch(Exception ex)
                {
                    // Any exception, not just OleDbException, rolls the batch back before it is
                    // rethrown.
                    tx.Rollback();
                    throw ex;
                }
            }
        }
        #endregion

        #region 私有函数

        /// <summary>
        /// Readies a new or reused command for one statement. It opens the connection if it is not
        /// Open, binds the connection, text and optional transaction, then adds the caller's own
        /// parameter objects, which is why callers clear cmd.Parameters afterwards.
        /// </summary>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, string cmdText, OleDbParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {


                foreach (OleDbParameter parameter in cmdParms)
                {
                    // A null Value on an input parameter would leave it without a value, so it is
                    // sent as DBNull. Output and ReturnValue parameters are added as they are.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }

        #endregion

    }


   
}
