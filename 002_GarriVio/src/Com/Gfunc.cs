/*
 * Shared helpers for configuration, database connection, logging, string encryption and value
 * parsing. Settings live in the appSettings section of the executable's own config file, which is
 * opened afresh on each call. InitConfigValue seeds default keys when that section is empty, and
 * GetConfigValue and SaveConfigValue read and write single keys. isDbCon reads the connection
 * keys, decrypts DbPass with DESDecrypt and hands them to the shared db helper. Most methods catch
 * their own exceptions and either log them through WriteLog or return a default, so failures show
 * up as false, empty strings or zero.
 */
using System;
using System.Text;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using GarriVio.Dal;
using GarriVio.AccessDal;
using System.Security.Cryptography;
using System.Data;

namespace GarriVio.Com
{
    public class Gfunc
    {
        /// <summary>
        /// Static helper instances shared by the whole process; isDbCon opens its connection on db.
        /// </summary>
        public static DbHelper db = new DbHelper();
        public static DBAccessHelper accessDb = new DBAccessHelper();

        /// <summary>
        /// 是否成功加载配置
        /// </summary>
        /// <returns></returns>
        public static bool isInitConfig()
        {
            try
            {
                // Returns true only when the config file already holds at least one appSettings
                // key. A read failure is logged and gives false.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //判断是否存在请求的key
                String[] keysConfig = config.AppSettings.Settings.AllKeys;
                return keysConfig.Length > 0;
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 判断数据库连接是否成功
        /// </summary>
        /// <returns></returns>
        public static bool isDbCon()
        {
            string ip = GetConfigValue("DbServer", "");
            string port = GetConfigValue("DbPort", "");
            string dbname = GetConfigValue("DbName", "");
            string dbuser = GetConfigValue("DbUser", "");
            // The password is stored encrypted. An empty or undecryptable value becomes an empty
            // string before the connection attempt.
            string dbpass = DESDecrypt(GetConfigValue("DbPass", ""));
            try
            {
                // Any exception from the connection attempt is swallowed, so callers only ever see
                // false.
                return Gfunc.db.dbConnect(ip, port, dbname, dbuser, dbpass, GlobalVar.ProductID);
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// 加载数据库配置信息
        /// </summary>
        public static void InitConfigValue()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //判断是否存在请求的key
                String[] keysConfig = config.AppSettings.Settings.AllKeys;
                // Defaults are written only when the section is completely empty. A file holding
                // even one key is left untouched, so any missing keys are not filled in.
                if (keysConfig.Length == 0)
                {
                    config.AppSettings.Settings.Add("DbServer", "127.0.0.1");
                    config.AppSettings.Settings.Add("DbPort", "1433");
                    config.AppSettings.Settings.Add("DbName", "hbposev9");
                    config.AppSettings.Settings.Add("DbUser", "sa");
                    config.AppSettings.Settings.Add("DbPass", "");
                    config.AppSettings.Settings.Add("Version", "");
                    config.AppSettings.Settings.Add("IsDebug", "False");

                    // Modified mode writes only the changed settings back to the config file.
                    config.Save(ConfigurationSaveMode.Modified);
                }
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 读取配置信息项
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="defaultValue"></param>
        public static String GetConfigValue(string keyName, string defaultValue)
        {
            //默认返回传入参数
            string result = defaultValue;
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //判断是否存在请求的key
                String[] keysConfig = config.AppSettings.Settings.AllKeys;
                foreach (string key in keysConfig)
                {
                    // Key names in the file are trimmed and compared ignoring case, so a stored "
                    // dbserver" still answers a request for "DbServer".
                    if (key.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        //返回请求的值
                        result = config.AppSettings.Settings[key].Value;
                        // The first match wins. With no match, or on a read error, the caller's
                        // defaultValue is returned.
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// 保存配置信息项
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        public static void SaveConfigValue(string keyName, String value)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //判断是否存在请求的key
                String[] keysConfig = config.AppSettings.Settings.AllKeys;
                bool bHave = false;
                foreach (string key in keysConfig)
                {
                    if (key.Trim().Equals(keyName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        bHave = true;
                        break;
                    }
                }
                // An existing key is updated in place, otherwise a new entry is added. Either way
                // the file is saved immediately.
                if (bHave)
                    config.AppSettings.Settings[keyName].Value = value;
                else
                    config.AppSettings.Settings.Add(keyName, value);

                config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("SaveConfigValue:" + ex.Message);
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLog(string message)
        {
            try
            {
                object objLock = new object();
                lock (objLock)
                {
                    // Writes one file per day under GlobalVar.pathLog, named "log" plus the date
                    // as yyyyMMdd, opened in append mode as UTF-8. Any failure, such as a missing
                    // log directory, is swallowed, so logging never raises an exception.
                    using (StreamWriter sw = new StreamWriter(GlobalVar.pathLog + "\\log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true, Encoding.UTF8))
                    {
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
                        sw.Close();
                    }
                }
            }
            catch
            { }
        }

        #region 加密解密算法

        /// <summary>
        /// 加密（默认）
        /// </summary>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public static string DESEncrypt(string originalValue)
        {
            // Null or empty input returns an empty string without touching the cipher.
            if (string.IsNullOrEmpty(originalValue))
                return "";
            return DESEncrypt(originalValue, "<DES_KEY>");
        }

        /// <summary>
        /// 解密（默认）
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedValue)
        {
            if (string.IsNullOrEmpty(encryptedValue))
                return "";
            return DESDecrypt(encryptedValue, "<DES_KEY>");
        }

        /// <summary>   
        /// 加密   
        /// </summary>   
        /// <param name="originalValue"></param>   
        /// <returns></returns>   
        public static string DESEncrypt(string originalValue, string key)
        {
            string result;
            try
            {
                // The key is padded with eight digit characters and cut to eight, and the IV is
                // taken from the same padded string, so the key and IV are always the same eight
                // characters. For example, key "abc" gives "abc12345" for both. Non-ASCII
                // characters can push the UTF-8 bytes past eight; DES then rejects the key and the
                // method returns an empty string.
                key = key + "12345678";
                string IV = key + "12345678";
                key = key.Substring(0, 8);
                IV = IV.Substring(0, 8);

                SymmetricAlgorithm des = new DESCryptoServiceProvider();
                des.Key = System.Text.Encoding.UTF8.GetBytes(key);
                des.IV = System.Text.Encoding.UTF8.GetBytes(IV);
                ICryptoTransform ct = des.CreateEncryptor();
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(originalValue);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(inputBytes, 0, inputBytes.Length);
                cs.FlushFinalBlock();
                cs.Close();
                // The ciphertext is returned as Base64 text, the form that DESDecrypt expects as
                // input.
                result = Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>   
        /// 解密   
        /// </summary>   
        /// <param name="encryptedValue"></param>   
        /// <returns></returns>   
        public static string DESDecrypt(string encryptedValue, string key)
        {
            string result;
            try
            {
                // Key and IV are derived exactly as in DESEncrypt, so a value decrypts only with
                // the same key string it was encrypted with.
                key = key + "12345678";
                string IV = key + "12345678";
                key = key.Substring(0, 8);
                IV = IV.Substring(0, 8);

                SymmetricAlgorithm des = new DESCryptoServiceProvider();
                des.Key = System.Text.Encoding.UTF8.GetBytes(key);
                des.IV = System.Text.Encoding.UTF8.GetBytes(IV);
                ICryptoTransform ct = des.CreateDecryptor();
                // Input that is not valid Base64 throws here, and the catch below turns that into
                // an empty string.
                byte[] inputBytes = Convert.FromBase64String(encryptedValue);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(inputBytes, 0, inputBytes.Length);
                cs.FlushFinalBlock();
                cs.Close();
                result = System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// eSHOP - PriceGrant加密算法
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        public static string Encrypt(string strSource)
        {
            // Null input throws here because Length is read before any null check. An empty string
            // returns an empty string.
            if (strSource.Length == 0)
            {
                return "";
            }
            char[] pwd = strSource.ToCharArray();
            // Reverses the characters in place. Only indexes in the first half swap with their
            // mirror, so the middle character of an odd-length string stays where it is.
            for (int rightindex = 0; rightindex < pwd.Length; rightindex++)
            {
                if (!(rightindex > (pwd.Length / 2 - 1)))
                {
                    char temp = pwd[rightindex];
                    pwd[rightindex] = pwd[pwd.Length - 1 - rightindex];
                    pwd[pwd.Length - 1 - rightindex] = temp;
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pwd.Length; i++)
            {
                // Each character is then shifted by (length - i - 3) * 2, so the shift drops by
                // two at each position. For "abc", reversing gives "cba", and shifts of 0, -2 and
                // -4 give "c`]". A result below zero makes Convert.ToChar throw OverflowException.
                char c = Convert.ToChar(Convert.ToInt16(pwd[i]) + (pwd.Length - (i + 1) - 2) * 2);
                sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// 转换decimal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static decimal ParseDecimal(object obj)
        {
            // Null or unparsable input gives 0, because TryParse also writes 0 when it fails.
            // Parsing follows the current culture.
            decimal outDecimal = 0.0M;
            if (obj == null)
            {
                return outDecimal;
            }
            decimal.TryParse(obj.ToString(), out outDecimal);
            return outDecimal;
        }

        /// <summary>
        /// 转换为Int
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int ParseInt(object obj)
        {
            int iVal = 0;
            if (obj == null)
            {
                return iVal;
            }
            int.TryParse(obj.ToString(), out iVal);
            return iVal;
        }

        /// <summary>
        /// 转换为In带有默认值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defaultInt"></param>
        /// <returns></returns>
        public static int ParseInt(object obj, int defaultInt)
        {
            int iVal = defaultInt;
            // Null, empty or unparsable text returns the default.
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                return iVal;
            }
            // TryParse writes 0 on failure, so the default is restored explicitly. For example,
            // "abc" with default 5 returns 5, not 0.
            if (!int.TryParse(obj.ToString(), out iVal))
                iVal = defaultInt;
            return iVal;
        }

        /// <summary>
        /// 根据机器码头4位判断授权是否有效
        /// </summary>
        /// <param name="machineNo"></param>
        /// <returns></returns>
        public static bool checkRegNo(string machineNo)
        {
            // Null input, or fewer than four characters after trimming, counts as invalid.
            // Otherwise only the first four characters are compared, ignoring case.
            if (machineNo == null)
                return false;
            machineNo = machineNo.Trim();
            if (machineNo.Length < 4)
                return false;
            return machineNo.Substring(0, 4).ToUpper().Equals("ISSS");
        }

        /// <summary>
        /// 获取UUID 18位
        /// </summary>
        /// <param name="transNo"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public static string GetSheetNo(string transNo, string branch_no)
        {
            string sheet_no = "";

            // The sheet number comes entirely from CommandInfo.GetSheetValue for the given
            // transaction type and branch.
            sheet_no = CommandInfo.GetSheetValue(transNo, branch_no);

            return sheet_no;

        }

    }
}
