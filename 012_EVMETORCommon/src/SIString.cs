using System;
using JalviNo.CalteNo.Common;

namespace EVMETOR.Common
{
    /// <summary>
    /// The conversions the library and its callers name as EVMETOR.Common.SIString (the pages also call them
    /// as extensions: row["x"].TryStr(), "1".TryInt()). They are
    /// JalviNo.CalteNo.Common.SIConverter's (null, DBNull and unreadable text give the default), as
    /// 013's own SIString passes them on too.
    /// </summary>
    public static class SIString
    {
        public static string TryStr(this object obj)
        {
            return SIConverter.TryStr(obj);
        }

        public static string TryStr(this object obj, string strDef)
        {
            return SIConverter.TryStr(obj, strDef);
        }

        public static decimal TryDec(this object obj)
        {
            return SIConverter.TryDec(obj);
        }

        public static decimal TryDec(this object obj, decimal decDef)
        {
            return SIConverter.TryDec(obj, decDef);
        }

        public static int TryInt(this object obj)
        {
            return SIConverter.TryInt(obj);
        }

        public static int TryInt(this object obj, int intDef)
        {
            return SIConverter.TryInt(obj, intDef);
        }

        public static long TryLong(this object obj)
        {
            return SIConverter.TryLong(obj);
        }

        public static double TryDou(this object obj, double douDef)
        {
            return SIConverter.TryDou(obj, douDef);
        }

        public static DateTime? TryDateTime(this object obj)
        {
            return SIConverter.TryDateTime(obj);
        }

        public static DateTime TryDateTime(this object obj, DateTime dtDef)
        {
            return SIConverter.TryDateTime(obj, dtDef);
        }

        public static double TryDou(this object obj)
        {
            return SIConverter.TryDou(obj);
        }

        /// <summary>
        /// The stored form of a password (t_sys_operator.oper_pw), as SIConverter keeps it.
        /// </summary>
        public static string Encrypt(string source)
        {
            return SIConverter.Encrypt(source);
        }

        public static string Decrypt(string source)
        {
            return SIConverter.Decrypt(source);
        }

        /// <summary>全角转半角</summary>
        public static string ToDBC(string input)
        {
            return SIConverter.ToDBC(input);
        }

        public static string DESDecrypt(string encryptedValue)
        {
            return SIConverter.DESDecrypt(encryptedValue);
        }

        public static string DESDecrypt(string encryptedValue, string key)
        {
            return SIConverter.DESDecrypt(encryptedValue, key);
        }

        /// <summary>
        /// Length in bytes, a Chinese character (GB2312) counting two.
        /// </summary>
        public static int GetByteLength(string str)
        {
            return System.Text.Encoding.GetEncoding("gb2312").GetByteCount(str ?? string.Empty);
        }

        /// <summary>
        /// 大写金额: an amount in Chinese capital numerals, to the fen (e.g. 1005.30 gives
        /// 壹仟零伍元叁角整); text that is no number gives empty.
        /// </summary>
        public static string MoneyToChinese(string amount)
        {
            decimal value;
            if (!decimal.TryParse((amount ?? string.Empty).Replace(",", ""), out value))
            {
                return string.Empty;
            }
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            const string units = "元拾佰仟万拾佰仟亿拾佰仟";
            string sign = value < 0 ? "负" : string.Empty;
            long fen = (long)Math.Round(Math.Abs(value) * 100, MidpointRounding.AwayFromZero);
            long yuan = fen / 100;
            int jiao = (int)(fen / 10 % 10), cent = (int)(fen % 10);
            var sb = new System.Text.StringBuilder();
            string integer = yuan.ToString();
            bool zero = false;
            for (int i = 0; i < integer.Length; i++)
            {
                int d = integer[i] - '0';
                int pos = integer.Length - 1 - i;
                if (d == 0)
                {
                    zero = true;
                    if (pos % 4 == 0 && pos > 0 && !(sb.Length > 0 && (sb[sb.Length - 1] == '万' || sb[sb.Length - 1] == '亿')))
                    {
                        sb.Append(units[pos]);
                        zero = false;
                    }
                    continue;
                }
                if (zero && sb.Length > 0) sb.Append('零');
                zero = false;
                sb.Append(digits[d]).Append(units[pos]);
            }
            if (yuan == 0) sb.Clear();
            else if (integer[integer.Length - 1] == '0') sb.Append('元');
            if (jiao == 0 && cent == 0) return sign + (yuan == 0 ? "零元" : sb.ToString()) + "整";
            if (jiao > 0) sb.Append(digits[jiao]).Append('角');
            else if (yuan > 0) sb.Append('零');
            if (cent > 0) sb.Append(digits[cent]).Append('分');
            else sb.Append('整');
            return sign + sb.ToString();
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
