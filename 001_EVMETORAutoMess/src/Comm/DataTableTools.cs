/*
 * Maps each DataTable row to a new T by copying every column whose name matches a writable public
 * instance property, converting the value to the property's type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// DataTable 转换
    /// </summary>
    public static class DataTableTools
    {
        /// <summary>
        /// 按列名与属性名（不分大小写）把每行转成一个对象，DBNull 留为默认值
        /// </summary>
        public static List<T> DataTableToList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            if (dt == null)
                return list;
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (PropertyInfo prop in props)
                {
                    // Read-only properties, and properties with no same-named column, keep their
                    // default value.
                    if (!prop.CanWrite || !dt.Columns.Contains(prop.Name))
                        continue;
                    object value = row[prop.Name];
                    if (value == null || value == DBNull.Value)
                        continue;
                    // For a Nullable<int> property the target type is int, so a decimal column
                    // value 5 becomes 5 through Convert.ChangeType; values already of that type
                    // are assigned as they are.
                    Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    prop.SetValue(item, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
                }
                list.Add(item);
            }
            return list;
        }
    }
}
