/*
 * Extension-method forms of SIConverter's TryInt, TryDec, TryStr and TryDateTime; each passes the
 * object and any default straight through, so results equal the static calls.
 */
using System;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 类型转换扩展方法(同 SIConverter), e.g. <c>value.TryInt(30)</c>
    /// </summary>
    public static class SIConverterExtensions
    {
        public static int TryInt(this object obj, int defInt)
        {
            return SIConverter.TryInt(obj, defInt);
        }

        public static decimal TryDec(this object obj)
        {
            return SIConverter.TryDec(obj);
        }

        public static string TryStr(this object obj)
        {
            return SIConverter.TryStr(obj);
        }

        public static DateTime? TryDateTime(this object obj)
        {
            return SIConverter.TryDateTime(obj);
        }
    }
}
