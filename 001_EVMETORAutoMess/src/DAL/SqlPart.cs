/*
 * Builds parameterized insert, update and delete statements for one table from a list of column
 * parts, each carrying a name, a value and a key kind. Insert skips auto keys. Update puts non-key
 * columns in the set list and every other kind in the where clause. Delete uses only the key
 * parts. Results come back as SqlTranParm objects, ready for SqlHelper's batch execution.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using EVMETOR.AutoMess;

namespace DAL
{
    /// <summary>
    /// 一个字段的SQL组合：字段名、值和字段参数类型，由 IDALModel.CreateSqlPart 给出，
    /// ModSqlExecute 用它生成带参数的增删改语句。
    /// </summary>
    public class SqlPart
    {
        public SqlPart(string columnName, object value, SqlPartColumnType columnType)
        {
            ColumnName = columnName;
            Value = value;
            ColumnType = columnType;
        }

        public string ColumnName { get; set; }

        public object Value { get; set; }

        public SqlPartColumnType ColumnType { get; set; }

        /// <summary>
        /// 空值或0值的字段不生成到SQL语句中
        /// </summary>
        private bool HasValue
        {
            // Because "0" counts as empty, a numeric or string column set to 0 is left out of
            // insert and update, so this class never writes a 0 to a column.
            get { return Value != null && Value.ToString() != string.Empty && Value.ToString() != "0"; }
        }

        public static SqlTranParm InsertSql(string tableName, List<SqlPart> parts)
        {
            List<string> cols = new List<string>();
            List<SqlParameter> parms = new List<SqlParameter>();
            foreach (SqlPart part in parts)
            {
                // Auto keys are skipped so the database assigns them; e.g. parts Id(AutoKeys)=0,
                // Name="A", Qty=0 yield insert into T (Name) values (@Name).
                if (part.ColumnType == SqlPartColumnType.AutoKeys || !part.HasValue)
                    continue;
                cols.Add(part.ColumnName);
                parms.Add(new SqlParameter("@" + part.ColumnName, part.Value));
            }
            string sql = "insert into " + tableName + " (" + string.Join(",", cols) + ") values (@" + string.Join(",@", cols) + ")";
            return new SqlTranParm { strSql = sql, Parm = parms.ToArray() };
        }

        public static SqlTranParm UpdateSql(string tableName, List<SqlPart> parts)
        {
            List<string> sets = new List<string>();
            List<SqlParameter> parms = new List<SqlParameter>();
            StringBuilder where = new StringBuilder(" where 1=1");
            foreach (SqlPart part in parts)
            {
                // Key parts go into the where clause even when they are empty or 0, so every key
                // must carry the row's real value.
                if (part.ColumnType == SqlPartColumnType.NotKeys)
                {
                    if (!part.HasValue)
                        continue;
                    sets.Add(part.ColumnName + "=@" + part.ColumnName);
                }
                else
                {
                    where.Append(" and " + part.ColumnName + "=@" + part.ColumnName);
                }
                parms.Add(new SqlParameter("@" + part.ColumnName, part.Value));
            }
            string sql = "update " + tableName + " set " + string.Join(",", sets) + where.ToString();
            return new SqlTranParm { strSql = sql, Parm = parms.ToArray() };
        }

        public static SqlTranParm DeleteSql(string tableName, List<SqlPart> parts)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            StringBuilder where = new StringBuilder(" where 1=1");
            foreach (SqlPart part in parts)
            {
                // Only NotKeys parts are dropped, so both key kinds, auto keys included, narrow
                // the delete.
                if (part.ColumnType == SqlPartColumnType.NotKeys)
                    continue;
                where.Append(" and " + part.ColumnName + "=@" + part.ColumnName);
                parms.Add(new SqlParameter("@" + part.ColumnName, part.Value));
            }
            return new SqlTranParm { strSql = "delete from " + tableName + where.ToString(), Parm = parms.ToArray() };
        }
    }
}
