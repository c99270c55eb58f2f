using System.Data;
using System.Data.SQLite;

namespace EVMETOR.Common.DB
{
    /// <summary>
    /// The reads and the caller-held transaction the till's transfer program (020) uses on its local
    /// databases (sale.db, item.db, salelog.db), on the same open connection.
    /// </summary>
    public partial class SqlLiteHelper
    {
        /// <summary>
        /// The open connection, for BeginTransaction; null before OpenLite and after CloseLite.
        /// </summary>
        public SQLiteConnection Conn
        {
            get { return _conn; }
        }

        public DataTable Query(string sql)
        {
            DataTable dt = new DataTable();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, _conn))
            {
                adapter.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object GetObjectSingle(string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, _conn))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Rows affected, inside the caller's transaction, which the caller commits or rolls back.
        /// </summary>
        public int ExecuteSql(SQLiteTransaction tran, string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, _conn, tran))
            {
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
