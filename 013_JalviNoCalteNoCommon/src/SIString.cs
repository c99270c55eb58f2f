/*
 * Static pass-throughs to SIConverter's TryStr, TryDec and TryDateTime; each returns exactly what
 * SIConverter returns for the same object.
 */
using System;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 类型转换(同 SIConverter)
    /// </summary>
    public static class SIString
    {
        public static string TryStr(object obj)
        {
            return SIConverter.TryStr(obj);
        }

        public static decimal TryDec(object obj)
        {
            return SIConverter.TryDec(obj);
        }

        public static DateTime? TryDateTime(object obj)
        {
            return SIConverter.TryDateTime(obj);
        }
    }
}
