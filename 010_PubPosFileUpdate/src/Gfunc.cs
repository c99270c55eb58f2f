/*
 * Loads POS settings from Application.xml in the startup folder into RetailGlobal and builds the
 * window title, then supplies shared helpers: a daily error log, file version lookups and message
 * boxes. The ShowBox overloads fall back to RetailGlobal.AppTitle for their caption, and
 * InitEnvironment sets that title from PosId, LockNo and the entry assembly's version comment when
 * it succeeds. The nested SIString class turns loosely typed values such as database cells and
 * text into typed values with defaults. It also cuts and wraps text by byte width, writes money
 * amounts in Chinese capital numerals and maps characters to initial letters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Reflection;

namespace PubPosFileUpdate
{
    public static class Gfunc
    {
        /// <summary>
        /// Returns -3 when Application.xml is absent, -2 when BranchNo is missing or any step
        /// throws, and 1 on success. A missing ServerUrl or PosId node leaves xn null, so reading
        /// InnerText throws and the catch returns -2 with the exception text in
        /// RetailGlobal.ErrMsg. A missing BranchNo returns -2 without setting ErrMsg. Values read
        /// before a failure stay assigned in RetailGlobal.
        /// </summary>
        internal static long InitEnvironment()
        {
            string path = StartupPath + "\\Application.xml";
            if (!File.Exists(path))
            {
                return -3L;
            }

            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(path);
                XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xd.NameTable);

                XmlNode xn = xd.SelectSingleNode("applicationConfig/ServerUrl", xmlnsManager);
                // The same ServerUrl text goes to both RetailGlobal.HttpAddress and
                // RetailGlobal.ServerBll.ServerUrl.
                RetailGlobal.HttpAddress = xn.InnerText;
                RetailGlobal.ServerBll.ServerUrl = xn.InnerText;

                // The address is lowered first, so the match ignores letter case. A URL whose path
                // contains /EShop4WS/ uses service files at its root; any other URL gets them
                // under ProCode/Rtm/.
                if (RetailGlobal.HttpAddress.ToLower().Contains("/eshop4ws/"))
                {
                    RetailGlobal.WebPosServicePath = "PosService.asmx";
                    RetailGlobal.WebDownloadServicePath = "DownloadService.asmx";
                }
                else
                {
                    RetailGlobal.WebPosServicePath = "ProCode/Rtm/PosService.asmx";
                    RetailGlobal.WebDownloadServicePath = "ProCode/Rtm/DownloadService.asmx";
                }

                xn = xd.SelectSingleNode("applicationConfig/PosId", xmlnsManager);
                RetailGlobal.PosId = xn.InnerText;

                // BranchNo is the only node checked for null; the other two rely on the catch
                // below when they are missing.
                xn = xd.SelectSingleNode("applicationConfig/BranchNo", xmlnsManager);
                if (xn != null)
                {
                    RetailGlobal.BranchNo = xn.InnerText;
                }
                else
                {
                    return -2L;
                }
            }
            catch (Exception ex)
            {
                RetailGlobal.ErrMsg = ex.Message;
                return -2L;
            }
            // The title is built only after all three settings have loaded. A blank LockNo shows
            // as eight zeros, the version part comes from the entry assembly's Comments field
            // rather than its version number, and the trailing spaces are part of the title text.
            RetailGlobal.AppTitle = 
                "eShop5" + RetailGlobal.TradeName + 
                "[" + RetailGlobal.PosId + "][DN:" + (string.IsNullOrEmpty(RetailGlobal.LockNo.Trim()) ? "00000000" : RetailGlobal.LockNo.Trim()) + "][" + GetVersion() + "]           ";
            return 1L;
        }

        /// <summary>
        /// Appends a time line and the message to log\Error&lt;yyyyMMdd&gt;.txt under the startup
        /// folder, creating the folder when needed. Both the file name and the logged time come
        /// from RetailGlobal.DefDateTime rather than the system clock, so an entry lands in the
        /// file for that value's day. Any exception is swallowed, so a logging failure never
        /// reaches the caller.
        /// </summary>
        public static void WriteErrorLog(string mess)
        {
            try
            {
                string folderPath = StartupPath + "\\log";
                string strFileName = string.Format("Error{0}.txt", RetailGlobal.DefDateTime.ToString("yyyyMMdd"));
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                FileStream f = new FileStream(folderPath + "\\" + strFileName, FileMode.Append, FileAccess.Write);
                StreamWriter w = new StreamWriter(f);
                w.WriteLine("时间：{0}", RetailGlobal.DefDateTime);
                w.WriteLine(mess);
                w.Close();
                f.Close();
            }
            catch { }
        }

        /// <summary>
        /// Returns the Comments field of the entry executable's file version info, which
        /// InitEnvironment puts in the window title. It is empty when the executable carries no
        /// comment.
        /// </summary>
        public static string GetVersion()
        {
            Assembly a = Assembly.GetEntryAssembly();
            FileInfo info = new FileInfo(a.Location);
            return FileVersionInfo.GetVersionInfo(a.Location).Comments;
        }

        /// <summary>
        /// Looks up a file in the startup folder and returns its version Comments text. A missing
        /// file and an empty comment both give "19000101", so the result is never empty. An
        /// exception from the lookup is thrown on to the caller rather than mapped to that value.
        /// </summary>
        public static string GetVersion(string fileName)
        {
            string version = "";
            try
            {
                string fileFullName = StartupPath + "\\" + fileName;
                if (File.Exists(fileFullName))
                {
                    version = FileVersionInfo.GetVersionInfo(fileFullName).Comments;
                }
                if (string.IsNullOrEmpty(version))
                {
                    version = "19000101";
                }
            }
            catch (Exception err)
            {
                version = "19000101";
                throw err;
            }
            return version;
        }

        #region 源来SPOSfunc
        /// <summary>
        /// Read once when the class is first used. Every path this class builds (Application.xml,
        /// the log folder and version lookups) is this folder plus a backslash and a name.
        /// </summary>
        private static string StartupPath = Application.StartupPath;

        public enum InitParamType
        {
            AllParam = 0,
            LocalParam = 1,
            ServerParam = 2,
        }

        /// <summary>
        /// Always titled with RetailGlobal.AppTitle. The overloads without an owner that take a
        /// caption replace a null, empty or blank caption with that title.
        /// </summary>
        public static DialogResult ShowBox(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text, RetailGlobal.AppTitle);
        }

        /// <summary>
        /// Unlike the caption overloads without an owner, this one passes the caption as given, so
        /// a blank caption is not replaced by AppTitle.
        /// </summary>
        public static DialogResult ShowBox(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }


        public static DialogResult ShowBox(string text)
        {
            return MessageBox.Show(text, RetailGlobal.AppTitle);
        }

        public static DialogResult ShowBox(string text, string caption)
        {
            if (string.IsNullOrWhiteSpace(caption))
                caption = RetailGlobal.AppTitle;
            return MessageBox.Show(text, caption);
        }

        public static DialogResult ShowBox(string text, string caption, MessageBoxButtons buttons)
        {
            if (string.IsNullOrWhiteSpace(caption))
                caption = RetailGlobal.AppTitle;
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult ShowBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icons)
        {
            if (string.IsNullOrWhiteSpace(caption))
                caption = RetailGlobal.AppTitle;
            return MessageBox.Show(text, caption, buttons, icons);
        }

        public static DialogResult ShowBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icons, MessageBoxDefaultButton defBtn)
        {
            if (string.IsNullOrWhiteSpace(caption))
                caption = RetailGlobal.AppTitle;
            return MessageBox.Show(text, caption, buttons, icons, defBtn);
        }

        public static DialogResult ShowBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icons, MessageBoxDefaultButton defBtn, MessageBoxOptions msgOptions)
        {
            DialogResult dr = DialogResult.No;
            if (string.IsNullOrWhiteSpace(caption))
                caption = RetailGlobal.AppTitle;
            dr = MessageBox.Show(text, caption, buttons, icons, defBtn, msgOptions);
            return dr;
        }

        /// <summary>
        /// TryInt, TryDec, TryShort and TryBool return the given default for null, DBNull.Value,
        /// empty text or text they cannot parse, instead of throwing. SubChar and ReplaceEndChar
        /// measure length in Encoding.Default bytes, while the GetCE methods weigh each character
        /// as one or two units.
        /// </summary>
        public static class SIString
        {
            public static int TryInt(object obj)
            {
                return TryInt(obj, 0);
            }

            /// <summary>
            /// Parses the ToString text with int.TryParse under the current culture, so "12.5" or
            /// an out-of-range value gives decInt rather than a rounded number.
            /// </summary>
            public static int TryInt(object obj, int decInt)
            {
                int dec = 0;
                if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
                {
                    return decInt;
                }
                else if (int.TryParse(obj.ToString(), out dec))
                {
                    return dec;
                }
                return decInt;
            }

            public static decimal TryDec(object obj)
            {
                return TryDec(obj, decimal.Zero);
            }

            public static decimal TryDec(object obj, decimal decDef)
            {
                decimal dec = 0;
                if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
                {
                    return decDef;
                }
                else if (obj.ToString().Contains("-") && obj.ToString().IndexOf("-") != 0)
                {
                    return decDef;
                }
                else if (decimal.TryParse(obj.ToString(), out dec))
                {
                    return dec;
                }
                return decDef;
            }

            public static string TryStr(object obj)
            {
                return TryStr(obj, string.Empty);
            }

            /// <summary>
            /// Unlike the numeric converters, empty text is returned as is; only null and
            /// DBNull.Value give strDef.
            /// </summary>
            public static string TryStr(object obj, string strDef)
            {
                if (object.Equals(obj, DBNull.Value) || obj == null)
                {
                    return strDef;
                }
                return obj.ToString();
            }

            public static short TryShort(object obj)
            {
                return TryShort(obj, 0);
            }

            public static short TryShort(object obj, short defInt)
            {
                short dec = 0;
                if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
                {
                    return defInt;
                }
                // The currency marks ￥ and $ are removed and everything from the first dot on is
                // dropped, so "$12.99" gives 12 and "-3.7" gives -3, which is truncation rather
                // than rounding. A result outside -32768..32767 gives defInt.
                obj = obj.ToString().Replace("￥", "").Replace("$", "");
                if (obj.ToString().Contains("."))
                {
                    obj = obj.ToString().Substring(0, obj.ToString().IndexOf("."));
                }
                if (short.TryParse(obj.ToString(), out dec))
                {
                    return dec;
                }
                return defInt;
            }

            public static bool TryBool(object obj)
            {
                return TryBool(obj, false);
            }

            /// <summary>
            /// bool.TryParse accepts only the words true and false, in any letter case and with
            /// surrounding spaces, so "1" or "Y" gives decDef.
            /// </summary>
            public static bool TryBool(object obj, bool decDef)
            {
                bool dec = false;
                if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
                {
                    return decDef;
                }
                else if (bool.TryParse(obj.ToString(), out dec))
                {
                    return dec;
                }
                return decDef;
            }

            /// <summary>
            /// Parses with DateTime.Parse under the current culture. Unreadable text gives null,
            /// the same as null or DBNull input, so a caller cannot tell those cases apart.
            /// </summary>
            public static DateTime? TryDateTime(object obj)
            {
                if (object.Equals(obj, DBNull.Value) || obj == null)
                {
                    return null;
                }
                DateTime? dtmDec = null;
                try
                {
                    dtmDec = DateTime.Parse(obj.ToString());
                    return dtmDec;
                }
                catch (Exception err)
                {
                    return dtmDec;
                }
            }

            /// <summary>
            /// Uses the same parse as the nullable overload, but null, DBNull and unreadable text
            /// all give dtDef.
            /// </summary>
            public static DateTime TryDateTime(object obj, DateTime dtDef)
            {
                if (object.Equals(obj, DBNull.Value) || obj == null)
                {
                    return dtDef;
                }
                DateTime date = DateTime.Parse("1900-01-01");
                try
                {
                    return DateTime.Parse(obj.ToString());
                }
                catch (Exception err)
                {
                    return dtDef;
                }
            }

            /// <summary>
            /// Blank text gives dtDef with its time removed, while unreadable text gives dtDef
            /// unchanged. Text containing "-" must match yyyy-MM-dd exactly, or the default is
            /// returned. Eight-digit text is read as yyyyMMdd; any other returned value comes from
            /// DateTime.Parse under the current culture.
            /// </summary>
            public static DateTime TryDate(string str, DateTime dtDef)
            {
                if (string.IsNullOrWhiteSpace(str))
                {
                    return dtDef.Date;
                }
                DateTime date = DateTime.Parse("1900-01-01");
                try
                {
                    if (str.IndexOf("-") > -1)
                    {
                        DateTime.ParseExact(str, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (str.Length == 8)
                    {
                        // Any eight-character text without a dash that is not all date digits
                        // throws here and gives dtDef, instead of falling through to
                        // DateTime.Parse.
                        return DateTime.ParseExact(str, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    return DateTime.Parse(str);
                }
                catch (Exception err)
                {
                    return dtDef;
                }
            }

            /// <summary>
            /// Unlike the other Try methods it has no fallback: a string must be exactly one
            /// character long, or Convert.ToChar throws.
            /// </summary>
            public static char TryChar(object obj)
            {
                return Convert.ToChar(obj);
            }

            /// <summary>
            /// 四舍五入 钱
            /// </summary>
            public static decimal Round(decimal decValue)
            {
                // A midpoint rounds away from zero, so 2.345 becomes 2.35 and 2.355 becomes 2.36.
                return Math.Round(decValue, 2, MidpointRounding.AwayFromZero);
            }

            /// <summary>
            /// The pattern needs a leading 1 followed by ten digits, so "13812345678" becomes
            /// "138****5678". Positions 3 to 6 are masked, and anything after the eleventh digit is
            /// kept because the pattern has no end anchor. Text that does not match, including
            /// null, gives an empty string rather than the input.
            /// </summary>
            public static string HideMobileNum(string mobileNum)
            {
                string data = @"^1+\d{10}";
                string outStr = string.Empty;
                mobileNum = TryStr(mobileNum);
                if (Regex.IsMatch(mobileNum, data))
                {
                    outStr = mobileNum.Substring(0, 3) + "****" + mobileNum.Substring(7);
                }
                return outStr;
            }

            /// <summary>
            /// 把字符串转换为字符串数组
            /// </summary>
            /// <param name="str">字符串</param>
            /// <returns>字符串数组</returns>
            public static string[] toStringArray(string str)
            {
                String[] CharArray = new String[str.Length];
                for (int i = 0; i < str.Length; i++)
                {
                    CharArray[i] = str.Substring(i, 1);
                }
                return CharArray;
            }

            /// <summary>
            /// 按字符串数组截取指定的字节
            /// </summary>
            public static string SubChar(string[] strArray, int interceptCount)
            {
                int bytesCount = 0;
                System.Text.StringBuilder bufferString = new System.Text.StringBuilder();
                int ss = 1;
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Each element is measured on its own, so the total is the sum of
                    // per-character byte counts under the machine's default code page.
                    ss = System.Text.Encoding.Default.GetByteCount(strArray[i].ToString());
                    bytesCount += ss;
                    if (bytesCount > interceptCount) //当字符串的字节数大于限定的字节数时中断操作 
                    {
                        break;
                    }
                    bufferString.Append(strArray[i]);

                }

                if (bufferString.Length > 0)
                {
                    return bufferString.ToString();
                }
                return string.Empty;

            }

            /// <summary>
            /// Compares after TryStr, Trim and ToUpper, so null, DBNull and blank text all count as
            /// equal, and " ab" equals "AB".
            /// </summary>
            public static bool CheckString(object strFirst, object strSend)
            {
                if (TryStr(strFirst).Trim().ToUpper() == TryStr(strSend).Trim().ToUpper())
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 截取指定长度的字符串
            /// </summary>
            /// <param name="str">要截取的字符串</param>
            /// <param name="interceptCount">保留的长度（即要截取的长度）</param>
            /// <returns></returns>
            public static string SubChar(string str, int interceptCount)
            {
                return SubChar(str, interceptCount, true);
            }

            /// <summary>
            /// 截取指定长度的字符串
            /// </summary>
            /// <param name="str">要截取的字符串</param>
            /// <param name="interceptCount">保留的长度（即要截取的长度）</param>
            /// <param name="beginTrim">是否从开始截取(true:从开始截取,false:从最后截取)</param>
            /// <returns></returns>
            public static string SubChar(string str, int interceptCount, bool beginTrim)
            {
                if (str == null)
                {
                    return null;
                }
                if (str.Trim() == string.Empty)
                {
                    return str;
                }
                if (interceptCount <= 0)
                {
                    return string.Empty;
                }
                if (beginTrim)
                {
                    str = str.Trim();//去除开始和结尾处的空格
                }
                else
                {
                    str = str.TrimEnd();//去除结尾处的空格
                }

                String[] CharArray = toStringArray(str);//将指定的字符串转换为字符串数组
                if (CharArray.Length == 0)
                {
                    return string.Empty;
                }

                return SubChar(CharArray, interceptCount);
            }

            /// <summary>
            /// Replaces the tail of str with strReplace so the result is no wider in bytes than
            /// str. The leading characters that fit in the byte count of str minus that of
            /// strReplace are kept, and strReplace is appended. With single-byte text "abcdef" and
            /// "..", 6 - 2 = 4 gives "abcd..".
            /// </summary>
            public static string ReplaceEndChar(string str, string strReplace)
            {
                try
                {
                    if (str == null)
                    {
                        return string.Empty;
                    }
                    if (string.IsNullOrEmpty(strReplace))
                    {
                        return str;
                    }
                    int interceptCount = System.Text.Encoding.Default.GetByteCount(strReplace);
                    if (interceptCount <= 0)
                    {
                        return str;
                    }

                    String[] CharArray = toStringArray(str);//将指定的字符串转换为字符串数组
                    if (CharArray.Length == 0)
                    {
                        return string.Empty;
                    }
                    // When str is no wider than strReplace, execution falls through and str comes
                    // back unchanged, which is also what happens when any step throws.
                    if (System.Text.Encoding.Default.GetByteCount(str) > interceptCount)
                    {
                        return SubChar(CharArray, System.Text.Encoding.Default.GetByteCount(str) - interceptCount) + strReplace;
                    }
                }
                catch { }
                return str;
            }

            /// <summary>
            /// Builds a string of emptyLen spaces; zero or a negative length gives an empty string.
            /// </summary>
            public static string GetEmptyStr(int emptyLen)
            {
                string spaceStr = string.Empty;
                try
                {
                    if (emptyLen <= 0)
                    {
                        return spaceStr;
                    }
                    for (int i = 0; i < emptyLen; i++)
                    {
                        spaceStr += " ";
                    }
                }
                catch
                {
                }

                return spaceStr;
            }

            /// <summary>
            /// 将字符转换为无乱码的字符集合
            /// </summary>
            /// <param name="str">要处理的字符</param>
            /// <param name="len">每行最大长度</param>
            /// <returns>字符集合</returns>
            public static List<string> GetCEStringList(string str, int len)
            {
                List<string> lStr = new List<string>();

                string strReturn = string.Empty;


                int istrLen = System.Text.Encoding.Default.GetByteCount(str); //计算字符中的字节长度，一个汉字为两个字节.
                int strLen = str.Length;

                int resultLen = 0;
                int nums = 0;

                if (strLen == 0)
                    return null;

                while (str.Length > 0)
                {
                    // Whether to split at all depends on the Encoding.Default byte count of the
                    // remaining text; the cut point inside depends on the per-character weights
                    // below.
                    if (istrLen > len)
                    {
                        //如果待输出字符串的长度大于最大长度需要折行输出
                        for (int i = 0; i < strLen; i++)
                        {
                            //从字符串的第一位开始判断截取
                            if (Convert.ToInt32(str.ToCharArray()[i]) > 255)
                            {
                                //当某位的编码值大于 255，说明是汉字，采用两个字节方式处理
                                resultLen += 2;
                            }
                            else
                            {
                                //当某位的编码值小于 255，说明不是汉字，采用一个字节方式处理
                                resultLen++;
                            }

                            if (resultLen > len)
                            {
                                //如果截取字符长度大于指定长度则按前 i-1 位截取字符组成新的字符串，后面再循环处理
                                nums = i;
                                break;
                            }
                            else if (resultLen == len)
                            {
                                //如果截取字符长度等于指定长度则按前 i 位截取字符组成新的字符串，后面再循环处理
                                nums = i + 1;
                                break;
                            }
                            else
                            {
                                //如果当前不满足长度则进行下个字符的判断
                                continue;
                            }
                        }

                        //如果截取指定长度的nums值大于-1则进行截取操作,否则不进行截取
                        if (nums >= 0)
                        {
                            // The taken line is removed from str and the counters are reset. The
                            // loop ends once the remaining text fits in len bytes and is added
                            // whole in the else branch.
                            strReturn = str.Substring(0, nums);
                            str = str.Substring(nums);
                            istrLen = System.Text.Encoding.Default.GetByteCount(str);
                            strLen = str.Length;
                            nums = 0;
                            resultLen = 0;
                            lStr.Add(strReturn);
                        }
                    }
                    else
                    {
                        lStr.Add(str);
                        str = "";
                    }
                }

                return lStr;
            }


            /// <summary>
            /// 将字符转换为无乱码的字符
            /// </summary>
            /// <param name="str">要处理的字符</param>
            /// <param name="len">每行最大长度</param>
            /// <returns>字符集合</returns>
            public static string GetCEString(string str, int len)
            {
                string strReturn = string.Empty;


                int istrLen = System.Text.Encoding.Default.GetByteCount(str); //计算字符中的字节长度，一个汉字为两个字节.
                int strLen = str.Length;

                int resultLen = 0;
                int nums = 0;


                if (istrLen > len)
                {
                    //如果待输出字符串的长度大于最大长度需要折行输出
                    for (int i = 0; i < strLen; i++)
                    {
                        //从字符串的第一位开始判断截取
                        if (Convert.ToInt32(str.ToCharArray()[i]) > 255)
                        {
                            //当某位的编码值大于 255，说明是汉字，采用两个字节方式处理
                            resultLen += 2;
                        }
                        else
                        {
                            //当某位的编码值小于 255，说明不是汉字，采用一个字节方式处理
                            resultLen++;
                        }

                        if (resultLen > len)
                        {
                            //如果截取字符长度大于指定长度则按前 i-1 位截取字符组成新的字符串，后面再循环处理
                            nums = i;
                            break;
                        }
                        else if (resultLen == len)
                        {
                            //如果截取字符长度等于指定长度则按前 i 位截取字符组成新的字符串，后面再循环处理
                            nums = i + 1;
                            break;
                        }
                        else
                        {
                            //如果当前不满足长度则进行下个字符的判断
                            continue;
                        }
                    }

                    //如果截取指定长度的nums值大于-1则进行截取操作,否则不进行截取
                    if (nums >= 0)
                    {
                        strReturn = str.Substring(0, nums);
                    }
                }
                else
                {
                    strReturn = str;
                }

                return strReturn;
            }

            /// <summary>
            /// Keeps only ASCII letters and digits, so "A-1 b" becomes "A1b", and Chinese and other
            /// characters are dropped. A null param throws on Length and is caught, so null comes
            /// back.
            /// </summary>
            public static string ReplaceSpecialStr(string param)
            {
                try
                {
                    string strParam = @"^[a-zA-Z0-9]+$";
                    string Str = string.Empty;
                    string str = param;
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (Regex.Match(str.Substring(j, 1), strParam).Success)
                        {
                            Str += str.Substring(j, 1);
                        }
                    }
                    return Str;
                }
                catch (Exception err)
                {
                    return param;
                }
            }

            /// <summary>
            /// Numbers the days from Sunday as "1" to Saturday as "7", one above the DayOfWeek
            /// values. "0" comes back only for a value outside the enum.
            /// </summary>
            public static string ConvertDayOfWeek(DayOfWeek dayOfWeek)
            {
                switch (dayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        return "1";
                    case DayOfWeek.Monday:
                        return "2";
                    case DayOfWeek.Tuesday:
                        return "3";
                    case DayOfWeek.Wednesday:
                        return "4";
                    case DayOfWeek.Thursday:
                        return "5";
                    case DayOfWeek.Friday:
                        return "6";
                    case DayOfWeek.Saturday:
                        return "7";
                    default:

                        return "0";
                }
            }

            /// <summary>
            /// Turns full-width forms into ASCII. U+3000 (12288) becomes a plain space, and
            /// U+FF01..U+FF5E (65281..65374) move down by 65248 to 33..126, so 'Ａ' (65313) becomes
            /// 'A' (65). Other characters are kept; a null input throws.
            /// </summary>
            public static string ToDBC(string input)
            {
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
            /// Writes an amount given as text in Chinese capital numerals with 圆, 角 and 分. The
            /// amount is rounded and padded to exactly two decimals. Reading from the right,
            /// position 1 is then 分, 2 is 角, 3 is the point (圆), and from 4 on come the integer
            /// digits with their unit appended. For "1234.5" the loop builds 壹仟贰佰叁拾肆圆伍角零分, and 零分
            /// then becomes 整, giving 壹仟贰佰叁拾肆圆伍角整.
            /// </summary>
            public static string MoneyToChinese(string LowerMoney)
            {
                string functionReturnValue = null;
                bool IsNegative = false; // 是否是负数
                // A leading minus is stripped here and added back as 负 at the end. Empty or blank
                // text throws on Substring.
                if (LowerMoney.Trim().Substring(0, 1) == "-")
                {
                    // 是负数则先转为正数
                    LowerMoney = LowerMoney.Trim().Remove(0, 1);
                    IsNegative = true;
                }
                string strLower = null;
                string strUpart = null;
                string strUpper = null;
                int iTemp = 0;
                // 保留两位小数 123.489→123.49　　123.4→123.4
                LowerMoney = Math.Round(double.Parse(LowerMoney), 2).ToString();
                // "123.4" gains a trailing 0 and "123" gains ".00", so the positional switch below
                // always finds 分 and 角 in the last two places.
                if (LowerMoney.IndexOf(".") > 0)
                {
                    if (LowerMoney.IndexOf(".") == LowerMoney.Length - 2)
                    {
                        LowerMoney = LowerMoney + "0";
                    }
                }
                else
                {
                    LowerMoney = LowerMoney + ".00";
                }
                strLower = LowerMoney;
                iTemp = 1;
                strUpper = "";
                while (iTemp <= strLower.Length)
                {
                    switch (strLower.Substring(strLower.Length - iTemp, 1))
                    {
                        case ".":
                            strUpart = "圆";
                            break;
                        case "0":
                            strUpart = "零";
                            break;
                        case "1":
                            strUpart = "壹";
                            break;
                        case "2":
                            strUpart = "贰";
                            break;
                        case "3":
                            strUpart = "叁";
                            break;
                        case "4":
                            strUpart = "肆";
                            break;
                        case "5":
                            strUpart = "伍";
                            break;
                        case "6":
                            strUpart = "陆";
                            break;
                        case "7":
                            strUpart = "柒";
                            break;
                        case "8":
                            strUpart = "捌";
                            break;
                        case "9":
                            strUpart = "玖";
                            break;
                    }

                    // Positions past 16, which are integer digits beyond the thirteenth, get no
                    // unit character.
                    switch (iTemp)
                    {
                        case 1:
                            strUpart = strUpart + "分";
                            break;
                        case 2:
                            strUpart = strUpart + "角";
                            break;
                        case 3:
                            strUpart = strUpart + "";
                            break;
                        case 4:
                            strUpart = strUpart + "";
                            break;
                        case 5:
                            strUpart = strUpart + "拾";
                            break;
                        case 6:
                            strUpart = strUpart + "佰";
                            break;
                        case 7:
                            strUpart = strUpart + "仟";
                            break;
                        case 8:
                            strUpart = strUpart + "万";
                            break;
                        case 9:
                            strUpart = strUpart + "拾";
                            break;
                        case 10:
                            strUpart = strUpart + "佰";
                            break;
                        case 11:
                            strUpart = strUpart + "仟";
                            break;
                        case 12:
                            strUpart = strUpart + "亿";
                            break;
                        case 13:
                            strUpart = strUpart + "拾";
                            break;
                        case 14:
                            strUpart = strUpart + "佰";
                            break;
                        case 15:
                            strUpart = strUpart + "仟";
                            break;
                        case 16:
                            strUpart = strUpart + "万";
                            break;
                        default:
                            strUpart = strUpart + "";
                            break;
                    }

                    // Each digit and its unit go in front of what was built, so the text grows
                    // from 分 leftward to the highest unit.
                    strUpper = strUpart + strUpper;
                    iTemp = iTemp + 1;
                }

                // Order matters. Zero-unit pairs collapse first, then runs of zeros, then 零角零分 and
                // 零分 become 整 before 零角 is reduced. The 亿, 万 and 圆 rules run last, so a zero group
                // between large units leaves no stray 零.
                strUpper = strUpper.Replace("零拾", "零");
                strUpper = strUpper.Replace("零佰", "零");
                strUpper = strUpper.Replace("零仟", "零");
                strUpper = strUpper.Replace("零零零", "零");
                strUpper = strUpper.Replace("零零", "零");
                strUpper = strUpper.Replace("零角零分", "整");
                strUpper = strUpper.Replace("零分", "整");
                strUpper = strUpper.Replace("零角", "零");
                strUpper = strUpper.Replace("零亿零万零圆", "亿圆");
                strUpper = strUpper.Replace("亿零万零圆", "亿圆");
                strUpper = strUpper.Replace("零亿零万", "亿");
                strUpper = strUpper.Replace("零万零圆", "万圆");
                strUpper = strUpper.Replace("零亿", "亿");
                strUpper = strUpper.Replace("零万", "万");
                strUpper = strUpper.Replace("零圆", "圆");
                strUpper = strUpper.Replace("零零", "零");

                // 对壹圆以下的金额的处理
                if (strUpper.Substring(0, 1) == "圆")
                {
                    strUpper = strUpper.Substring(1, strUpper.Length - 1);
                }
                if (strUpper.Substring(0, 1) == "零")
                {
                    strUpper = strUpper.Substring(1, strUpper.Length - 1);
                }
                if (strUpper.Substring(0, 1) == "角")
                {
                    strUpper = strUpper.Substring(1, strUpper.Length - 1);
                }
                if (strUpper.Substring(0, 1) == "分")
                {
                    strUpper = strUpper.Substring(1, strUpper.Length - 1);
                }
                if (strUpper.Substring(0, 1) == "整")
                {
                    strUpper = "零圆整";
                }
                functionReturnValue = strUpper;

                if (IsNegative == true)
                {
                    return "负" + functionReturnValue;
                }
                else
                {
                    return functionReturnValue;
                }
            }

            /// <summary>
            /// Builds an initial-letter code by passing each character through GetCharSpellCode and
            /// joining the results in order. Single-byte characters come back upper-cased, and
            /// unmatched ones give "?".
            /// </summary>
            public static string GetSpellCode(string chineseStr)
            {
                string strResult = "";
                int length = chineseStr.Length;
                int index = 0;
                for (index = 0; index <= length - 1; index++)
                {
                    strResult += GetCharSpellCode(chineseStr.Substring(index, 1));
                }
                return strResult;
            }

            /// <summary>
            /// A character that Encoding.Default writes as one byte is returned upper-cased.
            /// Otherwise its first two bytes are combined as first × 256 + second and checked
            /// against ascending ranges, and the first match gives the letter. Codes outside every
            /// range fall to a list of single codes, and anything still unmatched gives "?".
            /// </summary>
            private static string GetCharSpellCode(string chineseStr)
            {
                long code;
                string result;

                byte[] ZW = System.Text.Encoding.Default.GetBytes(chineseStr);

                if (ZW.Length == 1) //非汉字时返回原值
                {
                    return (chineseStr.ToUpper());
                }

                // Casting a byte to short keeps its 0..255 value, so code lies between 0 and
                // 65535.
                int i1 = (short)(ZW[0]);
                int i2 = (short)(ZW[1]);
                code = i1 * 256 + i2;
                if ((code >= 45217 && code <= 45252))
                {
                    return "A";
                }
                if ((code >= 45253 && code <= 45760))
                {
                    return "B";
                }
                if ((code >= 45761 && code <= 46317))
                {
                    return "C";
                }
                if ((code >= 46318 && code <= 46825))
                {
                    return "D";
                }
                if ((code >= 46826 && code <= 47009))
                {
                    return "E";
                }
                if ((code >= 47010 && code <= 47296))
                {
                    return "F";
                }
                if ((code >= 47297 && code <= 47613))
                {
                    return "G";
                }
                if ((code >= 47614 && code <= 48118))
                {
                    return "H";
                }
                if ((code >= 48119 && code <= 49061))
                {
                    return "J";
                }
                if ((code >= 49062 && code <= 49323))
                {
                    return "K";
                }
                if ((code >= 49324 && code <= 49895))
                {
                    return "L";
                }
                if ((code >= 49896 && code <= 50370))
                {
                    return "M";
                }
                if ((code >= 50371 && code <= 50613))
                {
                    return "N";
                }
                if ((code >= 50614 && code <= 50621))
                {
                    return "O";
                }
                if ((code >= 50622 && code <= 50905))
                {
                    return "P";
                }
                if ((code >= 50906 && code <= 51386))
                {
                    return "Q";
                }
                if ((code >= 51387 && code <= 51445))
                {
                    return "R";
                }
                if ((code >= 51446 && code <= 52217))
                {
                    return "S";
                }
                if ((code >= 52218 && code <= 52697))
                {
                    return "T";
                }
                if ((code >= 52698 && code <= 52979))
                {
                    return "W";
                }
                if ((code >= 52980 && code <= 53640))
                {
                    return "X";
                }
                if ((code >= 53689 && code <= 54480))
                {
                    return "Y";
                }
                if ((code >= 54481 && code <= 55289))
                {
                    return "Z";
                }
                // Each single-code check below tests a different value, so at most one of them
                // sets result.
                result = "?";
                if (code == 57273)
                {
                    result = "Y";
                }
                if (code == 57578)
                {
                    result = "C";
                }
                if (code == 34294)
                {
                    result = "D";
                }
                if (code == 35466)
                {
                    result = "E";
                }
                if (code == 60088)
                {
                    result = "G";
                }
                if (code == 61182)
                {
                    result = "H";
                }
                if (code == 55458)
                {
                    result = "J";
                }
                if (code == 57287)
                {
                    result = "K";
                }
                if (code == 34656)
                {
                    result = "F";
                }
                if (code == 37506)
                {
                    result = "N";
                }
                if (code == 57566)
                {
                    result = "O";
                }
                if (code == 35442)
                {
                    result = "P";
                }
                if (code == 34271)
                {
                    result = "R";
                }
                if (code == 55533)
                {
                    result = "S";
                }
                if (code == 36060)
                {
                    result = "W";
                }
                if (code == 36489)
                {
                    result = "Z";
                }
                if (code == 53688)
                {
                    result = "X";
                }
                return result;
            }
        }
        #endregion
    }
}
