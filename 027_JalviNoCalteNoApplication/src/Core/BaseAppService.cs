using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 应用服务基类: every app service reads and writes through a fresh EvmetorRepository and
    /// maps entities to DTOs by property name.
    /// </summary>
    public partial class BaseAppService
    {
        protected EvmetorRepository CreateRepository()
        {
            return new EvmetorRepository();
        }

        /// <summary>
        /// Copies every readable property of source onto the writable property of the same name
        /// of a new TDest; nullable and plain forms of one type are converted.
        /// </summary>
        public static TDest Map<TDest>(object source) where TDest : class, new()
        {
            if (source == null)
            {
                return null;
            }
            TDest dest = new TDest();
            CopyTo(source, dest);
            return dest;
        }

        public static List<TDest> MapList<TDest>(IEnumerable<object> source) where TDest : class, new()
        {
            return source.Select(Map<TDest>).ToList();
        }

        public static void CopyTo(object source, object dest)
        {
            foreach (PropertyInfo sp in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo dp = dest.GetType().GetProperty(sp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (dp == null || !dp.CanWrite || !sp.CanRead || sp.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object value = sp.GetValue(source, null);
                Type target = Nullable.GetUnderlyingType(dp.PropertyType) ?? dp.PropertyType;
                Type from = Nullable.GetUnderlyingType(sp.PropertyType) ?? sp.PropertyType;
                if (value == null)
                {
                    if (!dp.PropertyType.IsValueType || Nullable.GetUnderlyingType(dp.PropertyType) != null)
                    {
                        dp.SetValue(dest, null, null);
                    }
                    continue;
                }
                if (target.IsAssignableFrom(from))
                {
                    dp.SetValue(dest, value, null);
                }
                else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    dp.SetValue(dest, Convert.ChangeType(value, target), null);
                }
            }
        }

        /// <summary>
        /// The value of a property by name, or null when the type has no such property.
        /// </summary>
        public static object GetValue(object obj, string property)
        {
            if (obj == null || string.IsNullOrEmpty(property))
            {
                return null;
            }
            PropertyInfo p = obj.GetType().GetProperty(property);
            return p == null ? null : p.GetValue(obj, null);
        }

        /// <summary>
        /// Sets a property by name when the type has it; returns whether it was set.
        /// </summary>
        public static bool SetValue(object obj, string property, object value)
        {
            PropertyInfo p = obj.GetType().GetProperty(property);
            if (p == null || !p.CanWrite)
            {
                return false;
            }
            Type target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            p.SetValue(obj, value == null ? null : Convert.ChangeType(value, target), null);
            return true;
        }

        /// <summary>
        /// Orders in memory by a key; anonymous-type keys (new { x = e.x }) order by their one value.
        /// </summary>
        public static List<T> OrderList<T>(List<T> list, Func<T, object> key, bool asc)
        {
            Func<T, object> plain = e =>
            {
                object k = key(e);
                if (k != null && k.GetType().Name.Contains("AnonymousType"))
                {
                    PropertyInfo first = k.GetType().GetProperties().FirstOrDefault();
                    return first == null ? null : first.GetValue(k, null);
                }
                return k;
            };
            return asc ? list.OrderBy(plain).ToList() : list.OrderByDescending(plain).ToList();
        }

        /// <summary>
        /// One page of a list: page and rows start at 1; null page or rows returns the whole list.
        /// </summary>
        public static List<T> Page<T>(List<T> list, int? page, int? rows)
        {
            if (!page.HasValue || !rows.HasValue)
            {
                return list;
            }
            return list.Skip((page.Value - 1) * rows.Value).Take(rows.Value).ToList();
        }

        /// <summary>
        /// 导出: writes the table as an Excel file under Export/ of the application folder and
        /// returns its path relative to that folder.
        /// </summary>
        public string ExportTable(DataTable dt, string name)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Export");
            Directory.CreateDirectory(dir);
            string fileName = name + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xls";
            ExcelHelper.GenerateExcel(dt, Path.Combine(dir, fileName));
            return "Export/" + fileName;
        }

        /// <summary>
        /// A table with one column per public property of T and one row per item.
        /// </summary>
        public static DataTable ToDataTable<T>(IEnumerable<T> items)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in props)
            {
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            foreach (T item in items)
            {
                dt.Rows.Add(props.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            }
            return dt;
        }
    }
}
