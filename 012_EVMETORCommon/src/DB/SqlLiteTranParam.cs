/*
 * Holds one SQL text together with the SQLite parameters bound to it, as a single unit.
 */
using System.Data.SQLite;

namespace EVMETOR.Common.DB
{
    public class SqlLiteTranParam
    {
        public string sql;
        public SQLiteParameter[] param;

        /// <summary>
        /// Leaves sql and param null until a caller assigns them.
        /// </summary>
        public SqlLiteTranParam() { }

        public SqlLiteTranParam(string sql, SQLiteParameter[] param)
        {
            this.sql = sql;
            this.param = param;
        }
    }
}
