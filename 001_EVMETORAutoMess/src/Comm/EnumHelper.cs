/*
 * Extension that turns an enum value into its DescriptionAttribute text, falling back to the
 * member name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// 枚举帮助类
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// 取枚举值的 Description 特性文字，没有特性时返回枚举名
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            // No field matches when the value is undefined or a combination of flags, because
            // ToString then yields a number or a comma list.
            if (field == null)
                return name;
            DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr == null ? name : attr.Description;
        }
    }
}
