using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 报表查询条件: the filters the report page sends (dic) turned into a parameterised WHERE.
    /// </summary>
    public class ReportFilter
    {
        private readonly StringBuilder _where = new StringBuilder();
        private readonly List<SqlParameter> _params = new List<SqlParameter>();

        public ReportFilter(Dictionary<string, JToken> dic)
        {
            Dic = dic ?? new Dictionary<string, JToken>();
        }

        public Dictionary<string, JToken> Dic { get; private set; }

        public List<SqlParameter> Params { get { return _params; } }

        /// <summary>" and ..." conditions added so far</summary>
        public string Where { get { return _where.ToString(); } }

        /// <summary>The first of the keys that holds a non-empty value ("ALL" counts as none).</summary>
        public string Str(params string[] keys)
        {
            foreach (string key in keys)
            {
                JToken token;
                if (Dic.TryGetValue(key, out token) && token != null && token.Type != JTokenType.Null)
                {
                    string value = token.ToString().Trim();
                    if (value != "" && value != "ALL")
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        public DateTime? Date(params string[] keys)
        {
            string value = Str(keys);
            DateTime date;
            return value != null && DateTime.TryParse(value, out date) ? date : (DateTime?)null;
        }

        public bool Yes(params string[] keys)
        {
            string value = (Str(keys) ?? "").ToLower();
            return value == "1" || value == "true";
        }

        /// <summary>Adds " and " + condition, where the condition names the parameter @name.</summary>
        public void Add(string condition, string name, object value)
        {
            _where.Append(" and ").Append(condition);
            _params.Add(new SqlParameter(name, value ?? DBNull.Value));
        }

        public void Add(string condition)
        {
            _where.Append(" and ").Append(condition);
        }

        /// <summary>column = @name when one of the keys has a value.</summary>
        public void Equal(string column, string name, params string[] keys)
        {
            string value = Str(keys);
            if (value != null)
            {
                Add(column + " = " + name, name, value);
            }
        }

        /// <summary>column between the date range beginDate (from its day) and endDate (to the end of its day).</summary>
        public void DateRange(string column)
        {
            DateTime? begin = Date("beginDate", "begin_date", "startDate", "start_date");
            DateTime? end = Date("endDate", "end_date");
            if (begin.HasValue)
            {
                Add(column + " >= @beginDate", "@beginDate", begin.Value.Date);
            }
            if (end.HasValue)
            {
                Add(column + " < @endDate", "@endDate", end.Value.Date.AddDays(1));
            }
        }

        /// <summary>
        /// 授权门店: the store column is one of the operator's branches, or a warehouse (its
        /// first four characters) of one; nothing when grants is null (every branch).
        /// </summary>
        public void Branches(string column, List<string> grants)
        {
            if (grants == null)
            {
                return;
            }
            if (grants.Count == 0)
            {
                Add("1 = 0");
                return;
            }
            List<string> names = new List<string>();
            for (int i = 0; i < grants.Count; i++)
            {
                names.Add("@grant" + i);
                _params.Add(new SqlParameter("@grant" + i, grants[i]));
            }
            string list = string.Join(", ", names);
            Add("(" + column + " in (" + list + ") or left(" + column + ", 4) in (" + list + "))");
        }
    }

    /// <summary>
    /// 报表应用服务 on a SQL query: the report names its rows' SQL (columns named after the DTO's
    /// properties); this base limits it to the operator's branches, sorts by a DTO column, pages
    /// it, sums its numbers into the totals row and exports it. Reports differing only in their
    /// grouping pass the grouping to one shared query.
    /// </summary>
    public abstract class SqlReportAppService<TDTO> : BaseReportAppService<TDTO> where TDTO : class, new()
    {
        /// <summary>
        /// The SQL of every row of the report; f holds the filters and collects the parameters;
        /// grantBranches is null when the operator sees every branch.
        /// </summary>
        protected abstract string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo);

        /// <summary>Every row of the report under the filters, in the query's order.</summary>
        public virtual List<TDTO> QueryAll(Dictionary<string, JToken> dic, string operId, string branchNo, bool isArea, string areaNo)
        {
            ReportFilter f = new ReportFilter(dic);
            string sql = BuildSql(f, GrantBranchNos(operId, branchNo, isArea, areaNo), operId, branchNo);
            return SqlRows<TDTO>(sql, f.Params);
        }

        public override List<TDTO> Query(int fromNo, int toNo, string sort, bool sortType, Dictionary<string, JToken> dic,
            string operId, string branchNo, string tradeType, bool isArea, string areaNo, DateTime? sumTime)
        {
            List<TDTO> list = QueryAll(dic, operId, branchNo, isArea, areaNo);
            PropertyInfo key = string.IsNullOrEmpty(sort) ? null : typeof(TDTO).GetProperty(sort, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (key != null)
            {
                list = OrderList(list, e => key.GetValue(e, null), sortType);
            }
            int skip = Math.Max(fromNo, 1) - 1;
            long take = (long)toNo - skip;
            return list.Skip(skip).Take((int)Math.Min(take, int.MaxValue)).ToList();
        }

        /// <summary>合计行: the sum of every number column but prices and rates; the first text column says 合计.</summary>
        public override TDTO QueryReportSum(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, out int total, out DateTime? time)
        {
            List<TDTO> list = QueryAll(dic, operId, branchNo, isArea, areaNo);
            total = list.Count;
            time = DateTime.Now;
            TDTO sum = new TDTO();
            bool labelled = false;
            foreach (PropertyInfo p in typeof(TDTO).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || p.Name.Contains("price") || p.Name.Contains("rate"))
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (type == typeof(decimal))
                {
                    p.SetValue(sum, list.Sum(e => (decimal?)p.GetValue(e, null) ?? 0m), null);
                }
                else if (type == typeof(int))
                {
                    p.SetValue(sum, list.Sum(e => (int?)p.GetValue(e, null) ?? 0), null);
                }
                else if (type == typeof(string) && !labelled)
                {
                    p.SetValue(sum, "合计", null);
                    labelled = true;
                }
            }
            return sum;
        }

        /// <summary>生成合计: the totals are computed with each query, so building them only checks the query runs.</summary>
        public override bool CreateReportSum(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, out string message)
        {
            QueryAll(dic, operId, branchNo, isArea, areaNo);
            message = "";
            return true;
        }
    }

    public partial class BaseAppService
    {
        /// <summary>
        /// Runs sql with its parameters and maps each row onto a new T, column to the property of
        /// the same name (case ignored), converting the value to the property's type.
        /// </summary>
        protected List<T> SqlRows<T>(string sql, IEnumerable<SqlParameter> parameters) where T : class, new()
        {
            DataTable table = SqlTable(sql, parameters);
            List<T> list = new List<T>();
            var map = table.Columns.Cast<DataColumn>()
                .Select(c => new { c, p = typeof(T).GetProperty(c.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) })
                .Where(x => x.p != null && x.p.CanWrite).ToList();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (var x in map)
                {
                    object value = row[x.c];
                    if (value == DBNull.Value)
                    {
                        continue;
                    }
                    Type target = Nullable.GetUnderlyingType(x.p.PropertyType) ?? x.p.PropertyType;
                    if (target == typeof(DateTime) && value is string)
                    {
                        value = DateTime.Parse((string)value);
                    }
                    x.p.SetValue(item, target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target), null);
                }
                list.Add(item);
            }
            return list;
        }

        protected DataTable SqlTable(string sql, IEnumerable<SqlParameter> parameters)
        {
            using (var repository = CreateRepository())
            {
                DbConnection connection = repository.Database.Connection;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (SqlParameter p in parameters)
                    {
                        command.Parameters.Add(new SqlParameter(p.ParameterName, p.Value));
                    }
                    DataTable table = new DataTable();
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                    return table;
                }
            }
        }
    }
}

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 报表分组: the columns each grouping selects and groups by, over a source "o" that has the
    /// columns the grouping names (branch_no, supcust_no, item_no, sheet_no, card_id, sale_man ...),
    /// and the lookups (branch, supplier, item, class, big class, brand, salesman) they read.
    /// </summary>
    public static class ReportGrouping
    {
        private static readonly Dictionary<string, string[]> Columns = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "branch", new[] { "o.branch_no", "b.branch_name" } },
            { "supply", new[] { "o.supcust_no", "s.sup_name" } },
            { "item", new[] { "o.item_no", "i.item_name", "i.unit_no" } },
            { "class", new[] { "i.item_clsno", "c.item_clsname" } },
            { "bigclass", new[] { "bc.item_clsno", "bc.item_clsname" } },
            { "brand", new[] { "i.item_brand", "br.item_brandname" } },
            { "sheet", new[] { "o.sheet_no", "o.oper_date", "o.branch_no", "b.branch_name", "o.supcust_no", "s.sup_name" } },
            { "supplyitem", new[] { "o.supcust_no", "s.sup_name", "o.item_no", "i.item_name", "i.unit_no" } },
            { "vip", new[] { "o.card_id", "o.vip_name" } },
            { "vipflow", new[] { "o.card_id", "o.vip_name", "o.flow_no", "o.oper_date", "o.branch_no", "b.branch_name" } },
            { "vipitem", new[] { "o.flow_no", "o.oper_date", "o.card_id", "o.vip_name", "o.item_no", "i.item_name", "i.unit_no" } },
            { "saleman", new[] { "o.sale_man", "sm.sale_name" } },
            { "salemanitem", new[] { "o.sale_man", "sm.sale_name", "o.flow_no", "o.oper_date", "o.item_no", "i.item_name" } },
        };

        private static readonly string[][] Joins =
        {
            new[] { "b.", " left join t_bd_branch_info b on b.branch_no = o.branch_no" },
            new[] { "s.", " left join t_bd_supcust_info s on s.supcust_no = o.supcust_no" },
            new[] { "i.", " left join t_bd_item_info i on i.item_no = o.item_no" },
            new[] { "c.", " left join t_bd_item_cls c on c.item_clsno = i.item_clsno" },
            new[] { "bc.", " left join t_bd_item_cls bc on bc.item_clsno = left(i.item_clsno, 2)" },
            new[] { "br.", " left join t_bd_item_brand br on br.item_brand = i.item_brand" },
            new[] { "sm.", " left join t_rm_saleman sm on sm.sale_id = o.sale_man" },
        };

        /// <summary>
        /// select (grouping's columns), sums from (source) o ... group by the columns, ordered by them.
        /// </summary>
        public static string Grouped(string source, string grouping, string sums)
        {
            string[] columns;
            if (!Columns.TryGetValue(grouping, out columns))
            {
                throw new ArgumentException("grouping " + grouping);
            }
            string cols = string.Join(", ", columns);
            string text = cols + " " + sums;
            StringBuilder sql = new StringBuilder("select ").Append(cols).Append(", ").Append(sums).Append(" from (").Append(source).Append(") o");
            bool needItem = text.Contains("c.") || text.Contains("bc.") || text.Contains("br.");
            foreach (string[] join in Joins)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(text, @"\b" + System.Text.RegularExpressions.Regex.Escape(join[0])) || (join[0] == "i." && needItem))
                {
                    sql.Append(join[1]);
                }
            }
            return sql.Append(" group by ").Append(cols).Append(" order by ").Append(cols).ToString();
        }
    }
}
