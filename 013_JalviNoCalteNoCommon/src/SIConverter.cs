/*
 * Static helpers that turn loosely typed values, such as DataTable cells, DBNull and strings, into
 * typed results with fallbacks. They also pad or cut strings by byte width, convert full-width
 * text to half-width, and provide a character-shift cipher, DES, octal text encoding, and checks
 * for Chinese text and mobile numbers. In the numeric and bool Try methods, null, DBNull and the
 * empty string yield the default, and a failed parse also yields the default. The one-argument
 * TryInt, TryLong, TryDec, TryDou, TryStr, TryBool, DESEncrypt and DESDecrypt forward to their
 * two-argument forms.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;

namespace JalviNo.CalteNo.Common
{
    public class SIConverter
    {


        ///   <summary> 
        ///   DataTable转成List
        ///   </summary> 
        ///   <typeparam   name="T">实体</typeparam>
        ///   <param   name="dt">DataTable</param> 
        ///   <returns></returns> 
        public static IList<T> ConvertToModel<T>(DataTable dt) where T : new()
        {
            // 定义集合    
            IList<T> ts = new List<T>();

            // 获得此模型的类型   
            if (dt == null)
                return ts;
            string tempName = "";
            // Each row yields one new T. A property is filled only when the table has a column of
            // that name, the property has a setter and the cell is not DBNull; otherwise it keeps
            // what the parameterless constructor set.
            foreach (DataRow dr in dt.Rows)
            {
                T t = new T();
                // 获得此模型的公共属性      
                PropertyInfo[] propertys = t.GetType().GetProperties();
                foreach (PropertyInfo pi in propertys)
                {
                    tempName = pi.Name;  // 检查DataTable是否包含此列 
                    if (dt.Columns.Contains(tempName))
                    {
                        if (!pi.CanWrite) continue;
                        // The cell value is assigned as it is, so a column type that the property
                        // cannot accept makes SetValue throw and ends the whole conversion.
                        object value = dr[tempName];
                        if (value != DBNull.Value)
                            pi.SetValue(t, value, null);
                    }
                }
                ts.Add(t);
            }
            return ts;
        }
        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public static int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }
        public static int TryInt(object obj, int defInt)
        {
            int tempInt;
            // Only null, DBNull and the exact empty string count as missing. Whitespace or other
            // text goes on to the parsers and falls back to defInt when they fail.
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defInt;
            }
            // The full-width yuan sign and the dollar sign are removed anywhere in the text, so
            // "$1200" parses as 1200.
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            // int.TryParse rejects a decimal point, so text that contains one is first read as
            // decimal and truncated toward zero: "12.9" becomes 12 and "-3.7" becomes -3. A result
            // outside the int range still returns defInt.
            if (obj.ToString().Contains("."))
            {
                decimal tmpDec;
                if (decimal.TryParse(obj.ToString(), out tmpDec))
                {
                    obj = decimal.Truncate(tmpDec);
                }
            }
            if (int.TryParse(obj.ToString(), out tempInt))
            {
                return tempInt;
            }
            return defInt;
        }

        /// <summary>
        /// 获取数字
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public static long TryLong(object obj)
        {
            return TryLong(obj, 0);
        }
        /// <summary>
        /// Follows the same steps as TryInt but parses into long, so "9876543210.7" gives
        /// 9876543210.
        /// </summary>
        public static long TryLong(object obj, int defLong)
        {
            long tempInt;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defLong;
            }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            if (obj.ToString().Contains("."))
            {
                decimal tmpDec;
                if (decimal.TryParse(obj.ToString(), out tmpDec))
                {
                    obj = decimal.Truncate(tmpDec);
                }
            }
            if (long.TryParse(obj.ToString(), out tempInt))
            {
                return tempInt;
            }
            return defLong;
        }

        public static decimal TryDec(object obj)
        {
            return TryDec(obj, 0);
        }
        public static decimal TryDec(object obj, decimal defDec)
        {
            decimal tempDec;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defDec;
            }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            // No truncation is done here, so "￥12.50" yields 12.50.
            if (decimal.TryParse(obj.ToString(), out tempDec))
            {
                return tempDec;
            }
            return defDec;
        }

        public static double TryDou(object obj)
        {
            return TryDou(obj, 0);
        }
        public static double TryDou(object obj, double defDou)
        {
            double tempDou;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defDou;
            }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            if (Double.TryParse(obj.ToString(), out tempDou))
            {
                return tempDou;
            }
            return defDou;
        }
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public static string TryStr(object obj)
        {
            return TryStr(obj, string.Empty);
        }
        public static string TryStr(object obj, string defstr)
        {
            // Only null and DBNull fall back to defstr. An empty string is returned as it is.
            if (Object.Equals(obj, DBNull.Value) || obj == null)
            {
                return defstr;
            }
            return obj.ToString();
        }
        /// <summary>
        /// 获取DateTime
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime? TryDateTime(object obj)
        {
            if (Object.Equals(obj, DBNull.Value) || obj == null || Object.Equals(obj, string.Empty))
            {
                return null;
            }
            // This overload has no catch, so text that Convert.ToDateTime cannot read throws here.
            // The overload below returns defDt for the same input.
            return Convert.ToDateTime(obj);
        }
        public static DateTime TryDateTime(object obj, DateTime defDt)
        {
            try
            {
                if (Object.Equals(obj, DBNull.Value) || obj == null || Object.Equals(obj, string.Empty))
                {
                    return defDt;
                }
                return Convert.ToDateTime(obj);
            }
            catch
            {
                return defDt;
            }
        }

        /// <summary>
        /// 全角转换为半角
        /// </summary>
        public static string ToDBC(string input)
        {
            // Code 12288, the ideographic space, becomes a plain space. Codes 65281 to 65374 are
            // the full-width forms of printable ASCII and move down by 65248, so 'Ａ' (65313)
            // becomes 'A' (65). A null input throws.
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 获取固定长度的字符串
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="len">要截短的长度</param>
        public static string GetString(string str, int len)
        {
            string sReturnStr = string.Empty;
            // Encoding.Default decides whether to cut. The loop decides where to cut, counting a
            // character above code 255 as two units and any other character as one.
            int iLength = Encoding.Default.GetByteCount(str);
            int tempLen = str.Length;
            //按原始长度重建字符串

            int count = 0; //当前的字符数
            int blank = 0; //当前空格数

            if (iLength > len)  //需要进行截取
            {
                for (int i = 0; i < tempLen; i++)
                {
                    if (Convert.ToInt32(str.ToCharArray()[i]) > 255)
                        count = count + 2;
                    else
                        count = count + 1;

                    // A character that would pass len is left out, and one that lands exactly on
                    // len is kept. For "中文ab" with len 3, count goes 2 then 4, so blank is 1 and
                    // the result is "中".
                    if (count > len)
                    {
                        blank = i;
                        break;
                    }
                    else if (count == len)
                    {
                        blank = i + 1;
                        break;
                    }
                }

                if (blank >= 0)
                    sReturnStr = str.Substring(0, blank);
            }
            else
            {
                sReturnStr = str;
            }

            return sReturnStr;
        }

        /// <summary>
        /// 获得固定长度的字符串，要判断空格是在左边还是在右边
        /// </summary>
        /// <param name="str">需要格式化的字符串</param>
        /// <param name="count">截取的长度</param>
        /// <param name="IsRight">是否在右边</param>
        /// <param name="IsDel">是否需要删减</param>
        /// <returns></returns>
        public static string GetString(string str, int count, bool isRight, bool isDel)
        {
            // Null becomes empty through TryStr, and the text is trimmed before it is measured, so
            // padding is computed on the trimmed text.
            str = TryStr(str).Trim();
            string tempStr = string.Empty;
            int iLength = Encoding.Default.GetByteCount(str);

            // Text longer than count bytes is cut only when isDel is true. Otherwise it comes back
            // longer than count, with no padding.
            if (iLength > count)
            {
                //需要进行截取 
                if (isDel)
                {
                    tempStr = GetString(str, count);
                }
                else
                {
                    tempStr = str;
                }
                return tempStr;
            }

            if (iLength == count)
            {
                tempStr = str;
                return tempStr;
            }
            else
            {
                tempStr = str;
                // One space is added for each missing byte. With count 5, "ab" gives "ab   " when
                // isRight is true and "   ab" when it is false.
                if (isRight)
                {
                    //补空格在右边
                    for (int i = 0; i < count - iLength; i++)
                    {
                        tempStr += " ";
                    }
                }
                else
                {
                    //补空格在左边
                    for (int i = 0; i < count - iLength; i++)
                    {
                        tempStr = " " + tempStr;
                    }
                }

                return tempStr;
            }
        }

        /// <summary>
        /// 转换为布尔值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool TryBool(object obj)
        {
            return TryBool(obj, false);
        }
        public static bool TryBool(object obj, bool decDef)
        {
            bool temp;
            if (Object.Equals(obj, DBNull.Value) || obj == null || Object.Equals(obj, string.Empty))
            {
                return decDef;
            }
            // bool.TryParse accepts only "true" or "false" in any letter case, so "1" or "yes"
            // returns decDef.
            if (bool.TryParse(obj.ToString(), out temp))
            {
                return temp;
            }
            return decDef;
        }
        /// <summary>
        /// 快速转换
        /// </summary>
        /// <param name="obj">数据</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static T Get<T>(object obj, T defaultValue = default(T)) where T : IConvertible
        {
            if (obj is DBNull)
            {
                return defaultValue;
            }
            if (typeof(T).ToString().Equals(typeof(DateTime).ToString()))
            {
                if (Convert.IsDBNull(obj))
                {
                    return (T)Convert.ChangeType(DateTime.MinValue, typeof(T));
                }
                if (obj is DateTime && (DateTime)obj == DateTime.MinValue)
                {
                    return (T)Convert.ChangeType(DateTime.MinValue, typeof(T));
                }
            }
            else if (typeof(T).ToString().Equals(typeof(string).ToString()))
            {
                // When T is string and obj is null, ChangeType gives null, so the result is
                // string.Empty and not defaultValue.
                if ((string)Convert.ChangeType(obj, typeof(string)) == null)
                {
                    return (T)Convert.ChangeType(string.Empty, typeof(T));
                }
            }

            if (obj == null)
            {
                return (defaultValue);
            }
            // Get<int>("42") gives 42. Get<int>("x", 5) throws inside the try and returns 5.
            try
            {
                return (T)Convert.ChangeType(obj, typeof(T));
            }
            catch
            {
                //有可能会发生转换错误
            }
            return defaultValue;
        }


        /// <summary>
        /// Each top-level property name maps to its JToken value, and nested objects stay as
        /// tokens. A null JObject gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, JToken> ToDictionary(JObject data)
        {
            Dictionary<string, JToken> Result = new Dictionary<string, JToken>();
            if (data == null)
            {
                return Result;
            }
            foreach (JProperty prop in data.Properties())
            {
                Result.Add(prop.Name, prop.Value);
            }
            return Result;
        }


        /// <summary>
        ///  用于数据库操作
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static object SqlNull(object obj)
        {
            // Maps null to DBNull.Value for use as an ADO.NET parameter value. Any other value,
            // including DBNull, is returned unchanged.
            if (obj == null)
            {
                return DBNull.Value;
            }
            return obj;
        }
        /// <summary>
        /// 用于加密解密
        /// 解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Decrypt(string source)
        {
            // Undoes Encrypt in reverse order: it first removes the shift at each position, then
            // reverses the characters. A null source throws here.
            if (source.Length == 0)
            {
                return "";
            }
            char[] c = source.ToCharArray();
            int length = c.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // The shift uses the same formula as Encrypt. For length 3 the shifts at positions
                // 0, 1 and 2 are 0, -2 and -4, and subtracting them restores the reversed text.
                char d = Convert.ToChar(Convert.ToInt16(c[i]) - (((length - (i + 1)) - 2) * 2));
                sb.Append(d);
            }
            c = sb.ToString().ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // Only indexes in the first half swap with their mirror, so each pair swaps once.
                // In odd-length text the middle character stays in place.
                if (i <= (c.Length / 2) - 1)
                {
                    char tt = c[i];
                    c[i] = c[c.Length - 1 - i];
                    c[c.Length - 1 - i] = tt;
                }
            }
            return new string(c);
        }
        /// <summary>
        /// 用于加密文本
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Encrypt(string source)
        {
            if (source.Length == 0)
            {
                return "";
            }
            // Reverses the text, then shifts each character by ((length - (i + 1)) - 2) * 2. "abc"
            // reverses to "cba", and shifts of 0, -2 and -4 give "c`]", which Decrypt turns back
            // into "abc".
            char[] c = source.ToCharArray();
            int length = c.Length;
            for (int i = 0; i < c.Length; i++)
            {
                if (i <= (c.Length / 2) - 1)
                {
                    char tt = c[i];
                    c[i] = c[c.Length - 1 - i];
                    c[c.Length - 1 - i] = tt;
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < c.Length; i++)
            {
                // Convert.ToInt16 throws for characters above 32767. Convert.ToChar throws when
                // the shifted code falls below 0 or rises above 65535.
                char d = Convert.ToChar(Convert.ToInt16(c[i]) + (((length - (i + 1)) - 2) * 2));
                sb.Append(d);
            }
            return sb.ToString();
        }



        /// <summary>
        /// 使用缺省密钥字符串解密string
        /// </summary>
        /// <param name="EncryptedValue">要解密的Base64字符串</param>
        /// <returns>解密后的string</returns>    
        public static string DESDecrypt(string encryptedValue)
        {
            if (string.IsNullOrEmpty(encryptedValue))
                return "";
            return DESDecrypt(encryptedValue, "");
        }


        /// <summary>
        /// 使用给定密钥字符串解密string
        /// </summary>
        /// <param name="EncryptedValue">要解密的Base64字符串</param>
        /// <param name="key">密钥</param>
        /// <returns>解密后的string</returns>    
        public static string DESDecrypt(string encryptedValue, string key)
        {
            if (string.IsNullOrEmpty(encryptedValue)) return "";
            try
            {
                // The key is padded with a fixed eight-character suffix and cut to eight
                // characters. The IV is built the same way from the padded key, so key and IV are
                // identical. A short key is filled from the suffix, and a longer key is cut to its
                // first eight characters.
                key += "12345678";
                string iv = key + "12345678";
                key = key.Substring(0, 8);
                iv = iv.Substring(0, 8);
                SymmetricAlgorithm des = new DESCryptoServiceProvider();
                // A non-ASCII character among the first eight gives more than eight UTF-8 bytes,
                // which DES rejects. That error, like invalid Base64 or a bad final block, lands
                // in the empty catch and returns an empty string.
                des.Key = Encoding.UTF8.GetBytes(key);
                des.IV = Encoding.UTF8.GetBytes(iv);
                ICryptoTransform ct = des.CreateDecryptor();
                byte[] inputBuffer = Convert.FromBase64String(encryptedValue);
                MemoryStream memorystream = new MemoryStream();
                CryptoStream cryptostream = new CryptoStream(memorystream, ct, CryptoStreamMode.Write);
                cryptostream.Write(inputBuffer, 0, inputBuffer.Length);
                cryptostream.FlushFinalBlock();
                cryptostream.Close();
                return Encoding.UTF8.GetString(memorystream.ToArray());
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// 帮助中使用的加密算法
        /// </summary>
        /// <param name="plain"></param>
        /// <returns></returns>
        public static string EncryptForHelp(string plain)
        {
            // Uses a fixed IV and a fixed key read through Encoding.Default, and has no catch, so
            // errors reach the caller. The StreamWriter encodes the text with its default UTF-8
            // before encryption.
            byte[] IV = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };
            byte[] key = Encoding.Default.GetBytes("CHANGEME");
            string enc = string.Empty;
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.IV = IV;
            des.Key = key;
            MemoryStream ms = new MemoryStream();
            CryptoStream cstream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(cstream);
            sw.Write(plain);
            // Flushing the writer first moves all text into the crypto stream before
            // FlushFinalBlock writes the padded last block.
            sw.Flush();
            cstream.FlushFinalBlock();
            enc = Convert.ToBase64String(ms.ToArray());
            return enc;
        }
        /// <summary>
        /// 使用缺省密钥字符串加密string
        /// </summary>
        /// <param name="originalValue">原始文字</param>
        /// <returns>Base64格式的加密后string</returns>   
        public static string DESEncrypt(string originalValue)
        {

            if (string.IsNullOrEmpty(originalValue))
                return "";
            return DESEncrypt(originalValue, "YOUR_DES_KEY");
        }
        /// <summary>
        /// 使用给定密钥字符串加密string
        /// </summary>
        /// <param name="original">原始文字</param>
        /// <param name="key">密钥</param>
        /// <returns>Base64格式的加密后string</returns>   
        /// 
        public static string DESEncrypt(string originalValue, string key)
        {
            // Key and IV are derived as in DESDecrypt, so text encrypted here decrypts there only
            // with the same key.
            key = key + "12345678";
            string iv = key + "12345678";
            key = key.Substring(0, 8);
            iv = iv.Substring(0, 8);
            try
            {
                SymmetricAlgorithm des = new DESCryptoServiceProvider();
                des.Key = Encoding.UTF8.GetBytes(key);
                des.IV = Encoding.UTF8.GetBytes(iv);
                ICryptoTransform ct = des.CreateEncryptor();
                // From here on, any error is caught and returns an empty string. This includes a
                // null originalValue and a key whose first eight characters exceed eight UTF-8
                // bytes.
                byte[] inputBuffer = Encoding.UTF8.GetBytes(originalValue);
                MemoryStream memorystream = new MemoryStream();
                CryptoStream cryptostream = new CryptoStream(memorystream, ct, CryptoStreamMode.Write);
                cryptostream.Write(inputBuffer, 0, inputBuffer.Length);
                cryptostream.FlushFinalBlock();
                cryptostream.Close();
                return Convert.ToBase64String(memorystream.ToArray());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 是否有中文
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHasChinese(string str)
        {
            // The class covers U+4E00 to U+9FA5, the basic CJK unified ideographs, so one such
            // character anywhere in the text is enough. Chinese punctuation does not match, and a
            // null str throws.
            Regex number = new Regex("[一-龥]+");
            if (number.IsMatch(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool IsMobilePhone(string str)
        {
            // Accepts exactly 11 digits: a 1, then one of 3, 4, 5, 7 or 8, then nine more digits,
            // such as 13800000000.
            var pattern = @"^1[34578]\d{9}$";
            var regex = new Regex(pattern);
            return regex.IsMatch(str);
        }


        //文本转换为数值
        public static string ConvertStringToNumbers(string value)
        {
            StringBuilder sb = new StringBuilder();
            char s;
            foreach (char item in value)
            {
                s = item;
                // Each character becomes its octal code followed by a 9. Octal digits run only
                // from 0 to 7, so the 9 always marks the end of a code. "A" (65) becomes "1019",
                // and "AB" becomes "10191029".
                sb.Append(Convert.ToString(s, 8) + "9");
            }
            return sb.ToString();
        }
        //数值转换为文本
        public static string ConvertNumbersToString(string value)
        {
            // Splitting on 9 and dropping empty pieces gives the octal codes back, so "10191029"
            // gives 101 and 102, which is "AB". A piece with an 8 in it makes Convert.ToInt32
            // throw.
            string[] Numbers = value.Split(new char[] { '9' }, StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<string> s = Numbers.Select(r => Convert.ToChar(Convert.ToInt32(r, 8)).ToString());
            return string.Join("", s);
        }
    }
}
