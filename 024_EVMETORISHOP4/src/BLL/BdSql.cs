using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Text;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 基础资料 (BD*) 业务类共用的参数写法: named parameters and IN lists, so no value is pasted into SQL.
    /// </summary>
    internal static class BdSql
    {
        public static SqlParameter P(string name, object value)
        {
            return new SqlParameter(name, value ?? System.DBNull.Value);
        }

        /// <summary>"@x0,@x1,..." for the values, each added to <paramref name="ps"/>; "NULL" when there are none.</summary>
        public static string In(string prefix, IEnumerable<string> values, List<SqlParameter> ps)
        {
            var sb = new StringBuilder();
            int i = 0;
            foreach (string v in values)
            {
                string name = "@" + prefix + i++;
                if (sb.Length > 0) sb.Append(',');
                sb.Append(name);
                ps.Add(P(name, (v ?? "").Trim()));
            }
            return sb.Length == 0 ? "NULL" : sb.ToString();
        }

        /// <summary>The values of SQL literals as the pages give them ('A''1' for A'1); other values stay as they are.</summary>
        public static IEnumerable<string> Unquote(IEnumerable<string> literals)
        {
            return (literals ?? new string[0]).Select(n => (n ?? "").Trim()).Select(n => n.Length > 1 && n[0] == '\'' && n[n.Length - 1] == '\'' ? n.Substring(1, n.Length - 2).Replace("''", "'") : n);
        }

        /// <summary>Splits a list such as "'0','1','3'" or "0,1,3" into its values.</summary>
        public static string[] Split(string list)
        {
            var result = new List<string>();
            foreach (string part in (list ?? "").Split(','))
            {
                string v = part.Trim().Trim('\'').Trim();
                if (v.Length > 0) result.Add(v);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The data-grant condition of an operator: the column starts with one of the granted numbers ("01,02" or
        /// "'01','02'"); an empty grant or "ALL" (SYSOperatorBll's answer for a full grant) allows everything.
        /// </summary>
        public static string Grant(string column, string grant, string prefix, List<SqlParameter> ps)
        {
            string[] values = Split(grant);
            if (values.Length == 0 || values.Contains("ALL")) return "1 = 1";
            var sb = new StringBuilder("(");
            for (int i = 0; i < values.Length; i++)
            {
                string name = "@" + prefix + i;
                if (i > 0) sb.Append(" OR ");
                sb.Append(column).Append(" LIKE ").Append(name);
                ps.Add(P(name, values[i] + "%"));
            }
            return sb.Append(')').ToString();
        }

        public static string Str(object value)
        {
            return value == null || value == System.DBNull.Value ? "" : value.ToString().Trim();
        }

        public static DataRow First(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }
}
