using System;
using JalviNo.CalteNo.Common;

namespace EVMETOR.Common
{
    /// <summary>
    /// The conversions the library and its callers name as EVMETOR.Common.SIString. They are
    /// JalviNo.CalteNo.Common.SIConverter's (null, DBNull and unreadable text give the default), as
    /// 013's own SIString passes them on too.
    /// </summary>
    public static class SIString
    {
        public static string TryStr(object obj)
        {
            return SIConverter.TryStr(obj);
        }

        public static string TryStr(object obj, string strDef)
        {
            return SIConverter.TryStr(obj, strDef);
        }

        public static decimal TryDec(object obj)
        {
            return SIConverter.TryDec(obj);
        }

        public static decimal TryDec(object obj, decimal decDef)
        {
            return SIConverter.TryDec(obj, decDef);
        }

        public static int TryInt(object obj)
        {
            return SIConverter.TryInt(obj);
        }

        public static int TryInt(object obj, int intDef)
        {
            return SIConverter.TryInt(obj, intDef);
        }

        public static long TryLong(object obj)
        {
            return SIConverter.TryLong(obj);
        }

        public static double TryDou(object obj, double douDef)
        {
            return SIConverter.TryDou(obj, douDef);
        }

        public static DateTime? TryDateTime(object obj)
        {
            return SIConverter.TryDateTime(obj);
        }

        public static DateTime TryDateTime(object obj, DateTime dtDef)
        {
            return SIConverter.TryDateTime(obj, dtDef);
        }

        /// <summary>
        /// Cut to len bytes, a Chinese character counting two.
        /// </summary>
        public static string GetString(string str, int len)
        {
            return SIConverter.GetString(str, len);
        }

        /// <summary>
        /// The stored form of a card balance (t_rm_vip_info.residual_amt): AmtDeEncrypt's, which the
        /// domain reads back with AmtDeEncrypt.Decrypt.
        /// </summary>
        public static string SaveEncrypt(string amount)
        {
            return AmtDeEncrypt.Encrypt(amount);
        }
    }
}
