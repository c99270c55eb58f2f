/*
 * Holds an SQL statement text together with its SQLite parameter array, so both travel as one
 * object.
 */
namespace JalviNo.CalteNo.Transfer
{
    public class SqlLiteTranParam
    {
        public string sql;
        public System.Data.SQLite.SQLiteParameter[] param;
        public SqlLiteTranParam()
        {
        }
        /// <summary>
        /// Stores both arguments as given, with no null checks.
        /// </summary>
        public SqlLiteTranParam(string sql, System.Data.SQLite.SQLiteParameter[] param)
        {
            this.sql = sql;
            this.param = param;
        }
    }
}
