/*
 * Stores the phone shop's picture rows in t_bd_phone_pitures. The plain read, the paged read and
 * the count all build their filter with Where, which adds each parameter to the caller's list
 * while writing the SQL. The SQL text and the parameter array must therefore come from the same
 * call. Insert, update and delete work on single rows by Id and return the affected row count,
 * which is 0 when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 手机图片配置 (t_bd_phone_pitures): the pictures of the phone shop (名称, 位置, 排序, 路径).
    /// </summary>
    public class PhonePituresBll
    {
        /// <summary>
        /// The insert's VALUES list follows this column order, so both must change together.
        /// </summary>
        private const string Columns = "Id, name, position, sort, pitures_path, oper_date, oper_id";

        /// <summary>The filters the pages pass: id, position, name, and keyword (name or path); the grant keys are ignored.</summary>
        private static string Where(Dictionary<string, object> conditions, List<SqlParameter> ps)
        {
            // "1 = 1" lets every filter be added with AND. No usable filter means every row is
            // returned.
            string where = " WHERE 1 = 1";
            foreach (var c in conditions ?? new Dictionary<string, object>())
            {
                // A null or blank value adds no filter, so an empty search field does not narrow
                // the result.
                string value = c.Value == null ? "" : c.Value.ToString().Trim();
                if (value == "") continue;
                // Names come from the list's size. Skipped and unknown keys never reach the Add,
                // so kept filters are numbered with no gaps: @c0, then @c1.
                string name = "@c" + ps.Count;
                // Keys match in any case: "Name" and "name" are the same filter.
                switch (c.Key.ToLowerInvariant())
                {
                    case "id": where += " AND Id = " + name; break;
                    case "position": where += " AND position = " + name; break;
                    case "name": where += " AND name = " + name; break;
                    // The keyword uses one parameter in both LIKE tests, wrapped in wildcards. For
                    // example, "tea" becomes "%tea%" and matches any name or path containing it.
                    case "keyword": where += " AND (name LIKE " + name + " OR pitures_path LIKE " + name + ")"; value = "%" + value + "%"; break;
                    default: continue;
                }
                ps.Add(BdSql.P(name, value));
            }
            return where;
        }

        public DataTable Select(Dictionary<string, object> conditions)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_phone_pitures" + Where(conditions, ps) + " ORDER BY position, sort", ps.ToArray());
        }

        public PagingBase Select(PagingBase page, Dictionary<string, object> conditions)
        {
            var ps = new List<SqlParameter>();
            PagingHelper.Fill(page, "SELECT " + Columns + " FROM t_bd_phone_pitures" + Where(conditions, ps), "position, sort", ps.ToArray());
            return page;
        }

        public int CountBy(Dictionary<string, object> conditions)
        {
            var ps = new List<SqlParameter>();
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(*) FROM t_bd_phone_pitures" + Where(conditions, ps), ps.ToArray()));
        }

        public int Insert(t_bd_phone_pitures model)
        {
            // Id comes from the model rather than being generated here. oper_date falls back to
            // the current time when the model has none.
            return DBHelper.ExecuteSql("INSERT INTO t_bd_phone_pitures (" + Columns + ") VALUES (@Id, @name, @position, @sort, @path, @oper_date, @oper_id)",
                BdSql.P("@Id", model.Id), BdSql.P("@name", model.name), BdSql.P("@position", model.position), BdSql.P("@sort", model.sort),
                BdSql.P("@path", model.pitures_path), BdSql.P("@oper_date", model.oper_date ?? DateTime.Now), BdSql.P("@oper_id", model.oper_id));
        }

        public int Update(t_bd_phone_pitures model)
        {
            // Only name, position, sort and path change, so oper_date and oper_id keep the values
            // from the insert.
            return DBHelper.ExecuteSql("UPDATE t_bd_phone_pitures SET name = @name, position = @position, sort = @sort, pitures_path = @path WHERE Id = @Id",
                BdSql.P("@Id", model.Id), BdSql.P("@name", model.name), BdSql.P("@position", model.position), BdSql.P("@sort", model.sort),
                BdSql.P("@path", model.pitures_path));
        }

        public int Delete(string id)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_phone_pitures WHERE Id = @Id", BdSql.P("@Id", id));
        }
    }
}
