using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace EVMETOR.Common
{
    /// <summary>
    /// The table conversions the pages call as extensions: a table as JSON (an array of row objects, for the
    /// print pages) and a list as a table (a column per public property).
    /// </summary>
    public static class DataExtensions
    {
        public static string ToJson(this DataTable dt)
        {
            return JsonConvert.SerializeObject(dt);
        }

        public static DataTable ToDataTable<T>(this IEnumerable<T> list)
        {
            var dt = new DataTable(typeof(T).Name);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            foreach (PropertyInfo p in properties)
            {
                System.Type type = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                dt.Columns.Add(p.Name, type);
            }
            foreach (T item in list ?? Enumerable.Empty<T>())
            {
                dt.Rows.Add(properties.Select(p => p.GetValue(item, null) ?? System.DBNull.Value).ToArray());
            }
            return dt;
        }
    }
}
