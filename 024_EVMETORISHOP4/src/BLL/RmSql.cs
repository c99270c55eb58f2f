/*
 * Wraps the DAL helpers so that queries, scalars, commands, transactions and pages all take their
 * values as one positional array that Ps turns into parameters. Dec and Str turn raw cell values
 * into plain decimals and trimmed strings. St builds statement pairs that Tran runs together, and
 * InsertOf and UpdateOf build such pairs from a model's property values by name. Model does the
 * reverse, filling a new model from a DataRow by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员/促销 (RM*) 业务类共用的数据访问: every value goes in as a parameter (names @p0, @p1 ... in the order given).
    /// </summary>
    internal static class RmSql
    {
        public static SqlParameter[] Ps(object[] values)
        {
            // A null array gives no parameters, which suits SQL with no placeholders.
            var ps = new SqlParameter[values == null ? 0 : values.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                // The name comes from the position, so {"A", null} gives @p0 = 'A' and @p1 = NULL;
                // a C# null is sent as DBNull.Value.
                ps[i] = new SqlParameter("@p" + i, values[i] ?? DBNull.Value);
            }
            return ps;
        }

        public static DataTable Query(string sql, params object[] values)
        {
            return DBHelper.GetData(sql, Ps(values));
        }

        public static object Scalar(string sql, params object[] values)
        {
            return DBHelper.GetSingle(sql, Ps(values));
        }

        public static int Exec(string sql, params object[] values)
        {
            return DBHelper.ExecuteSql(sql, Ps(values));
        }

        public static bool Any(string sql, params object[] values)
        {
            // The whole result is fetched and its rows counted.
            return Query(sql, values).Rows.Count > 0;
        }

        public static decimal Dec(object value)
        {
            decimal d;
            // The value's text is parsed with the current culture, so "12.5" gives 12.5, while
            // null, DBNull and unparsable text such as "abc" all give 0.
            return value == null || value == DBNull.Value || !decimal.TryParse(value.ToString(), out d) ? 0 : d;
        }

        public static string Str(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString().Trim();
        }

        /// <summary>A statement for <see cref="Tran"/>.</summary>
        public static KeyValuePair<string, SqlParameter[]> St(string sql, params object[] values)
        {
            return new KeyValuePair<string, SqlParameter[]>(sql, Ps(values));
        }

        /// <summary>Runs the statements in one transaction; the error text goes to <paramref name="err"/>.</summary>
        public static bool Tran(List<KeyValuePair<string, SqlParameter[]>> statements, ref string err)
        {
            try
            {
                // All statements commit together or none do.
                DBHelper.ExecuteSqlTran(statements);
                return true;
            }
            catch (SqlException e)
            {
                err = e.Message;
                return false;
            }
        }

        public static PagingBase Page(PagingBase page, string sql, string order, params object[] values)
        {
            // The same page object is filled and returned.
            PagingHelper.Fill(page, sql, order, Ps(values));
            return page;
        }

        /// <summary>A model from a row: each settable property takes the column of its name (any case), converted.</summary>
        public static T Model<T>(DataRow r) where T : new()
        {
            // A null row gives default(T), which is null for class models.
            if (r == null) return default(T);
            var m = new T();
            foreach (var p in typeof(T).GetProperties())
            {
                // Read-only properties, properties with no matching column, and DBNull cells keep
                // the values the constructor gave them.
                if (!p.CanWrite || !r.Table.Columns.Contains(p.Name) || r[p.Name] == DBNull.Value) continue;
                // Nullable types are unwrapped so that, say, an int? property receives a value
                // converted to int.
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                object v = r[p.Name];
                // Strings are trimmed. Other types go through Convert.ChangeType, which throws
                // when the cell cannot convert.
                p.SetValue(m, t == typeof(string) ? v.ToString().Trim() : Convert.ChangeType(v, t), null);
            }
            return m;
        }

        private static object Prop(object m, string name)
        {
            var p = m.GetType().GetProperty(name);
            // A missing property gives null, which Ps sends as SQL NULL.
            return p == null ? null : p.GetValue(m, null);
        }

        /// <summary>"insert into table (cols) values (...)" with the model's property values of those names.</summary>
        public static KeyValuePair<string, SqlParameter[]> InsertOf(string table, object m, params string[] cols)
        {
            var values = new object[cols.Length];
            for (int i = 0; i < cols.Length; i++) values[i] = Prop(m, cols[i]);
            // Table and column names go into the SQL text itself; for cols {server_no, memo} this
            // gives "insert into t (server_no, memo) values (@p0, @p1)".
            return St("insert into " + table + " (" + string.Join(", ", cols) + ") values (" + string.Join(", ", Enumerable.Range(0, cols.Length).Select(i => "@p" + i)) + ")", values);
        }

        /// <summary>"update table set cols... where keys..." with the model's property values of those names.</summary>
        public static KeyValuePair<string, SqlParameter[]> UpdateOf(string table, object m, string[] keys, params string[] cols)
        {
            // Set columns come first and keys follow, so the parameter numbers line up with the
            // values.
            var all = cols.Concat(keys).ToArray();
            var values = all.Select(c => Prop(m, c)).ToArray();
            string set = string.Join(", ", cols.Select((c, i) => c + " = @p" + i));
            // Key numbering continues after the columns: for cols {a, b} and keys {k} this gives
            // "set a = @p0, b = @p1 where k = @p2".
            string where = string.Join(" and ", keys.Select((k, i) => k + " = @p" + (cols.Length + i)));
            return St("update " + table + " set " + set + " where " + where, values);
        }

        public static int Run(KeyValuePair<string, SqlParameter[]> statement)
        {
            // Runs the one statement on its own, outside any transaction.
            return DBHelper.ExecuteSql(statement.Key, statement.Value);
        }

        /// <summary>"@name0,@name1..." for an IN list, the values added to <paramref name="ps"/>.</summary>
        public static string In(string name, IEnumerable<string> values, List<SqlParameter> ps)
        {
            return BdSql.In(name, values, ps);
        }
    }
}
