/*
 * Maps each member of an enum type to its Description text or, lacking one, its name, keyed by
 * integer value, by reading the public static fields that hold the members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace JalviNo.CalteNo.Common.Extensions
{
    /// <summary>
    /// 枚举扩展
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// 枚举的值与说明(Description, 没有时为名称), 按声明顺序
        /// </summary>
        public static Dictionary<int, string> GetEnumDescriptions(Type enumType)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute attr = field.GetCustomAttribute<DescriptionAttribute>();
                // Members sharing one value overwrite each other, so the last such field's text
                // wins.
                result[Convert.ToInt32(field.GetValue(null))] = attr == null ? field.Name : attr.Description;
            }
            return result;
        }
    }
}
