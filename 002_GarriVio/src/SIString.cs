using System;
using System.Text;

namespace GarriVio
{
    /// <summary>
    /// Safe conversions of grid, file and database values: null, DBNull and text that does not
    /// parse give the default.
    /// </summary>
    public static class SIString
    {
        public static string TryStr(object obj)
        {
            return TryStr(obj, string.Empty);
        }

        public static string TryStr(object obj, string strDef)
        {
            if (obj == null || obj == DBNull.Value)
                return strDef;
            return obj.ToString();
        }

        public static decimal TryDec(object obj)
        {
            return TryDec(obj, decimal.Zero);
        }

        public static decimal TryDec(object obj, decimal decDef)
        {
            decimal dec;
            if (obj == null || obj == DBNull.Value || !decimal.TryParse(obj.ToString().Trim(), out dec))
                return decDef;
            return dec;
        }

        public static int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }

        public static int TryInt(object obj, int intDef)
        {
            int val;
            if (obj == null || obj == DBNull.Value || !int.TryParse(obj.ToString().Trim(), out val))
                return intDef;
            return val;
        }

        public static long TryLong(object obj)
        {
            long val;
            if (obj == null || obj == DBNull.Value || !long.TryParse(obj.ToString().Trim(), out val))
                return 0L;
            return val;
        }

        public static short TryShort(object obj)
        {
            short val;
            if (obj == null || obj == DBNull.Value || !short.TryParse(obj.ToString().Trim(), out val))
                return 0;
            return val;
        }

        /// <summary>
        /// Cuts the text to at most len bytes in GB2312, the encoding of the scanner files, so a
        /// Chinese character (two bytes) is never split. Null gives "".
        /// </summary>
        public static string GetString(string str, int len)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            Encoding gb = Encoding.GetEncoding("GB2312");
            int bytes = 0;
            for (int i = 0; i < str.Length; i++)
            {
                bytes += gb.GetByteCount(str.Substring(i, 1));
                if (bytes > len)
                    return str.Substring(0, i);
            }
            return str;
        }
    }
}
