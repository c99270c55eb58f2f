/*
 * Declares the database access contract over SQL Server ADO.NET types: queries returning a
 * DataTable, DataSet or single value, existence checks, and statement execution, alone or inside a
 * transaction. Most members take a params SqlParameter array, so callers may pass none.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public interface IDAL
    {
        DataTable Query(string sql);
        DataTable Query(string sql, List<SqlTranParm> sqls);
        bool Exists(string strSql, params SqlParameter[] cmdParms);
        object GetSingle(string sql, params SqlParameter[] cmdParams);

        /// <summary>
        /// ExecuteSqlTran has two overloads with different results: bool for one statement with
        /// parameters, int for a list of SqlTranParm plus a type argument.
        /// </summary>
        bool ExecuteSqlTran(string sql, params SqlParameter[] cmdParams);

        object GetScalar(string sql, CommandType commandType, params SqlParameter[] param);

        SqlCommand GetCommand(string sql, CommandType commandType, params SqlParameter[] param);

        int ExecuteSqlTranReturn(List<SqlTranParm> sqls);

        int ExecuteSqlTran(List<SqlTranParm> sqls, int type);

        DataTable Query2(string sql, params SqlParameter[] cmdParams);
        DataSet QueryDS(string sql);
        DataSet QueryDS(string sql, params SqlParameter[] cmdParams);

        int ExecuteSql(string sql);

        DataTable GetData(string SQLString, params SqlParameter[] cmdParms);

        int ExecuteSql(string sql, params SqlParameter[] cmdParams);

        object GetScalarTran(string sql, params SqlParameter[] cmdParams);
    }


}
