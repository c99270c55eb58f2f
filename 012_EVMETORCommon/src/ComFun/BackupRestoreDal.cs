/*
 * Builds T-SQL text for database backup, restore and session handling, and passes it to db. Names
 * are bracket-quoted through QuoteName, and string literals have their quotes doubled through
 * Literal, before they are concatenated. The session lookup binds the name as a parameter instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using static EVMETOR.Common.DBCommon;

namespace EVMETOR.Common.ComFun
{
    public class BackupRestoreDal
    {

        public void BackupDataBase(string savePath, string sourceDB)
        {
            string strSql;
            // WITH INIT overwrites any backup sets already in the file; a path such as C:\b's.bak
            // becomes 'C:\b''s.bak'.
            strSql = "backup database " + QuoteName(sourceDB) + " to disk='" + Literal(savePath) + "'  with init";
            db.ExecuteSql(strSql);
        }

        public void RestoreDataBase(string srcPath, string name,string moveName)
        {
            string strSql;
            // An existing database is restored WITH REPLACE. For a new one, the folder is taken
            // from master's file path with 'master.mdf' stripped, and the logical files
            // moveName_data and moveName_log are moved there; for example, D:\SQL\master.mdf with
            // name Sales gives D:\SQL\Sales_Data.MDF.
            strSql = "declare @basePath varchar(500) declare @mdf varchar(500) declare @ldf varchar(500) if((select 1 from master.dbo.sysdatabases where  master.dbo.sysdatabases.name='" + Literal(name) + "')=1) begin set @basePath= (select master.dbo.[sysdatabases].[filename] from master.dbo.sysdatabases where  master.dbo.sysdatabases.name='master') set @basePath = REPLACE(@basePath,'master.mdf','') set @mdf = @basePath+'" + Literal(name) + "_Data.MDF' set @ldf = @basePath+'" + Literal(name) + "_Log.LDF' restore database " + QuoteName(name) + " from disk= '" + Literal(srcPath) + "'     WITH REPLACE end else begin set @basePath= (select master.dbo.[sysdatabases].[filename] from master.dbo.sysdatabases where  master.dbo.sysdatabases.name='master') set @basePath = REPLACE(@basePath,'master.mdf','') set @mdf = @basePath+'" + Literal(name) + "_Data.MDF' set @ldf = @basePath+'" + Literal(name) + "_Log.LDF' restore database " + QuoteName(name) + " from disk= '" + Literal(srcPath) + "'     WITH MOVE '" + Literal(moveName) + "_data' TO @mdf,         MOVE '" + Literal(moveName) + "_log' TO @ldf end ";

            db.ExecuteSql(strSql);

        }

        /// <summary>
        /// Runs the given text unchanged; BackupRestoreBll passes "kill &lt;spid&gt;".
        /// </summary>
        public void KillDBConnect(string strSQL)
        {
            db.ExecuteSql(strSQL);
        }


        public DataTable GetConnectInfo(string dbName)
        {
            // An unknown name matches no dbid and yields no rows.
            string strSQL = @"SELECT * FROM master.dbo.sysprocesses WHERE dbid IN (     SELECT dbid FROM master.dbo.sysdatabases     WHERE NAME=@dbName  )";
            return db.GetData(strSQL, new SqlParameter[] { new SqlParameter("@dbName", (object)dbName ?? DBNull.Value) });
        }
        public void TestCon()
        {
            string strSQL = @"select * from sys.procedures ";
            db.ExecuteSql(strSQL);
        }

        private static string Literal(string value)
        {
            // O'Brien becomes O''Brien; null stays null and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteName(string value)
        {
            // a]b becomes [a]]b]; null becomes [].
            return "[" + (value ?? string.Empty).Replace("]", "]]") + "]";
        }
    }

    
}
