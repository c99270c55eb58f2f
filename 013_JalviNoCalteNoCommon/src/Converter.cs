/*
 * Converts loosely typed database values into typed results. Get coerces a single value to T, with
 * fallbacks for DBNull, null and failed conversions. ToModel maps each column of a DataRow onto
 * the public property of a new T whose name matches, ignoring case. GetModelList repeats ToModel
 * for every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace JalviNo.CalteNo.Common
{
    public static class Converter
    {
        public static T Get<T>(object obj, T defaultValue = default(T)) where T : IConvertible
        {
            // DBNull returns the caller's default before any type-specific handling.
            if (obj is DBNull)
            {
                return defaultValue;
            }

            // For DateTime, a value equal to DateTime.MinValue is replaced by the fixed timestamp
            // in the literal, and an unconvertible input returns defaultValue. Other values fall
            // through to the general conversion below.
            if (typeof(T).ToString() == "System.DateTime")
            {
                if (Convert.IsDBNull(obj))
                {
                    return (T)Convert.ChangeType("1970-01-01 00:00:00", typeof(T));
                }

                try
                {
                    if ((DateTime)Convert.ChangeType(obj, typeof(DateTime)) == DateTime.MinValue)
                    {
                        return (T)Convert.ChangeType("1970-01-01 00:00:00", typeof(T));
                    }
                }
                catch
                {
                    return defaultValue;
                }
            }
            if (typeof(T).ToString() == "System.String")
            {
                // For string, a null input converts to null and is turned into an empty string
                // instead.
                if ((string)Convert.ChangeType(obj, typeof(string)) == null)
                {
                    return (T)Convert.ChangeType("", typeof(T));
                }
            }

            if (obj == null)
            {
                return defaultValue;
            }

            try
            {
                // Any conversion failure, such as "abc" to int, is swallowed and defaultValue is
                // returned.
                return (T)Convert.ChangeType(obj, typeof(T));
            }
            catch
            {
            }

            return defaultValue;
        }

        public static T ToModel<T>(this DataRow dr) where T : class, new()
        {
            string name = string.Empty;
            T t = new T();
            Type type = t.GetType();
            PropertyInfo p;
            foreach (DataColumn dc in dr.Table.Columns)
            {
                // Columns with no matching property are skipped, so extra columns in the table are
                // harmless.
                p = type.GetProperty(dc.ColumnName,
                                     BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (p == null)
                {
                    continue;
                }
                name = p.Name;

                if (p.CanWrite)
                {
                    object value = dr[name];
                    //判断值如果为DBNull或是为空字符串时不进行赋值
                    if (value != DBNull.Value && value.ToString() != "")
                    {
                        // Enums are parsed from the value's text, so a column holding 2 or a
                        // member name both map. An unknown name makes Enum.Parse throw.
                        if (p.PropertyType.IsEnum)
                        {
                            p.SetValue(t, Enum.Parse(p.PropertyType, string.Format("{0}", value)), null);
                        }
                        else
                        {
                            // Nullable properties convert to their underlying type, for example an
                            // int column into an int? property, because ChangeType cannot target
                            // Nullable<T> directly.
                            p.SetValue(t, Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, null), null);
                        }
                    }
                }
            }
            return t;
        }

        public static IList<T> GetModelList<T>(this DataTable dt) where T : class, new()
        {
            // Returns null rather than an empty list for a null or row-less table, so callers must
            // check for null.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            IList<T> list = new List<T>();

            foreach (DataRow dr in dt.Rows)
            {
                list.Add(dr.ToModel<T>());
            }
            return list;
        }
    }
}
